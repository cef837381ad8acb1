// Stand-in for iTextSharp 5 (iTextSharp.text.pdf.PdfReader), which no registry serves here.
// Reading, page count and page sizes are handed on to PdfPig; the original bytes are kept for
// the incremental update written by PdfSignatureAppearance.
using System;
using System.IO;
using iTextSharp.text;
using UglyToad.PdfPig;

namespace iTextSharp.text.pdf
{
    public class PdfReader : IDisposable
    {
        internal readonly byte[] Bytes;
        internal readonly PdfDocument Documento;

        public PdfReader(string filename)
        {
            // Read whole, so no handle on the file stays open.
            Bytes = File.ReadAllBytes(filename);
            Documento = PdfDocument.Open(Bytes);
        }

        public int NumberOfPages { get { return Documento.NumberOfPages; } }

        public Rectangle GetPageSize(int index)
        {
            var b = Documento.GetPage(index).MediaBox.Bounds;
            return new Rectangle((float)b.Left, (float)b.Bottom, (float)b.Right, (float)b.Top);
        }

        public void Dispose() { Documento.Dispose(); }
    }

    public class PdfStamper : IDisposable
    {
        public PdfSignatureAppearance SignatureAppearance { get; private set; }

        // The signature is always written in append mode: an incremental update after the
        // original bytes (see PdfSignatureAppearance), so earlier signatures stay valid.
        public static PdfStamper CreateSignature(PdfReader reader, Stream os, char pdfVersion, string tempFile, bool append)
        {
            return new PdfStamper { SignatureAppearance = new PdfSignatureAppearance(reader, os) };
        }

        // MakeSignature.SignDetached already wrote the whole file.
        public void Dispose() { }
    }
}
