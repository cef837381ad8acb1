using iTextSharp.text.pdf.parser;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace AssinaturaDigital_CyneLor.AppCode
{
    /// <summary>
    /// A key found in the page: its bounding rectangle in PDF user space and its text.
    /// </summary>
    public class RectAndText
    {
        public iTextSharp.text.Rectangle Rect;
        public String Text;

        public RectAndText(iTextSharp.text.Rectangle rect, String text)
        {
            Rect = rect;
            Text = text;
        }
    }

    /// <summary>
    /// Collects the page text with the box of each character and, when the text is complete,
    /// lists in myPoints every place where the key stands. The key may be split over several
    /// text pieces; a new line or a gap between pieces counts as a separator, so a key never
    /// matches across lines.
    /// </summary>
    public class MyLocationTextExtractionStrategy : ITextExtractionStrategy
    {
        public List<RectAndText> myPoints = new List<RectAndText>();

        private readonly String m_Chave;
        private readonly CompareOptions m_Opcoes;
        private readonly StringBuilder m_Texto = new StringBuilder();
        // One box per character of m_Texto; null for the separators added here.
        private readonly List<iTextSharp.text.Rectangle> m_Caixas = new List<iTextSharp.text.Rectangle>();
        private LineSegment m_UltimaBase = null;

        public MyLocationTextExtractionStrategy(String chave, CompareOptions opcoes)
        {
            m_Chave = chave;
            m_Opcoes = opcoes;
        }

        public void RenderText(TextRenderInfo renderInfo)
        {
            foreach (TextRenderInfo c in renderInfo.GetCharacterRenderInfos())
            {
                LineSegment linha = c.GetBaseline();
                float topo = c.GetAscentLine().GetStartPoint()[Vector.I2];
                float baixo = c.GetDescentLine().GetStartPoint()[Vector.I2];
                if (m_UltimaBase != null)
                {
                    float salto = Math.Abs(linha.GetStartPoint()[Vector.I2] - m_UltimaBase.GetEndPoint()[Vector.I2]);
                    float espaco = linha.GetStartPoint()[Vector.I1] - m_UltimaBase.GetEndPoint()[Vector.I1];
                    if (salto > 1)
                        Separador('\n');
                    else if (espaco > Math.Max(1, (topo - baixo) * 0.25f))
                        Separador(' ');
                }
                m_Texto.Append(c.GetText());
                for (int k = 0; k < c.GetText().Length; k++)
                    m_Caixas.Add(new iTextSharp.text.Rectangle(linha.GetStartPoint()[Vector.I1], baixo, linha.GetEndPoint()[Vector.I1], topo));
                m_UltimaBase = linha;
            }
        }

        private void Separador(char c)
        {
            m_Texto.Append(c);
            m_Caixas.Add(null);
        }

        public String GetResultantText()
        {
            String texto = m_Texto.ToString();
            myPoints.Clear();
            if (String.IsNullOrEmpty(m_Chave))
                return texto;

            CompareInfo ci = CultureInfo.CurrentCulture.CompareInfo;
            int i = ci.IndexOf(texto, m_Chave, m_Opcoes);
            while (i >= 0)
            {
                int fim = Math.Min(texto.Length, i + m_Chave.Length);
                var caixas = m_Caixas.GetRange(i, fim - i).Where(r => r != null).ToList();
                if (caixas.Count > 0)
                {
                    var rect = new iTextSharp.text.Rectangle(caixas.Min(r => r.Left), caixas.Min(r => r.Bottom), caixas.Max(r => r.Right), caixas.Max(r => r.Top));
                    myPoints.Add(new RectAndText(rect, texto.Substring(i, fim - i)));
                }
                i = fim < texto.Length ? ci.IndexOf(texto, m_Chave, fim, m_Opcoes) : -1;
            }
            return texto;
        }
    }
}
