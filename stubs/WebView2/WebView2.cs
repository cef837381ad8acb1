// Stand-in for the WebView2 browser control (Microsoft.Web.WebView2.WinForms.WebView2), used off
// Windows: under Mono the real control dies at its first paint. It only shows which file it was
// given. On Windows the program uses the real package.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        private Uri m_Source;

        public Uri Source
        {
            get { return m_Source; }
            set
            {
                m_Source = value;
                Text = value == null ? "" : "Documento: " + (value.IsFile ? value.LocalPath : value.ToString());
                Invalidate();
            }
        }

        public WebView2()
        {
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
