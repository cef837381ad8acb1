// Stand-in for iTextSharp 5 (iTextSharp.text.pdf.PdfSignatureAppearance), which no registry
// serves here. Writes the visible signature as an incremental update after the original bytes:
// signature dictionary with /ByteRange and a reserved /Contents, the widget with its appearance
// (PNG graphic and the description in Courier), the page with the widget in /Annots, the catalog
// with /AcroForm /Fields, a classic xref section with /Prev and the trailer. The original
// objects are read through PdfPig's structure and written back with PdfPig's TokenWriter.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Tokens;
using UglyToad.PdfPig.Writer;
using Rectangle = iTextSharp.text.Rectangle;

namespace iTextSharp.text.pdf
{
    public class PdfSignatureAppearance
    {
        /// <summary>
        /// iTextSharp also offers DESCRIPTION, NAME_AND_DESCRIPTION and GRAPHIC. This stub has one
        /// mode and never reads SignatureRenderingMode: it draws the description, and draws the
        /// graphic too whenever SignatureGraphic is set.
        /// </summary>
        public enum RenderingMode { GRAPHIC_AND_DESCRIPTION }

        private readonly PdfReader reader;
        private readonly Stream saida;
        private Rectangle retangulo;
        private int pagina;
        private string nomeCampo;
        private byte[] arquivo;
        private long inicioContents, fimContents;

        internal PdfSignatureAppearance(PdfReader reader, Stream saida) { this.reader = reader; this.saida = saida; }

