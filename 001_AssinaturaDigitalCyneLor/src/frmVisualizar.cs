/*
 * Downloads a document through a SOAP web service into a "temp" folder beside the executable,
 * shows it in an embedded WebView2 control, and lets the user sign it or save a copy. Exibir must
 * run first: it stores the ID, display name and path in fields that the sign and save handlers
 * read later, and it swaps the path for the local temp file once the download succeeds. Signing
 * opens frmAssinar modally, and if that form returns a signed file path, the viewer switches to
 * it. Saving copies whatever file the path field points to at that moment.
 */
using AssinaturaDigital_CyneLor.UserControls.Auxiliares;
using AssinaturaDigital_CyneLor.webServiceZenroTecContratos;
using System;
using System.IO;
using System.Windows.Forms;

namespace AssinaturaDigital_CyneLor
{
    public partial class frmVisualizar : Form
    {
        /// <summary>
        /// Created here and added to Controls in the constructor; Exibir and cmdAssinar_Click set
        /// its Source to a local file path.
        /// </summary>
        public Microsoft.Web.WebView2.WinForms.WebView2 webView = new Microsoft.Web.WebView2.WinForms.WebView2();

        string GED_AssinaturaDigital_ID = "";
        string GED_AssinaturaDigital_Nome = "";
        /// <summary>
        /// Holds the path passed to Exibir at first, the local temp path after a successful
        /// download, and the signed file's path after signing; both button handlers treat "" as no
        /// document.
        /// </summary>
        string GED_AssinaturaDigital_Path = "";
        /// <summary>
        /// When true, frmAssinar gets the key "assinatura_validador" instead of the one chosen from
        /// the logged-in user.
        /// </summary>
        bool m_FlagValidador = false;

