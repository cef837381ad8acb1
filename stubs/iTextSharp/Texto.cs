// Stand-in for iTextSharp 5 (iTextSharp.text: Rectangle, Font, Image, Element), which no registry
// serves here. Only the members the program calls; the PNG is read when the stamp is drawn
// (PdfSignatureAppearance.cs).
using System.IO;

namespace iTextSharp.text
{
    public class Rectangle
    {
        public Rectangle(float llx, float lly, float urx, float ury)
        {
            Left = System.Math.Min(llx, urx); Right = System.Math.Max(llx, urx);
            Bottom = System.Math.Min(lly, ury); Top = System.Math.Max(lly, ury);
        }
        public float Left { get; }
        public float Bottom { get; }
        public float Right { get; }
        public float Top { get; }
        public float Width { get { return Right - Left; } }
        public float Height { get { return Top - Bottom; } }
    }

    public class Font
    {
        public enum FontFamily { COURIER }
        public Font(FontFamily family, float size) { Family = family; Size = size; }
        public FontFamily Family { get; }
        public float Size { get; }
        // Standard 14 name written to the /BaseFont of the stamp.
        internal string BaseFont { get { return "Courier"; } }
    }

    public static class Element
    {
        public const int ALIGN_MIDDLE = 5;
    }

    public class Image
    {
        internal byte[] Bytes;
        public int Alignment { get; set; }
        public static Image GetInstance(string filename)
        {
            return new Image { Bytes = File.ReadAllBytes(filename) };
        }
    }
}