        public string Reason { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// iTextSharp sets SignDate to the current time when the appearance is created. Here it
        /// stays default(DateTime) unless it is set, and that value is what goes into /M.
        /// </summary>
        public DateTime SignDate { get; set; }
        /// <summary>
        /// Acro6Layers is stored but never read. The appearance is one form XObject, without the
        /// /FRM, /n0 and /n2 layers that iTextSharp builds.
        /// </summary>
        public bool Acro6Layers { get; set; }
        public Image SignatureGraphic { get; set; }
        public RenderingMode SignatureRenderingMode { get; set; }
        public Font Layer2Font { get; set; }
        public string Layer2Text { get; set; }

        /// <summary>
        /// Unlike iTextSharp, which rejects a field name that contains a dot or names an existing
        /// field, this stub takes any name without a check.
        /// </summary>
        public void SetVisibleSignature(Rectangle pageRect, int page, string fieldName)
        {
            retangulo = pageRect; pagina = page; nomeCampo = fieldName;
        }

        private static string N(double v) { return Math.Round(v, 3).ToString("0.###", CultureInfo.InvariantCulture); }

        // A PDF text string: literal when plain ASCII, else UTF-16BE with byte order mark.
        private static string Texto(string s)
        {
            if (s.All(c => c >= 32 && c < 127))
                return "(" + s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ")";
            return "<FEFF" + string.Concat(Encoding.BigEndianUnicode.GetBytes(s).Select(b => b.ToString("X2"))) + ">";
        }

        private static byte[] Zlib(byte[] dados)
        {
            var ms = new MemoryStream();
            ms.WriteByte(0x78); ms.WriteByte(0x9C);
            using (var z = new DeflateStream(ms, CompressionLevel.Optimal, true)) z.Write(dados, 0, dados.Length);
            uint a = 1, b = 0;
            foreach (var x in dados) { a = (a + x) % 65521; b = (b + a) % 65521; }
            uint adler = (b << 16) | a;
            ms.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
            return ms.ToArray();
        }

        private class Escritor
        {
            public readonly MemoryStream Ms = new MemoryStream();
            public readonly SortedDictionary<int, Tuple<long, int>> Xref = new SortedDictionary<int, Tuple<long, int>>();
            public int Proximo;
            public void Txt(string s) { var b = Encoding.GetEncoding(28591).GetBytes(s); Ms.Write(b, 0, b.Length); }
            public void Inicio(int num, int gen) { Xref[num] = Tuple.Create(Ms.Position, gen); Txt(num + " " + gen + " obj\n"); }
            public void Objeto(int num, string dic) { Inicio(num, 0); Txt(dic + "\nendobj\n"); }
            public void Objeto(IndirectReference r, IToken t) { Inicio((int)r.ObjectNumber, r.Generation); TokenWriter.Instance.WriteToken(t, Ms); Txt("\nendobj\n"); }
            public void Fluxo(int num, string dic, byte[] dados)
            {
                Inicio(num, 0);
                Txt("<< " + dic + " /Length " + dados.Length + " >>\nstream\n");
                Ms.Write(dados, 0, dados.Length);
                Txt("\nendstream\nendobj\n");
            }
        }

        private static IToken Resolver(Structure est, IToken t)
        {
            return t is IndirectReferenceToken r ? est.GetObject(r.Data).Data : t;
        }

        private static void Paginas(Structure est, IndirectReference no, List<IndirectReference> lista)
        {
            var d = (DictionaryToken)est.GetObject(no).Data;
            if (d.TryGet(NameToken.Create("Kids"), out IToken kids))
                foreach (var k in ((ArrayToken)Resolver(est, kids)).Data.OfType<IndirectReferenceToken>()) Paginas(est, k.Data, lista);
            else
                lista.Add(no);
        }

        // Writes the original bytes and the update into memory, with /Contents reserved
        // (tamanho bytes) and /ByteRange filled in.
        internal void PreClose(int tamanho, string subFilter, string nome)
        {
            var est = reader.Documento.Structure;
            var original = reader.Bytes;
            var e = new Escritor { Proximo = est.Trailer.Size };
            e.Ms.Write(original, 0, original.Length);
            e.Txt("\n");

            var raiz = est.Trailer.Root;
            var catalogo = (DictionaryToken)est.GetObject(raiz).Data;
            catalogo.TryGet(NameToken.Create("Pages"), out IndirectReferenceToken arvore);
            var paginas = new List<IndirectReference>();
            Paginas(est, arvore.Data, paginas);
            var refPagina = paginas[pagina - 1];

            int nSig = e.Proximo++, nCampo = e.Proximo++, nAp = e.Proximo++, nFonte = e.Proximo++;
            int nImg = SignatureGraphic != null ? e.Proximo++ : 0, nMascara = nImg > 0 ? e.Proximo++ : 0;

            // Signature dictionary; /ByteRange is padded so its final values fit in place.
            var reserva = "[0 0000000000 0000000000 0000000000]";
            e.Inicio(nSig, 0);
            e.Txt("<< /Type /Sig /Filter /Adobe.PPKLite /SubFilter " + subFilter + " /ByteRange ");
            long posByteRange = e.Ms.Position;
            e.Txt(reserva + " /Contents ");
            inicioContents = e.Ms.Position;
            e.Txt("<" + new string('0', tamanho * 2) + ">");
            fimContents = e.Ms.Position;
            var data = SignDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            var fuso = TimeZoneInfo.Local.GetUtcOffset(SignDate);
            data += (fuso < TimeSpan.Zero ? "-" : "+") + fuso.ToString("hh") + "'" + fuso.ToString("mm") + "'";
            e.Txt(" /M (D:" + data + ")");
            if (Reason != null) e.Txt(" /Reason " + Texto(Reason));
            if (Location != null) e.Txt(" /Location " + Texto(Location));
            if (nome != null) e.Txt(" /Name " + Texto(nome));
            e.Txt(" >>\nendobj\n");

            // Widget annotation merged with its signature field.
            var r = retangulo;
            // iTextSharp normalizes the rectangle and turns it for a rotated page. Here /Rect is
            // written exactly as given, in unrotated page space.
            e.Objeto(nCampo, "<< /Type /Annot /Subtype /Widget /FT /Sig /T " + Texto(nomeCampo) + " /V " + nSig + " 0 R /F 132 /Rect [" +
                N(r.Left) + " " + N(r.Bottom) + " " + N(r.Right) + " " + N(r.Top) + "] /P " + refPagina.ObjectNumber + " " + refPagina.Generation +
                " R /AP << /N " + nAp + " 0 R >> >>");

            EscreverAparencia(e, nAp, nFonte, nImg, nMascara);

            // Page with the widget added to its annotations.
            var dicPagina = (DictionaryToken)est.GetObject(refPagina).Data;
            var anotacoes = new List<IToken>();
            if (dicPagina.TryGet(NameToken.Create("Annots"), out IToken annots))
                anotacoes.AddRange(((ArrayToken)Resolver(est, annots)).Data);
            anotacoes.Add(new IndirectReferenceToken(new IndirectReference(nCampo, 0)));
            e.Objeto(refPagina, dicPagina.With("Annots", new ArrayToken(anotacoes)));

            // Catalog with the field added to /AcroForm /Fields (existing fields kept).
            var form = DictionaryToken.Empty;
            if (catalogo.TryGet(NameToken.Create("AcroForm"), out IToken acro))
                form = (DictionaryToken)Resolver(est, acro);
            var campos = new List<IToken>();
            if (form.TryGet(NameToken.Create("Fields"), out IToken fields))
                campos.AddRange(((ArrayToken)Resolver(est, fields)).Data);
            campos.Add(new IndirectReferenceToken(new IndirectReference(nCampo, 0)));
            form = form.With("Fields", new ArrayToken(campos)).With("SigFlags", new NumericToken(3));
            e.Objeto(raiz, catalogo.With("AcroForm", form));

            // Cross-reference section of this update and the trailer.
            long posXref = e.Ms.Position;
            e.Txt("xref\n");
            var nums = e.Xref.Keys.ToList();
            for (int i = 0; i < nums.Count;)
            {
                int j = i;
                while (j + 1 < nums.Count && nums[j + 1] == nums[j] + 1) j++;
                e.Txt(nums[i] + " " + (j - i + 1) + "\n");
                for (int k = i; k <= j; k++) e.Txt(e.Xref[nums[k]].Item1.ToString("D10") + " " + e.Xref[nums[k]].Item2.ToString("D5") + " n\r\n");
                i = j + 1;
            }
            e.Txt("trailer\n<< /Size " + e.Proximo + " /Root " + raiz.ObjectNumber + " " + raiz.Generation + " R /Prev " + UltimoStartXref(original));
            if (est.Trailer.Info != null)
            {
                e.Txt(" /Info ");
                TokenWriter.Instance.WriteToken(est.Trailer.Info, e.Ms);
            }
            if (est.Trailer.Identifier != null && est.Trailer.Identifier.Count > 0)
            {
                e.Txt(" /ID ");
                TokenWriter.Instance.WriteToken(new ArrayToken(est.Trailer.Identifier.ToList()), e.Ms);
            }
            e.Txt(" >>\nstartxref\n" + posXref + "\n%%EOF\n");

            arquivo = e.Ms.ToArray();
            var intervalo = "[0 " + inicioContents + " " + fimContents + " " + (arquivo.Length - fimContents) + "]";
            var b = Encoding.ASCII.GetBytes(intervalo.PadRight(reserva.Length));
            Array.Copy(b, 0, arquivo, posByteRange, b.Length);
        }

        private static long UltimoStartXref(byte[] dados)
        {
            var s = Encoding.GetEncoding(28591).GetString(dados, Math.Max(0, dados.Length - 1024), Math.Min(1024, dados.Length));
            var resto = s.Substring(s.LastIndexOf("startxref", StringComparison.Ordinal) + 9).TrimStart();
            return long.Parse(new string(resto.TakeWhile(char.IsDigit).ToArray()), CultureInfo.InvariantCulture);
        }

        // Appearance: the graphic in a square at the left, vertically centred, and the
        // description in Courier, wrapped to the rest of the box from the top.
        private void EscreverAparencia(Escritor e, int nAp, int nFonte, int nImg, int nMascara)
        {
            float w = retangulo.Width, h = retangulo.Height, lado = h;
            var cs = new StringBuilder();
            if (nImg > 0)
            {
                using (var bmp = new Bitmap(new MemoryStream(SignatureGraphic.Bytes)))
                {
                    var rgb = new byte[bmp.Width * bmp.Height * 3];
                    var alfa = new byte[bmp.Width * bmp.Height];
                    for (int y = 0, p = 0; y < bmp.Height; y++)
                        for (int x = 0; x < bmp.Width; x++, p++)
                        {
                            var c = bmp.GetPixel(x, y);
                            rgb[p * 3] = c.R; rgb[p * 3 + 1] = c.G; rgb[p * 3 + 2] = c.B; alfa[p] = c.A;
                        }
                    var comum = "/Type /XObject /Subtype /Image /Width " + bmp.Width + " /Height " + bmp.Height + " /BitsPerComponent 8 /Filter /FlateDecode";
                    e.Fluxo(nImg, comum + " /ColorSpace /DeviceRGB /SMask " + nMascara + " 0 R", Zlib(rgb));
                    e.Fluxo(nMascara, comum + " /ColorSpace /DeviceGray", Zlib(alfa));
                    float escala = Math.Min(lado / bmp.Width, h / bmp.Height);
                    float iw = bmp.Width * escala, ih = bmp.Height * escala;
                    cs.Append("q " + N(iw) + " 0 0 " + N(ih) + " " + N((lado - iw) / 2) + " " + N((h - ih) / 2) + " cm /Im1 Do Q\n");
                }
            }
            // Without Layer2Font, iTextSharp uses Helvetica sized to fit the box. This stub falls
            // back to Courier at 8 points.
            var fonte = Layer2Font ?? new Font(Font.FontFamily.COURIER, 8);
            // Wrapping counts every character as 0.6 of the size wide, whatever font Layer2Font
            // names. iTextSharp measures the text with the font's own widths.
            float tam = fonte.Size, entrelinha = tam * 1.2f, x0 = (nImg > 0 ? lado : 0) + 2;
            // Courier glyphs are all 600/1000 of the font size wide.
            int maxCar = Math.Max(1, (int)((w - x0 - 2) / (tam * 0.6f)));
            var linhas = new List<string>();
            foreach (var palavra in (Layer2Text ?? "").Split(' '))
            {
                var p = palavra;
                if (linhas.Count > 0 && linhas[linhas.Count - 1].Length + 1 + p.Length <= maxCar)
                    linhas[linhas.Count - 1] += " " + p;
                else
                {
                    while (p.Length > maxCar) { linhas.Add(p.Substring(0, maxCar)); p = p.Substring(maxCar); }
                    linhas.Add(p);
                }
            }
            cs.Append("BT /F1 " + N(tam) + " Tf " + N(entrelinha) + " TL " + N(x0) + " " + N(h - 1 - tam) + " Td\n");
            foreach (var l in linhas)
                cs.Append("(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
            cs.Append("ET\n");
            var conteudo = Encoding.GetEncoding(1252).GetBytes(cs.ToString());
            e.Fluxo(nAp, "/Type /XObject /Subtype /Form /BBox [0 0 " + N(w) + " " + N(h) + "] /Resources << /Font << /F1 " + nFonte + " 0 R >>" +
                (nImg > 0 ? " /XObject << /Im1 " + nImg + " 0 R >>" : "") + " >>", conteudo);
            e.Objeto(nFonte, "<< /Type /Font /Subtype /Type1 /BaseFont /" + fonte.BaseFont + " /Encoding /WinAnsiEncoding >>");
        }

        // The bytes covered by /ByteRange: everything except the /Contents hex string.
        internal byte[] GetRangeStream()
        {
            var dados = new byte[arquivo.Length - (fimContents - inicioContents)];
            Array.Copy(arquivo, 0, dados, 0, inicioContents);
            Array.Copy(arquivo, fimContents, dados, inicioContents, arquivo.Length - fimContents);
            return dados;
        }

        // Puts the DER signature in /Contents and writes the whole file to the output.
        internal void Close(byte[] assinatura)
        {
            if (assinatura.Length * 2 > fimContents - inicioContents - 2)
                throw new IOException("Espaço reservado para a assinatura é insuficiente.");
            var hex = Encoding.ASCII.GetBytes(string.Concat(assinatura.Select(x => x.ToString("X2"))));
            Array.Copy(hex, 0, arquivo, inicioContents + 1, hex.Length);
            saida.Write(arquivo, 0, arquivo.Length);
            saida.Flush();
        }
    }
}
