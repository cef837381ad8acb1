// Stand-in for iTextSharp 5 (iTextSharp.text.pdf.parser: PdfTextExtractor and the strategy it
// feeds). The page text and its positions come from PdfPig: each text-showing operation of the
// page (PdfPig's Letter.TextSequence) is handed to the strategy as one RenderText call.
using System.Collections.Generic;
using System.Linq;
using UglyToad.PdfPig.Content;

namespace iTextSharp.text.pdf.parser
{
    /// <summary>
    /// iTextSharp's strategy also receives BeginTextBlock, EndTextBlock and RenderImage calls. This
    /// stub's strategy has only RenderText, and GetTextFromPage reports nothing else.
    /// </summary>
    public interface ITextExtractionStrategy
    {
        void RenderText(TextRenderInfo renderInfo);
        string GetResultantText();
    }

    public static class PdfTextExtractor
    {
        public static string GetTextFromPage(PdfReader reader, int pageNumber, ITextExtractionStrategy strategy)
        {
            var trecho = new List<Letter>();
            foreach (var letra in reader.Documento.GetPage(pageNumber).Letters)
            {
                if (trecho.Count > 0 && letra.TextSequence != trecho[0].TextSequence)
                {
                    strategy.RenderText(new TextRenderInfo(trecho));
                    trecho = new List<Letter>();
                }
                trecho.Add(letra);
            }
            if (trecho.Count > 0) strategy.RenderText(new TextRenderInfo(trecho));
            return strategy.GetResultantText();
        }
    }

    public class TextRenderInfo
    {
        private readonly IReadOnlyList<Letter> letras;
        internal TextRenderInfo(IReadOnlyList<Letter> letras) { this.letras = letras; }

        public string GetText() { return string.Concat(letras.Select(l => l.Value)); }

        public LineSegment GetBaseline()
        {
            var a = letras[0].StartBaseLine; var b = letras[letras.Count - 1].EndBaseLine;
            return new LineSegment(new Vector((float)a.X, (float)a.Y, 1), new Vector((float)b.X, (float)b.Y, 1));
        }

        // Ascent and descent lines: the highest top and lowest bottom of the glyph boxes.
        public LineSegment GetAscentLine() { return Linha(letras.Max(l => System.Math.Max(l.GlyphRectangle.Top, l.StartBaseLine.Y))); }
        /// <summary>
        /// Unlike iTextSharp, which places both lines from the font's ascent and descent metrics,
        /// this stub takes them from the glyphs as drawn.
        /// </summary>
        public LineSegment GetDescentLine() { return Linha(letras.Min(l => System.Math.Min(l.GlyphRectangle.Bottom, l.StartBaseLine.Y))); }

        private LineSegment Linha(double y)
        {
            var b = GetBaseline();
            return new LineSegment(new Vector(b.GetStartPoint()[Vector.I1], (float)y, 1), new Vector(b.GetEndPoint()[Vector.I1], (float)y, 1));
        }

        public List<TextRenderInfo> GetCharacterRenderInfos()
        {
            return letras.Select(l => new TextRenderInfo(new[] { l })).ToList();
        }
    }

    public class LineSegment
    {
        private readonly Vector inicio, fim;
        public LineSegment(Vector startPoint, Vector endPoint) { inicio = startPoint; fim = endPoint; }
        public Vector GetStartPoint() { return inicio; }
        public Vector GetEndPoint() { return fim; }
    }

    public class Vector
    {
        public const int I1 = 0, I2 = 1, I3 = 2;
        private readonly float[] vals;
        public Vector(float x, float y, float z) { vals = new[] { x, y, z }; }
        public float this[int index] { get { return vals[index]; } }
    }
}
