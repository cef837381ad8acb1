/*
 * Shows a modal, borderless message box whose title and icon follow one of four kinds. The caller
 * constructs it, then calls ShowMessage, which fills the labels, grows the height to fit the text
 * and blocks in ShowDialog until the OK button or the close icon runs cmdOk_Click.
 */
using System;
using System.Windows.Forms;

namespace AssinaturaDigital_CyneLor.UserControls.Auxiliares
{
    public partial class MsgBox : Form
    {
        public enum enTipo { Error, Info, Warning, Success }

        public MsgBox()
        {
            InitializeComponent();
        }

        public void ShowMessage(enTipo tipo, string msg)
        {
            // Any value other than Error, Warning or Success, including Info, takes the default
            // branch and gets the information title and icon.
            switch (tipo)
            {
                case enTipo.Error:
                    lblTitulo.Text = "Erro";
                    imgTipo.Image = Properties.Resources.icon_error;
                    break;
                case enTipo.Warning:
                    lblTitulo.Text = "Atenção";
                    imgTipo.Image = Properties.Resources.icon_warning;
                    break;
                case enTipo.Success:
                    lblTitulo.Text = "Sucesso";
                    imgTipo.Image = Properties.Resources.icon_success;
                    break;
                default:
                    lblTitulo.Text = "Informação";
                    imgTipo.Image = Properties.Resources.icon_info;
                    break;
            }
            lblMensagem.Text = msg;
            // Long messages (certificate details) make the box taller, never shorter.
            Height = Math.Max(Height, lblMensagem.Bottom + cmdOk.Height + 20);
            ShowDialog();
        }

        // Borderless like the other forms, so a thin line sets the box apart from the form below.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, pntop.BackColor, ButtonBorderStyle.Solid);
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The OK button and the close icon share this handler, so both paths return OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
