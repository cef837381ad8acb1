using System;
using System.Data;
using System.Windows.Forms;

namespace AssinaturaDigital_CyneLor
{
    public partial class frmLogin : Form
    {
        // Under Mono a synchronous WCF call made on a thread holding the WinForms
        // SynchronizationContext sometimes waits for a callback posted to that same blocked
        // thread and ends in a timeout. The forms post nothing, so no context is installed; this
        // runs before the first control of the program (frmLogin is the main form).
        static frmLogin()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        public frmLogin()
        {
            InitializeComponent();
        }

        private void cmdEntrar_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtUsuario.Text.Trim().Equals("") || txtSenha.Text.Equals(""))
                {
                    ClGeral.ShowMessage("Informe o usuário e a senha!", UserControls.Auxiliares.MsgBox.enTipo.Warning);
                    return;
                }

                // A new attempt forgets the previous user and list.
                UserInformations.SEG_Usuario_ID = "";
                UserInformations.CORP_Pessoa_ID = "";
                lstDocumentos.Items.Clear();

                webServiceI2GovContratos.WebServiceI2GovContratosSoapClient ws = new webServiceI2GovContratos.WebServiceI2GovContratosSoapClient();
                DataTable dt = ws.Login(ClGeral.BindLink(txtUsuario.Text.Trim()), ClGeral.BindLink(txtSenha.Text), ClGeral.BindLink("quasara-i2gov"));
                ws.Close();

                if (dt == null || dt.Rows.Count == 0)
                {
                    ClGeral.ShowMessage("Usuário ou senha inválidos!", UserControls.Auxiliares.MsgBox.enTipo.Warning);
                    return;
                }

                UserInformations.SEG_Usuario_ID = ClGeral.IsNull(dt.Rows[0]["SEG_Usuario_ID"]);
                UserInformations.CORP_Pessoa_ID = ClGeral.IsNull(dt.Rows[0]["CORP_Pessoa_ID"]);
                UserInformations.Nome = ClGeral.IsNull(dt.Rows[0]["Nome"]);
                lblTitulo.Text = "Assinatura Digital - " + UserInformations.Nome;
                txtSenha.Text = "";

                PesquisarDocumentos();
            }
            catch (Exception ex)
            {
                ClGeral.ShowError(ex);
            }
        }

        /// <summary>
        /// Lists the documents waiting for the signed-in user's signature; each item keeps its row.
        /// </summary>
        private void PesquisarDocumentos()
        {
            lstDocumentos.Items.Clear();
            webServiceI2GovContratos.WebServiceI2GovContratosSoapClient ws = new webServiceI2GovContratos.WebServiceI2GovContratosSoapClient();
            DataTable dt = ws.ConsultarDocumentos(ClGeral.BindLink(UserInformations.SEG_Usuario_ID), ClGeral.BindLink(UserInformations.CORP_Pessoa_ID), ClGeral.BindLink("quasara-i2gov"));
            ws.Close();
            foreach (DataRow dr in dt.Rows)
            {
                ListViewItem item = new ListViewItem(ClGeral.IsNull(dr["Nome"]));
                item.Tag = dr;
                lstDocumentos.Items.Add(item);
            }
            grpDocumentos.Text = "Documentos aguardando a sua assinatura (" + dt.Rows.Count + ")";
        }

        private void cmdAbrir_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstDocumentos.SelectedItems.Count == 0)
                {
                    ClGeral.ShowMessage("Selecione um documento na lista!", UserControls.Auxiliares.MsgBox.enTipo.Warning);
                    return;
                }

                DataRow dr = (DataRow)lstDocumentos.SelectedItems[0].Tag;
                frmVisualizar f = new frmVisualizar();
                f.Exibir(ClGeral.IsNull(dr["GED_AssinaturaDigital_ID"]), ClGeral.IsNull(dr["Nome"]), ClGeral.IsNull(dr["Path"]), ClGeral.GridChecked(dr["Validador"]));
                // Exibir closes the viewer itself when the service fails.
                if (!f.IsDisposed)
                    f.ShowDialog(this);

                PesquisarDocumentos();
            }
            catch (Exception ex)
            {
                ClGeral.ShowError(ex);
            }
        }

        private void cmdFechar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