        public frmVisualizar()
        {
            InitializeComponent();
            // Reading Handle creates the window so its screen can be found; limiting maximized
            // bounds to the working area keeps this borderless form from covering the taskbar.
            MaximizedBounds = Screen.FromHandle(Handle).WorkingArea;
            WindowState = FormWindowState.Maximized;

            webView.Dock = DockStyle.Fill;
            this.Controls.Add(webView);
        }
        /// <summary>
        /// Stores the document data, downloads the file into temp, and points webView at it; errors
        /// are shown by ClGeral.ShowError and the form is brought to front either way.
        /// </summary>
        public void Exibir(string pGED_AssinaturaDigital_ID, string pGED_AssinaturaDigital_Nome, string pGED_AssinaturaDigital_Path, bool pFlagValidador)
        {
            try
            {
                // Lets pending window messages be processed before the blocking web service calls
                // below.
                Application.DoEvents();

                GED_AssinaturaDigital_ID = pGED_AssinaturaDigital_ID;
                GED_AssinaturaDigital_Nome = pGED_AssinaturaDigital_Nome;
                GED_AssinaturaDigital_Path = pGED_AssinaturaDigital_Path;
                lblTitulo.Text = pGED_AssinaturaDigital_Nome;
                m_FlagValidador = pFlagValidador;

                //VERIFICA SE O ARQUIVO JÁ FOI BAIXADO
                string sPath = AppDomain.CurrentDomain.BaseDirectory + "temp\\";

                //VERIFICAR SE O DIRETORIO EXISTE..
                if (!Directory.Exists(sPath))
                    Directory.CreateDirectory(sPath);

                // Only the file name of the given path is kept, so for a path ending in
                // "/docs/a.pdf" the local copy is temp\a.pdf, and documents with the same name
                // share one temp file.
                sPath = sPath + Path.GetFileName(GED_AssinaturaDigital_Path);

                //ELIMINA ARQUIVO NA PASTA DE TEMPORARIOS
                if (File.Exists(sPath))
                {

                    // A failed delete is ignored; the file then still exists, so the check below
                    // skips the download and the else branch reuses the old temp file.
                    try
                    {
                        File.Delete(sPath);
                    }
                    catch (Exception Error)
                    {
                    }
                }

                if (!File.Exists(sPath))
                {

                    //DOWNLOAD / CARREGA ARQUIVO..
                    WebServiceZenroTecContratosSoapClient WSArquivo = new WebServiceZenroTecContratosSoapClient();

                    //CAPTURAR TAMANHO DE ARQUIVO DA VARIÁVEL DE LINK...
                    int Fsize = 0;

                    try
                    {
                        // The size is asked for before the content, and both calls pass the path
                        // and a fixed string through ClGeral.BindLink. On failure the error is
                        // shown and Close is called, and Fsize stays 0, so the else branch aborts
                        // the client.
                        Fsize = WSArquivo.GetDocumentLen(ClGeral.BindLink(GED_AssinaturaDigital_Path), ClGeral.BindLink("quasara-zenrotec"));
                    }
                    catch (Exception Error)
                    {
                        Fsize = 0;
                        ClGeral.ShowError(Error);
                        this.Close();
                    }

                    //SE CAPTUROU O TAMANHO, INTERPRETAR ARQUIVO E GRAVAR EM DISCO..
                    if (Fsize > 0)
                    {
                        FileStream NewFile = null;
                        try
                        {
                            // FileMode.Create truncates any file already at sPath.
                            NewFile = new FileStream(sPath, FileMode.Create, FileAccess.ReadWrite);

                            //CAPTURAR ARQUIVO DE ACORDO COM LINK E TAMANHO E PEDAÇOS..
                            // Exactly Fsize bytes are written. If the returned array is shorter,
                            // Write throws and the outer catch shows the error.
                            byte[] FileByte = WSArquivo.GetDocument(ClGeral.BindLink(GED_AssinaturaDigital_Path), ClGeral.BindLink("quasara-zenrotec"));

                            //GRAVAR PEDAÇOS EM ARQUIVO..
                            NewFile.Write(FileByte, 0, Fsize);
                            NewFile.Close();
                            NewFile.Dispose();
                            WSArquivo.Close();

                            // Reassigned only after the write has finished, so on failure the
                            // field keeps the path that was passed in.
                            GED_AssinaturaDigital_Path = sPath;

                        }
                        catch (Exception e)
                        {
                            if (NewFile != null)
                            {
                                try
                                {
                                    NewFile.Close();
                                    NewFile.Dispose();
                                }
                                catch (Exception eX) { }
                            }
                            // The client is aborted rather than closed after a failure, and the
                            // exception goes on to the outer catch, which shows it.
                            WSArquivo.Abort();
                            throw e;
                        }
                    }
                    else
                        WSArquivo.Abort();
                }
                else
                {
                    // Reached only when the earlier delete failed and the old temp file is still
                    // there.
                    GED_AssinaturaDigital_Path = sPath;
                }

                // If the download did not happen (size 0), the field still holds the path that was
                // passed in, and a warning appears unless that path exists as a local file.
                if (File.Exists(GED_AssinaturaDigital_Path))
                    webView.Source = new System.Uri(GED_AssinaturaDigital_Path);
                else
                    ClGeral.ShowMessage("Arquivo não localizado!", MsgBox.enTipo.Warning);
            }
            catch (Exception Er)
            {
                ClGeral.ShowError(Er);
            }

            this.BringToFront();
        }

