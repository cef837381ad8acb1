/*
 * Runs the e-Gov signing path as a modal dialog. The caller fills GED_AssinaturaDigital_ID,
 * m_PathOrigem and the two display properties before showing it. The user opens the portal, picks
 * the signed PDF into a read-only box, and sends it. cmdEnviar_Click checks the file, builds a
 * timestamped name and a key, and uploads the bytes with SaveDocumentV2. The close icon and the
 * cancel button both end with Cancel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace AssinaturaDigital_CyneLor
{
    /// <summary>
    /// The e-Gov path: the user signs the document on the portal, chooses the file signed there
    /// and uploads it. m_PathAssinado holds that file only after a successful upload.
    /// </summary>
    public partial class frmGovBr : Form
    {
        public string GED_AssinaturaDigital_ID = "";
        public string m_PathOrigem = "";
        public string m_PathAssinado = "";

        /// <summary>
        /// The getter removes every occurrence of the label prefix to give back the value that was
        /// set.
        /// </summary>
        public string m_Nome
        {
            get { return lblDocumento.Text.Replace("Documento: ", ""); }
            set { lblDocumento.Text = "Documento: " + value; }
        }
        public string m_Responsavel
        {
            get { return lblResponsavel.Text.Replace("Responsável: ", ""); }
            set { lblResponsavel.Text = "Responsável: " + value; }
        }

        public frmGovBr()
        {
            InitializeComponent();
        }

        private void cmdPortal_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(ClGeral.m_PortalAssinador);
            }
            catch (Exception ex)
            {
                ClGeral.ShowError(ex);
            }
        }

        /// <summary>
        /// The box is read-only, so this dialog is the only way the path gets in; cancelling it
        /// keeps the previous path.
        /// </summary>
        private void cmdSelecionar_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "PDF document (*.pdf)|*.pdf";
            dlg.Title = "Selecionar o documento assinado no e-Gov";
            if (dlg.ShowDialog(this) == DialogResult.OK)
                txtArquivo.Text = dlg.FileName;
        }

        private void cmdEnviar_Click(object sender, EventArgs e)
        {
            try
            {
                string arquivo = txtArquivo.Text;
                // The file is checked at send time, so an empty box and a file moved after
                // selection both get the same warning.
                if (arquivo.Equals("") || !File.Exists(arquivo))
                {
                    ClGeral.ShowMessage("Você precisa selecionar o documento assinado no e-Gov no PASSO 2!", UserControls.Auxiliares.MsgBox.enTipo.Warning);
                    return;
                }

                // Same upload as frmAssinar: the name gets the current date-time before ".pdf",
                // and the key follows the user's kind, as frmVisualizar chooses it.
                string newNomeArquivo = Path.GetFileName(arquivo).ToLower().Replace(".pdf", DateTime.Now.ToString().Replace(".", "").Replace(":", "").Replace("/", "").Replace("\\", "") + ".pdf");
                // An empty CORP_Pessoa_ID picks the responsável key; any other value picks the
                // fornecedor key.
                string chave = UserInformations.CORP_Pessoa_ID.Equals("") ? "#assinatura_responsavel#" : "#assinatura_fornecedor#";

                webServiceI2GovContratos.WebServiceI2GovContratosSoapClient ws = new webServiceI2GovContratos.WebServiceI2GovContratosSoapClient();
                // Only a true result counts as success; false leaves the form open with no
                // message, so the user can send again.
                bool Ok = ws.SaveDocumentV2(
                    ClGeral.BindLink(GED_AssinaturaDigital_ID),
                    ClGeral.BindLink(UserInformations.SEG_Usuario_ID),
                    ClGeral.BindLink(UserInformations.CORP_Pessoa_ID),
                    ClGeral.BindLink(m_PathOrigem),
                    ClGeral.BindLink(newNomeArquivo),
                    ClGeral.BindLink(chave),
                    File.ReadAllBytes(arquivo),
                    ClGeral.BindLink("quasara-i2gov"));
                ws.Close();

                if (Ok)
                {
                    ClGeral.ShowMessage("Documento assinado enviado com sucesso!", UserControls.Auxiliares.MsgBox.enTipo.Success);
                    // The path is stored before Close so the caller can read it once ShowDialog
                    // returns OK.
                    m_PathAssinado = arquivo;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                ClGeral.ShowError(ex);
            }
        }

        private void cmdCancelar_Click(object sender, EventArgs e)
        {
            // Shared with the close icon; m_PathAssinado keeps its initial empty value on this
            // path.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
