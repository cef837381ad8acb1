/*
 * Signs a PDF with a certificate from the current user's personal store and uploads the signed
 * file to a SOAP web service, or hands signing to frmGovBr instead. The constructor fills the
 * certificate list. PesquisarResponsavel and PesquisarSituacao are public and depend on
 * GED_AssinaturaDigital_ID being set before they are called. On signing, cmdAssinar_Click finds
 * the certificate by the serial number kept in the list item's Tag, and SignWithThisCert writes a
 * signed copy under the temp folder, which is then sent with SaveDocumentV2. m_dtResp, filled by
 * PesquisarResponsavel, is read again by SignWithThisCert to map the chosen combo entry to a
 * placement tag.
 */
using AssinaturaDigital_CyneLor.AppCode;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.X509;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;





namespace AssinaturaDigital_CyneLor
{
    public partial class frmAssinar : Form
    {

        /// <summary>
        /// Reads and writes the title label directly, so the document name lives only in lblTitulo
        /// and is forwarded unchanged to frmGovBr.
        /// </summary>
        public string m_Nome
        {
            get { return lblTitulo.Text; }
            set { lblTitulo.Text = value; }
        }
        /// <summary>
        /// Set to true only by cmdEnviarAssinado_Click after frmGovBr returns OK, so it tells which
        /// route produced m_PathAssinado.
        /// </summary>
        public bool m_AssinadoGovBR = false;
        public string GED_AssinaturaDigital_ID = "";
        /// <summary>
        /// Path of the source PDF. SignWithThisCert opens it twice, and it is also sent to the
        /// service and passed to frmGovBr.
        /// </summary>
        public string m_Path = "";
        /// <summary>
        /// Marker text searched for in the PDF pages to place the visible signature.
        /// SignWithThisCert may overwrite it with the selected responsible's tag. That value then
        /// stays on this instance and is what SaveDocumentV2 receives.
        /// </summary>
        public string m_ChaveLocalizacao = "#assinatura_responsavel#";
        /// <summary>
        /// Stays empty until a signed file exists. It is set before the upload runs, so it can
        /// point at a local file even when the upload returns false.
        /// </summary>
        public string m_PathAssinado = "";
        /// <summary>
        /// Rows from ConsultarResp. The combo lists them in the same order, shifted by one because
        /// index 0 is the placeholder. This form reads the responsavel_nome, responsavel_cpf and
        /// tag columns.
        /// </summary>
        public DataTable m_dtResp = null;