        private void cmdFechar_Click(object sender, EventArgs e)
        {
            // Closing with OK lets the caller that opened this viewer read a positive result.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdAssinar_Click(object sender, EventArgs e)
        {
            try
            {
                // Set only when the path is non-empty and the file exists; in every other case the
                // warning below is shown.
                bool flgOpened = false;

                if (!GED_AssinaturaDigital_Path.Equals(""))
                {
                    if (File.Exists(GED_AssinaturaDigital_Path))
                    {
                        flgOpened = true;

                        frmAssinar f = new frmAssinar();
                        f.GED_AssinaturaDigital_ID = GED_AssinaturaDigital_ID;
                        f.m_Nome = lblTitulo.Text;
                        f.m_Path = GED_AssinaturaDigital_Path;
                        f.m_PathAssinado = "";

                        // An empty CORP_Pessoa_ID chooses the responsible-person key, otherwise
                        // the supplier key; it is set before PesquisarSituacao and
                        // PesquisarResponsavel, while the validator override comes only after
                        // those two calls.
                        f.m_ChaveLocalizacao = UserInformations.CORP_Pessoa_ID.Equals("") ? "#assinatura_responsavel#" : "#assinatura_fornecedor#";
                        f.PesquisarSituacao();
                        f.PesquisarResponsavel();

                        if (m_FlagValidador)
                            f.m_ChaveLocalizacao = "assinatura_validador";

                        // When signing through GovBR succeeds the viewer closes with OK, and
                        // execution still continues to the lines below.
                        if (f.ShowDialog(this) == DialogResult.OK)
                            if (f.m_AssinadoGovBR)
                            {
                                DialogResult = DialogResult.OK;
                                Close();
                            }

                        // m_PathAssinado was reset to "" above, so a non-empty value means
                        // frmAssinar produced a signed file, which is shown now and is what a
                        // later save copies.
                        if (!f.m_PathAssinado.Equals(""))
                        {
                            GED_AssinaturaDigital_Path = f.m_PathAssinado;

                            webView.Source = new System.Uri(GED_AssinaturaDigital_Path);
                            Application.DoEvents();
                        }
                        f.Dispose();
                    }
                }

                if (!flgOpened)
                    ClGeral.ShowMessage("Arquivo não encontrado!" + Environment.NewLine + Environment.NewLine + "Por favor, tente novamente!", MsgBox.enTipo.Warning);

            }
            catch (Exception Ex)
            {
                ClGeral.ShowError(Ex);
            }
        }

        private void cmdBaixarArquivo_Click(object sender, EventArgs e)
        {
            try
            {
                if (!GED_AssinaturaDigital_Path.Equals(""))
                {
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                    // This fixed folder is created if missing and used as the dialog's starting
                    // folder.
                    string diretorio = "C:\\Assinatura-Digital";

                    if (!Directory.Exists(diretorio))
                        Directory.CreateDirectory(diretorio);

                    // The suggested name comes from the display name with invalid characters
                    // stripped, not from the file path.
                    saveFileDialog1.FileName = TrataNomeArquivo(GED_AssinaturaDigital_Nome);
                    saveFileDialog1.InitialDirectory = diretorio;

                    saveFileDialog1.Filter = "PDF document (*.pdf)|*.pdf";
                    saveFileDialog1.Title = "Salvar documento em PDF";
                    saveFileDialog1.OverwritePrompt = true;

                    if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string vPathFileSave = saveFileDialog1.FileName;

                        // Overwrite is allowed because OverwritePrompt has already asked the user.
                        System.IO.File.Copy(GED_AssinaturaDigital_Path, vPathFileSave, true);

                        ClGeral.ShowMessage("Operação realizada com sucesso!", MsgBox.enTipo.Success);

                        // Passing the folder to Process.Start opens it in the shell so the saved
                        // file can be found.
                        vPathFileSave = System.IO.Path.GetDirectoryName(vPathFileSave);
                        if (Directory.Exists(vPathFileSave))
                            System.Diagnostics.Process.Start(vPathFileSave);
                    }
                }
                else
                {
                    ClGeral.ShowMessage("Documento não encontrado!" + Environment.NewLine + Environment.NewLine + "Por favor, tente novamente.", MsgBox.enTipo.Warning);
                }
            }
            catch (Exception Ex)
            {
                ClGeral.ShowError(Ex);
            }
        }


        /// <summary>
        /// Removes each listed character wherever it appears, the straight and the typographic
        /// opening double quote among them; an empty title gives an empty suggested name.
        /// </summary>
        public string TrataNomeArquivo(string value)
        {
            // A null value throws here. Example: "Contrato: 1/2" loses ":" and "/" and becomes
            // "Contrato 12".
            value = value.Replace("\\", "");
            value = value.Replace("/", "");
            value = value.Replace("|", "");
            value = value.Replace("?", "");
            value = value.Replace("<", "");
            value = value.Replace(">", "");
            value = value.Replace("*", "");
            value = value.Replace(":", "");
            value = value.Replace("“", "");
            value = value.Replace("\"", "");
            value = value.Replace("^", "");
            value = value.Replace("@", "");
            value = value.Replace("{", "");
            value = value.Replace("}", "");
            value = value.Replace("[", "");
            value = value.Replace("]", "");
            value = value.Replace(",", "");
            value = value.Replace("$", "");
            value = value.Replace("=", "");
            value = value.Replace("!", "");
            value = value.Replace("º", "");
            value = value.Replace("ª", "");
            return value;
        }
    }
}
