/*
 * Drives the program's own forms from tests without a user. NaTela runs each scenario on its own
 * STA thread, where a WinForms timer answers every MsgBox and closes every viewer, recording what
 * was shown. Controls are found by name with Achar, and private click handlers are invoked with
 * Clicar instead of real clicks. Login results live in the static UserInformations, which some
 * tests read and others set before opening frmAssinar or frmGovBr, so that static state carries
 * between tests in the same process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AssinaturaDigital_CyneLor;
using AssinaturaDigital_CyneLor.UserControls.Auxiliares;
using Xunit;

namespace Testes
{
    // The program's own forms under Xvfb: MsgBox, frmLogin (against the stand-in services at the
    // App.config address, started by .ci/run) and frmGovBr. Handlers are called by reflection; a
    // WinForms timer answers the modal MsgBox and frmVisualizar opened on the test's thread.
    public class FormulariosTestes
    {
        /// <summary>
        /// Records, in order of appearance, the title and message of each MsgBox answered and how
        /// many viewers were closed.
        /// </summary>
        class Tela
        {
            public List<string> Mensagens = new List<string>();
            public List<string> Titulos = new List<string>();
            public int Visualizacoes;
        }

        /// <summary>
        /// WinForms needs an STA thread. The timer ticks only while the thread pumps messages,
        /// which a modal dialog does, so each blocking ShowMessage is answered within about 200 ms.
        /// </summary>
        static Tela NaTela(Action acao)
        {
            Tela tela = new Tela();
            Exception erro = null;
            Thread t = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    // Only forms of this thread: other test classes may open their own.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.InvokeRequired).ToList())
                    {
                        if (f is MsgBox)
                        {
                            // Title and message are read before the click, because clicking OK
                            // closes the dialog. Its DialogResult then reads OK, as the MsgBox
                            // test checks.
                            tela.Titulos.Add(Achar<Label>(f, "lblTitulo").Text);
                            tela.Mensagens.Add(Achar<Label>(f, "lblMensagem").Text);
                            Assert.NotNull(Achar<PictureBox>(f, "imgTipo").Image);
                            Achar<Button>(f, "cmdOk").PerformClick();
                        }
                        else if (f is frmVisualizar)
                        {
                            tela.Visualizacoes++;
                            // Closing the viewer lets the code that opened it continue.
                            f.Close();
                        }
                    }
                };
                timer.Start();
                // An exception escaping the worker thread would end the process instead of failing
                // the test. It is kept and rethrown after Join.
                try { acao(); }
                catch (Exception ex) { erro = ex; }
                timer.Stop();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            // Wrapping keeps the thread's original exception as InnerException.
            if (erro != null) throw new Exception("Erro na tela", erro);
            return tela;
        }

        static T Achar<T>(Control c, string nome) where T : Control
        {
            // Searches nested controls too. If no control has that name, indexing [0] throws, so a
            // renamed control fails here.
            return (T)c.Controls.Find(nome, true)[0];
        }

        static void Clicar(Form f, string handler)
        {
            // Handlers get a null sender and EventArgs.Empty, so this works only for handlers that
            // do not use their arguments.
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void ClGeral_InteirosAcimaDe16Bits()
        {
            // 40000 is above the largest 16-bit signed value, 32767, so both helpers must keep it
            // unchanged.
            Assert.Equal(40000, ClGeral.Math_RoundDown(40000));
            Assert.Equal(40000, ClGeral.GridMidInt(40000L));
        }

        [Fact]
        public void MsgBox_CadaTipoMostraSeuTituloEFechaComOk()
        {
            DialogResult[] resultados = new DialogResult[4];
            Tela tela = NaTela(() =>
            {
                int i = 0;
                // Each ShowMessage blocks until the timer clicks OK, so the four dialogs appear
                // one after another in this order.
                foreach (MsgBox.enTipo tipo in new[] { MsgBox.enTipo.Error, MsgBox.enTipo.Info, MsgBox.enTipo.Warning, MsgBox.enTipo.Success })
                {
                    MsgBox m = new MsgBox();
                    m.ShowMessage(tipo, "Mensagem " + tipo);
                    resultados[i++] = m.DialogResult;
                }
            });
            Assert.Equal(new[] { "Mensagem Error", "Mensagem Info", "Mensagem Warning", "Mensagem Success" }, tela.Mensagens);
            Assert.Equal(new[] { "Erro", "Informação", "Atenção", "Sucesso" }, tela.Titulos);
            Assert.All(resultados, r => Assert.Equal(DialogResult.OK, r));
        }

        [Fact]
        public void Login_SemUsuarioOuSemSelecaoAvisa()
        {
            Tela tela = NaTela(() =>
            {
                using (frmLogin f = new frmLogin())
                {
                    // Only the user name is filled: Entrar warns about the missing password. Abrir
                    // is then called with nothing selected in the list and gives the second
                    // warning.
                    Achar<TextBox>(f, "txtUsuario").Text = "maria";
                    Clicar(f, "cmdEntrar_Click");
                    Clicar(f, "cmdAbrir_Click");
                }
            });
            Assert.Equal(new[] { "Informe o usuário e a senha!", "Selecione um documento na lista!" }, tela.Mensagens);
        }

        [Fact]
        public void Login_SenhaErradaRecusada()
        {
            int itens = -1;
            Tela tela = NaTela(() =>
            {
                using (frmLogin f = new frmLogin())
                {
                    Achar<TextBox>(f, "txtUsuario").Text = "maria";
                    Achar<TextBox>(f, "txtSenha").Text = "errada";
                    Clicar(f, "cmdEntrar_Click");
                    // The list count is read inside the form's lifetime, before the form is
                    // disposed.
                    itens = Achar<ListView>(f, "lstDocumentos").Items.Count;
                }
            });
            Assert.Equal(new[] { "Usuário ou senha inválidos!" }, tela.Mensagens);
            Assert.Equal(0, itens);
            // After the refused login, the static user id must be empty.
            Assert.Equal("", UserInformations.SEG_Usuario_ID);
        }

        // fornecedor, a supplier, waits for both sample documents (no test signs as him). Opening
        // one shows the viewer, and the list is read again after.
        [Fact]
        public void Login_BoaEntradaListaEAbreDocumentos()
        {
            List<string> nomes = null;
            int depois = -1;
            Tela tela = NaTela(() =>
            {
                using (frmLogin f = new frmLogin())
                {
                    // Unlike the other login tests, this one shows the form before using it.
                    f.Show();
                    Achar<TextBox>(f, "txtUsuario").Text = "fornecedor";
                    Achar<TextBox>(f, "txtSenha").Text = "1234";
                    Clicar(f, "cmdEntrar_Click");
                    // A successful login stores the user and person ids in the static
                    // UserInformations.
                    Assert.Equal("20", UserInformations.SEG_Usuario_ID);
                    Assert.Equal("77", UserInformations.CORP_Pessoa_ID);
                    ListView lst = Achar<ListView>(f, "lstDocumentos");
                    nomes = lst.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    // Selecting the first item lets cmdAbrir_Click open the viewer, which the
                    // timer then closes. Reading the list again afterwards still finds both
                    // documents.
                    lst.Items[0].Selected = true;
                    Clicar(f, "cmdAbrir_Click");
                    depois = lst.Items.Count;
                    f.Close();
                }
            });
            Assert.Empty(tela.Mensagens);
            Assert.Equal(new[] { "Contrato de fornecimento nº 1/2025", "Termo aditivo nº 2/2025" }, nomes);
            Assert.Equal(1, tela.Visualizacoes);
            Assert.Equal(2, depois);
        }

        [Fact]
        public void GovBr_EnviarSemArquivoAvisaEFicaAberto()
        {
            DialogResult resultado = DialogResult.None;
            Tela tela = NaTela(() =>
            {
                using (frmGovBr f = new frmGovBr())
                {
                    // No file has been chosen, so sending warns, leaves DialogResult at None (the
                    // form stays open), and keeps m_PathAssinado empty.
                    f.GED_AssinaturaDigital_ID = "1";
                    Clicar(f, "cmdEnviar_Click");
                    resultado = f.DialogResult;
                    Assert.Equal("", f.m_PathAssinado);
                }
            });
            Assert.Equal(new[] { "Você precisa selecionar o documento assinado no e-Gov no PASSO 2!" }, tela.Mensagens);
            Assert.Equal(DialogResult.None, resultado);
        }

        [Fact]
        public void Visualizar_BaixaEMostraOuAvisaQueNaoAchou()
        {
            string fonte = null;
            Tela tela = NaTela(() =>
            {
                using (frmVisualizar f = new frmVisualizar())
                {
                    // Exibir downloads the document to a local file and points webView at it. For
                    // a document that cannot be found, it warns instead, and that is the only
                    // message expected.
                    f.Exibir("2", "Termo", "contratos/contrato2.pdf", false);
                    fonte = f.webView.Source.LocalPath;
                }
                using (frmVisualizar f = new frmVisualizar())
                    f.Exibir("9", "Outro", "contratos/inexistente.pdf", false);
            });
            Assert.Equal("contrato2.pdf", System.IO.Path.GetFileName(fonte));
            Assert.True(System.IO.File.Exists(fonte));
            Assert.Equal(new[] { "Arquivo não localizado!" }, tela.Mensagens);
        }

        // Document 2 as the internal user: one responsible person, preselected; the signers
        // listed; signing without a responsible person or without a certificate warns.
        [Fact]
        public void Assinar_ListaResponsaveisESituacaoEConfereOsPassos()
        {
            // Acts as the internal user: a user id with no person id. These statics are the same
            // ones a login writes.
            UserInformations.SEG_Usuario_ID = "10";
            UserInformations.CORP_Pessoa_ID = "";
            string responsavel = null;
            int situacoes = 0;
            Tela tela = NaTela(() =>
            {
                using (frmAssinar f = new frmAssinar())
                {
                    f.GED_AssinaturaDigital_ID = "2";
                    // PesquisarSituacao lists the signers, two here. PesquisarResponsavel fills
                    // the combo and preselects the single responsible person.
                    f.PesquisarSituacao();
                    f.PesquisarResponsavel();
                    ComboBox cmb = Achar<ComboBox>(f, "cmbResponsavel");
                    responsavel = cmb.SelectedItem.ToString();
                    situacoes = Achar<ListView>(f, "lstSituacao").Items.Count;
                    // Index 0 is not accepted as a responsible person, giving the first warning.
                    // Index 1 is accepted, but with no certificate selected the second call warns
                    // about the certificate.
                    cmb.SelectedIndex = 0;
                    Clicar(f, "cmdAssinar_Click");
                    cmb.SelectedIndex = 1;
                    Achar<ListView>(f, "lstCertificados").SelectedItems.Clear();
                    Clicar(f, "cmdAssinar_Click");
                }
            });
            Assert.Equal("MARIA DA SILVA - CPF: 12345678901", responsavel);
            Assert.Equal(2, situacoes);
            Assert.Equal(new[] { "Você precisa selecionar o responsável pela assinatura no PASSO 1!",
                "Você precisa selecionar um certificado para assinar o documento!" }, tela.Mensagens);
        }

        // The e-Gov path: the chosen file is uploaded for document 2 as the internal user, and
        // the signing screen then shows that signer as signed (image 1).
        [Fact]
        public void GovBr_EnviaOArquivoEscolhidoEMarcaAssinado()
        {
            UserInformations.SEG_Usuario_ID = "10";
            UserInformations.CORP_Pessoa_ID = "";
            // The signed file is prepared by fetching document 2's PDF from the web service into
            // the temp folder, with both arguments passed through BindLink.
            var wsArquivo = new AssinaturaDigital_CyneLor.webServiceZenroTecContratos.WebServiceZenroTecContratosSoapClient();
            string arquivo = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "assinado-egov.pdf");
            System.IO.File.WriteAllBytes(arquivo, wsArquivo.GetDocument(ClGeral.BindLink("contratos/contrato2.pdf"), ClGeral.BindLink("quasara-zenrotec")));
            wsArquivo.Close();
            DialogResult resultado = DialogResult.None;
            string pathAssinado = null;
            int imagem = -1;
            Tela tela = NaTela(() =>
            {
                using (frmGovBr f = new frmGovBr())
                {
                    f.GED_AssinaturaDigital_ID = "2";
                    // Both the origin path and the text box are set, as a file choice in the form
                    // would set them.
                    f.m_PathOrigem = arquivo;
                    Achar<TextBox>(f, "txtArquivo").Text = arquivo;
                    Clicar(f, "cmdEnviar_Click");
                    resultado = f.DialogResult;
                    pathAssinado = f.m_PathAssinado;
                }
                // A new frmAssinar reads the signers again from the service, so it reflects the
                // upload just made.
                using (frmAssinar a = new frmAssinar())
                {
                    a.GED_AssinaturaDigital_ID = "2";
                    a.PesquisarSituacao();
                    imagem = Achar<ListView>(a, "lstSituacao").Items.Cast<ListViewItem>().First(i => i.Text == "MARIA DA SILVA").ImageIndex;
                }
            });
            Assert.Equal(new[] { "Documento assinado enviado com sucesso!" }, tela.Mensagens);
            Assert.Equal(DialogResult.OK, resultado);
            Assert.Equal(arquivo, pathAssinado);
            Assert.Equal(1, imagem);
        }
    }
}