        public frmAssinar()
        {
            InitializeComponent();
            // Listing certificates needs only the user's store, so it runs before any public field
            // is set.
            PesquisarCertificados();
        }
        public void PesquisarResponsavel()
        {
            try
            {
                webServiceI2GovContratos.WebServiceI2GovContratosSoapClient ws = new webServiceI2GovContratos.WebServiceI2GovContratosSoapClient();
                // Every argument passes through ClGeral.BindLink before the call.
                m_dtResp = ws.ConsultarResp(ClGeral.BindLink(GED_AssinaturaDigital_ID), ClGeral.BindLink(UserInformations.CORP_Pessoa_ID), ClGeral.BindLink(UserInformations.SEG_Usuario_ID), ClGeral.BindLink("quasara-i2gov"));
                ws.Close();
                cmbResponsavel.Items.Clear();
                // Index 0 is a placeholder. Both button handlers reject SelectedIndex <= 0, so a
                // real responsible must be picked.
                cmbResponsavel.Items.Add("-- SELECIONE --");
                foreach (DataRow dr in m_dtResp.Rows)
                {
                    // This display text doubles as a key. SignWithThisCert rebuilds the same
                    // string to find the row and reads the CPF back from after "CPF:", so any
                    // format change here must be mirrored there.
                    string txt = ClGeral.IsNull(dr["responsavel_nome"]) + " - CPF: " + ClGeral.IsNull(dr["responsavel_cpf"]);
                    cmbResponsavel.Items.Add(txt);
                }
                // With exactly one responsible, that entry (index 1) is preselected. With none or
                // several, the placeholder stays selected.
                if (m_dtResp.Rows.Count == 1)
                    cmbResponsavel.SelectedIndex = 1;
                else
                    cmbResponsavel.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                ClGeral.ShowError(ex);
            }
        }
        public void PesquisarSituacao()
        {
            try
            {
                lstSituacao.Items.Clear();
                webServiceI2GovContratos.WebServiceI2GovContratosSoapClient ws = new webServiceI2GovContratos.WebServiceI2GovContratosSoapClient();
                // Each row becomes one entry: image 1 when ClGeral.GridChecked says Assinado is
                // checked, otherwise image 0, matching the two keys in imgSituacao.
                DataTable dt = ws.ConsultarSituacao(ClGeral.BindLink(GED_AssinaturaDigital_ID), ClGeral.BindLink("quasara-i2gov"));
                ws.Close();
                foreach (DataRow dr in dt.Rows)
                {
                    ListViewItem item = new ListViewItem();
                    item.ImageIndex = ClGeral.GridChecked(dr["Assinado"]) ? 1 : 0;
                    item.Text = ClGeral.IsNull(dr["Nome"]);
                    lstSituacao.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                ClGeral.ShowError(ex);
            }
        }
       
        /// <summary>
        /// Fills lstCertificados from the current user's personal store, passing each certificate
        /// through validity and name filters. Each item's Tag holds the serial number that
        /// getCertificate later matches.
        /// </summary>
        private void PesquisarCertificados()
        {

            X509Store store = null;

            try
            {

                lstCertificados.Items.Clear();
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);

                bool CertVencidos = false;


                foreach (X509Certificate2 cert in store.Certificates)
                {

                    // CertVencidos is false here, so this keeps only certificates whose NotAfter
                    // is now or later.
                    if ((DateTime.Now.CompareTo(cert.NotAfter) <= 0) | (CertVencidos == true))
                    {

                        // Drops certificates whose upper-cased simple name contains either of two
                        // fixed words, or whose friendly name starts with a fixed prefix.
                        if ((cert.GetNameInfo(X509NameType.SimpleName, false).ToUpper().Contains("ADOBE") == false)
                            & (cert.GetNameInfo(X509NameType.SimpleName, false).ToUpper().Contains("LOCALHOST") == false)
                            & (cert.FriendlyName.ToUpper().StartsWith("MICROSOFT") == false))
                        {

                            // The expiration string is converted back with the current culture
                            // only to produce the short date shown in the text.
                            DateTime CertificateValidDate = System.Convert.ToDateTime(cert.GetExpirationDateString());

                            ListViewItem item = new ListViewItem();
                            item.Text = cert.GetNameInfo(X509NameType.SimpleName, false);
                            // The item reads as "simple name | Validade de <short date> | Emitido
                            // por <issuer DNS name>".
                            item.Text += " | Validade de " + CertificateValidDate.ToShortDateString();
                            item.Text += " | Emitido por " + cert.GetNameInfo(X509NameType.DnsName, true);
                            // The serial number, not the list position, identifies the
                            // certificate, because the list is filtered and getCertificate reopens
                            // the store.
                            item.Tag = cert.SerialNumber;
                            item.ImageIndex = 0;

                            // A second filter on the composed text rejects items that start with
                            // any of several fixed prefixes, or whose issuer DNS name contains a
                            // fixed fragment.
                            if ((item.Text.ToUpper().StartsWith("TI-018") == false) &
                                   (item.Text.ToUpper().StartsWith("B7D569C9") == false) &
                                   (item.Text.ToUpper().StartsWith("WSDEV") == false) &
                                    (item.Text.ToUpper().StartsWith("INSPIRON") == false) & //inspiron
                                    (item.Text.ToUpper().StartsWith("083") == false) &
                                   (cert.GetNameInfo(X509NameType.DnsName, true).ToString().Contains("MS-") == false))//microsoft
                            {
                                lstCertificados.Items.Add(item);
                            }

                        }

                    }

                }

                // Sizes the column to the longest text once all items are present.
                lstCertificados.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {

                // store is null only when its constructor threw, so Close runs only on a store
                // that was created.
                if (store != null)
                    store.Close();

            }
        }
        private void cmdFechar_Click(object sender, EventArgs e)
        {
            // Cancel tells the caller that no signed file was produced.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void lstCertificados_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                ListView lst = (ListView)sender;
                // A double-click on empty space returns null from GetItemAt and is ignored.
                ListViewItem item = lst.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    // The certificate is reloaded by serial number. Null means it is no longer in
                    // the store.
                    X509Certificate2 x509 = getCertificate(item.Tag.ToString());
                    if (x509 != null)
                    {
                        String msg = "Informações do certificado:" + Environment.NewLine + Environment.NewLine;
                        msg += x509.Subject + Environment.NewLine;
                        msg += "Certificador: " + x509.Issuer + Environment.NewLine;
                        msg += "Versão: " + x509.Version.ToString() + Environment.NewLine;
                        msg += "Início da validade: " + x509.NotBefore.ToString() + Environment.NewLine;
                        msg += "Data de expiração: " + x509.NotAfter.ToString();

                        ClGeral.ShowMessage(msg, UserControls.Auxiliares.MsgBox.enTipo.Info);
                    }
                    else
                    {
                        ClGeral.ShowMessage("Informações do certificado não encontradas!", UserControls.Auxiliares.MsgBox.enTipo.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                ClGeral.ShowError(ex);
            }
        }

        /// <summary>
        /// Scans the current user's personal store and returns the first certificate whose
        /// SerialNumber string equals the argument exactly, or null when none matches.
        /// </summary>
        private X509Certificate2 getCertificate(String serialnumber)
        {
            X509Certificate2 x509 = null;

            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

            // The returned certificate is used after the store is closed, including for signing
            // with its private key.
            store.Open(OpenFlags.MaxAllowed);

            foreach (X509Certificate2 cert in store.Certificates)
            {
                if (cert.SerialNumber.Equals(serialnumber))
                {
                    x509 = cert;
                    break;
                }

            }

            store.Close();

            return x509;
        }

        private void cmdAssinar_Click(object sender, EventArgs e)
        {
            try
            {

                // -1 (no selection) and 0 (placeholder) are both rejected.
                if (cmbResponsavel.SelectedIndex<=0)
                {
                    ClGeral.ShowMessage("Você precisa selecionar o responsável pela assinatura no PASSO 1!", UserControls.Auxiliares.MsgBox.enTipo.Warning);
                    return;
                }

                if (lstCertificados.SelectedItems.Count > 0)
                {
                    lblAguarde.Visible = true;
                    // The signing and upload block the UI thread, so DoEvents lets the waiting
                    // label paint first.
                    Application.DoEvents();

                    ListViewItem item = lstCertificados.SelectedItems[0];
                    X509Certificate2 cert = getCertificate(item.Tag.ToString());
                    if (cert != null)
                    {
                        // SignWithThisCert reports failure by throwing, so a non-empty path is the
                        // normal outcome.
                        String pathAssinado = SignWithThisCert(cert);
                        if (pathAssinado.Equals("") == false)
                        {
                            this.m_PathAssinado = pathAssinado;

                            Boolean Ok = false;
                            webServiceI2GovContratos.WebServiceI2GovContratosSoapClient ws = new webServiceI2GovContratos.WebServiceI2GovContratosSoapClient();

                            FileStream fs = new FileStream(m_PathAssinado, FileMode.Open, FileAccess.Read);
                            try
                            {
                                // Inserts the current time, stripped of '.', ':', '/' and '\\',
                                // before every ".pdf" in the lower-cased path. For example,
                                // "...\\temp\\abc.pdf" becomes "...\\temp\\abc" + time digits +
                                // ".pdf". The exact form follows the current culture's date
                                // format.
                                String newNomeArquivo = m_PathAssinado.ToLower().Replace(".pdf", DateTime.Now.ToString().Replace(".", "").Replace(":", "").Replace("/", "").Replace("\\", "") + ".pdf");
                                int numBytes = (int)fs.Length;
                                byte[] inArray = new byte[numBytes];
                                fs.Read(inArray, 0, numBytes);

                                // The whole file goes as a byte array, together with the original
                                // path and the placement key that SignWithThisCert may have just
                                // updated.
                                Ok = ws.SaveDocumentV2(
                                    ClGeral.BindLink(GED_AssinaturaDigital_ID),
                                    ClGeral.BindLink(UserInformations.SEG_Usuario_ID),
                                    ClGeral.BindLink(UserInformations.CORP_Pessoa_ID),
                                    ClGeral.BindLink(m_Path),
                                    ClGeral.BindLink(newNomeArquivo),
                                    ClGeral.BindLink(m_ChaveLocalizacao), 
                                    inArray,
                                    ClGeral.BindLink("quasara-i2gov"));

                                fs.Close();
                            }
                            catch (Exception ex)
                            {
                                // On failure the stream is closed and disposed and the client is
                                // aborted rather than closed. The exception then reaches the outer
                                // handler, which shows it.
                                try
                                {
                                    fs.Close();
                                }
                                catch
                                {
                                }
                                fs.Dispose();
                                ws.Abort();
                                throw ex;
                            }
                            fs.Dispose();

                            ws.Close();

                            // When the service returns false, the form stays open and no message
                            // is shown.
                            if (Ok == true)
                            {
                                ClGeral.ShowMessage("Documento assinado digitalmente com sucesso!", UserControls.Auxiliares.MsgBox.enTipo.Success);
                                DialogResult = DialogResult.OK;
                                Close();
                            }
                        }
                    }
                }
                else
                {
                    ClGeral.ShowMessage("Você precisa selecionar um certificado para assinar o documento!", UserControls.Auxiliares.MsgBox.enTipo.Warning);
                }
            }
            catch (Exception ex)
            {
                ClGeral.ShowError(ex);
            }
            finally
            {
                // Runs on every exit, including the early return for a missing responsible.
                lblAguarde.Visible = false;
            }

        }

        /// <summary>
        /// Writes a signed copy of m_Path to a new file under the application's temp folder and
        /// returns its path. It masks the CPF in the printed name and places the visible signature
        /// at a marker found in the page text, or at a default box. It signs detached with SHA-256
        /// in CAdES form.
        /// </summary>
        private string SignWithThisCert(X509Certificate2 cert)
        {
            string src = m_Path;
            // A GUID name makes a clash unlikely. If the file exists anyway, prefixes 1 to 49 are
            // tried, and the last candidate is kept whether or not it is free.
            string newFile = Guid.NewGuid().ToString() + ".pdf";
            string dest = AppDomain.CurrentDomain.BaseDirectory + "temp\\" + newFile;
            for (int i = 1; i < 50; i++)
            {
                if (File.Exists(dest))
                    dest = AppDomain.CurrentDomain.BaseDirectory + "temp\\" + i.ToString() + newFile;
                else
                {
                    break;
                }
            }

            PdfReader reader = null;
            FileStream fs = null;
            PdfStamper stamper = null;

            var myLocationTextLocationStrategyList = new Collection<LocalizacaoChaves>();

            var dateString = " em " + DateTime.Now.ToString();
            var nomeCert = cert.GetNameInfo(X509NameType.SimpleName, false).ToUpper();
            var responsavel = cmbResponsavel.SelectedItem.ToString();
            // Takes the digits after "CPF:" and removes '.', '-' and '/'. For example, "X - CPF:
            // 123.456.789-01" gives "12345678901".
            if (responsavel.IndexOf("CPF:") > 0)
            {
                responsavel = responsavel.Substring(responsavel.IndexOf("CPF:") + 4).Trim().Replace(".", "").Replace("-", "").Replace("/", "");
                // Masking applies only when the certificate's upper-cased simple name already
                // contains those digits.
                if ((responsavel.Equals("") == false) && (nomeCert.Contains(responsavel)))
                {
                    String cpf_new = "";
                    // Positions 3–5 and 9 onward become '*', so "12345678901" turns into
                    // "123***789**".
                    for (int k = 0; k < responsavel.Length; k++)
                    {
                        if (k >= 3 && k <= 5)
                            cpf_new += "*";
                        else if (k >= 9)
                            cpf_new += "*";
                        else
                            cpf_new += responsavel[k];
                    }
                    nomeCert = nomeCert.Replace(responsavel, cpf_new);

                }
            }

            // This text is drawn in the visible signature, using the masked name when masking
            // applied.
            var assText = "Assinado digitalmente por " + nomeCert + dateString;
            try
            {

                Org.BouncyCastle.X509.X509CertificateParser cp = new Org.BouncyCastle.X509.X509CertificateParser();
                // The chain holds only the signer's certificate, converted to the BouncyCastle
                // type that iTextSharp signing expects.
                Org.BouncyCastle.X509.X509Certificate[] chain = new Org.BouncyCastle.X509.X509Certificate[] { cp.ReadCertificate(cert.RawData) };


                // The hash is computed with SHA-256 and signed with the Windows certificate's
                // private key.
                IExternalSignature pks = new X509Certificate2Signature(cert, "SHA256");

                reader = new PdfReader(src);

                // Finds the row whose rebuilt display text equals the selected combo text. A
                // non-empty tag from that row replaces the marker; otherwise the marker keeps its
                // current value.
                if (m_dtResp != null)
                {
                    String tag = "";
                    if ((m_dtResp.Rows.Count > 0) && (cmbResponsavel.SelectedItem != null))
                    {
                        String cmbResponsavelString = cmbResponsavel.SelectedItem.ToString();
                        foreach (DataRow rw in m_dtResp.Rows)
                        {
                            String respinfo = ClGeral.IsNull(rw["responsavel_nome"]) + " - CPF: " + ClGeral.IsNull(rw["responsavel_cpf"]);
                            if (respinfo == cmbResponsavelString)
                            {
                                tag = ClGeral.IsNull(rw["tag"]);
                                break;

                            }
                        }
                    }

                    if (tag.Equals("") == false)
                        m_ChaveLocalizacao = tag;

                }
                //-----------------------------
                if (!m_ChaveLocalizacao.Equals(""))
                {

                    // A separate reader scans every page for the marker and stores each page's
                    // matches in a LocalizacaoChaves, leaving the main reader for the stamper.
                    PdfReader reader2 = new PdfReader(src);
                    for (int i = 1; i <= reader2.NumberOfPages; i++)
                    {
                        var location = new MyLocationTextExtractionStrategy(m_ChaveLocalizacao, CompareOptions.None);
                        PdfTextExtractor.GetTextFromPage(reader2, i, location);
                        myLocationTextLocationStrategyList.Add(new LocalizacaoChaves(i, location));
                    }
                    reader2.Dispose();
                }
                //-------------------
                fs = new FileStream(dest, FileMode.Create);
                // A null version char keeps the PDF version, and append mode true adds the
                // signature as an incremental update, so earlier content and signatures remain
                // intact.
                stamper = PdfStamper.CreateSignature(reader, fs, '\0', null, true);

                var appearance = stamper.SignatureAppearance;

                appearance.Reason = "MUNICÍPIO MODELO COMPRAS";
                appearance.Location = "CIDADE MODELO/UF - BRASIL";

                appearance.SignDate = DateTime.Now;
                appearance.Acro6Layers = true;

                // The image is loaded from a Resources folder beside the executable. If the file
                // is missing, this throws and signing aborts.
                var image = Image.GetInstance(AppDomain.CurrentDomain.BaseDirectory + @"Resources\certificate-128px.png");  //Resources irá em bin/Debug/Resources
                image.Alignment = Element.ALIGN_MIDDLE;
                appearance.SignatureGraphic = image;


                // The default box starts 40 units from the left and 120 from the bottom, ends 100
                // short of the last page's right edge, and is 30 units high.
                float esquerda = 40;
                float baixo = 120;
                float direita = reader.GetPageSize(reader.NumberOfPages).Width - 100;



                // A match on any page switches placement to the marker.
                bool PosicaoAjustadaParaFormatoDeResp = false;
                foreach (var mc in myLocationTextLocationStrategyList)
                    if (mc.itemsChaves.myPoints.Count > 0) { PosicaoAjustadaParaFormatoDeResp = true; }



                Rectangle rect3 = new iTextSharp.text.Rectangle(esquerda, baixo, direita, baixo + (3 * 10));  // começo embaixo esquerda             

                if (PosicaoAjustadaParaFormatoDeResp == true)
                {

                    var Pagina = reader.NumberOfPages;
                    bool chaveEncontrada = false;

                    // Only the first page with a match, and only its first match, is used. The box
                    // spans from 14 units below that match's top to 16 above it.
                    foreach (LocalizacaoChaves mc in myLocationTextLocationStrategyList)
                    {
                        if (mc.itemsChaves.myPoints.Count == 0 || chaveEncontrada) continue;
                        baixo = mc.itemsChaves.myPoints[0].Rect.Top - 14;
                        rect3 = new iTextSharp.text.Rectangle(esquerda, baixo, direita, baixo + (3 * 10));


                        Pagina = mc.pageNum;
                        chaveEncontrada = true;

                    }


                    // Each signature field gets a fresh GUID name, so repeated signings never
                    // reuse an existing field name.
                    appearance.SetVisibleSignature(rect3, Pagina, Guid.NewGuid().ToString());
                    appearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.GRAPHIC_AND_DESCRIPTION;
                    appearance.Layer2Font = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.COURIER, 8);
                    appearance.Layer2Text = assText;
                    // Estimated size 0 leaves the reserved space to iTextSharp. No CRL, OCSP or
                    // timestamp is embedded.
                    MakeSignature.SignDetached(appearance, pks, chain, null, null, null, 0, CryptoStandard.CADES);

                }

                else
                {
                    // Without a marker, the default box is placed on the last page.
                    appearance.SetVisibleSignature(rect3, reader.NumberOfPages, Guid.NewGuid().ToString());
                    appearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.GRAPHIC_AND_DESCRIPTION;
                    appearance.Layer2Font = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.COURIER, 8);
                    appearance.Layer2Text = assText;
                    MakeSignature.SignDetached(appearance, pks, chain, null, null, null, 0, CryptoStandard.CADES);

                }

            }
            catch (Exception ex)
            {
                dest = "";
                throw ex;
            }
            finally
            {


                // Each resource is null-checked because an exception may occur before it is
                // created.
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }

                if (stamper != null)
                    stamper.Dispose();

                if (reader != null)
                    reader.Dispose();
            }


            return dest;



        }

        private void cmdCancelar_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Delegates signing to frmGovBr, passing the document name, the selected responsible's
        /// text and the source path. On OK it takes frmGovBr's m_PathAssinado and sets
        /// m_AssinadoGovBR before closing with OK.
        /// </summary>
        private void cmdEnviarAssinado_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmbResponsavel.SelectedIndex <= 0)
                {
                    ClGeral.ShowMessage("Você precisa selecionar o responsável pela assinatura no PASSO 1!", UserControls.Auxiliares.MsgBox.enTipo.Warning);
                    return;
                }
                frmGovBr f = new frmGovBr();
                f.GED_AssinaturaDigital_ID = GED_AssinaturaDigital_ID;
                f.m_Nome = m_Nome;
                f.m_Responsavel = cmbResponsavel.SelectedItem.ToString();
                f.m_PathOrigem = this.m_Path;
                f.m_PathAssinado = "";
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    this.m_PathAssinado = f.m_PathAssinado;
                    m_AssinadoGovBR = true;
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                ClGeral.ShowError(ex);
            }
            finally
            {
                lblAguarde.Visible = false;
                Application.DoEvents();
            }
        }
    }
}
