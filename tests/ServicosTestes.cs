using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Text;
using AssinaturaDigital_CyneLor;
using AssinaturaDigital_CyneLor.webServiceI2GovContratos;
using AssinaturaDigital_CyneLor.webServiceZenroTecContratos;
using Xunit;

namespace Testes
{
    // The program's clients of the two contracts web services, against the stand-in that .ci/run
    // starts (stubs/Servidor, sample data of dados/amostra.sql). Only the upload changes data, and
    // only document 1's supplier row, so the tests do not depend on their order.
    public class ServicosTestes
    {
        const string I2Gov = "quasara-i2gov";
        const string ZenroTec = "quasara-zenrotec";

        static string L(string valor)
        {
            return ClGeral.BindLink(valor);
        }

        static byte[] Baixar(string caminho, out int tamanho)
        {
            var ws = new WebServiceZenroTecContratosSoapClient();
            tamanho = ws.GetDocumentLen(L(caminho), L(ZenroTec));
            byte[] arquivo = tamanho > 0 ? ws.GetDocument(L(caminho), L(ZenroTec)) : null;
            ws.Close();
            return arquivo;
        }

        [Fact]
        public void BaixaDocumentoDeAmostra()
        {
            int tamanho;
            byte[] pdf = Baixar("contratos/contrato2.pdf", out tamanho);
            Assert.Equal(tamanho, pdf.Length);
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));

            Assert.Null(Baixar("contratos/inexistente.pdf", out tamanho));
            Assert.Equal(0, tamanho);
        }

        [Fact]
        public void ConsultarRespDaOsResponsaveisDoChamador()
        {
            var ws = new WebServiceI2GovContratosSoapClient();
            DataTable interno = ws.ConsultarResp(L("2"), L(""), L("10"), L(I2Gov));
            DataTable fornecedor = ws.ConsultarResp(L("2"), L("77"), L("20"), L(I2Gov));
            ws.Close();

            Assert.Equal(1, interno.Rows.Count);
            Assert.Equal("MARIA DA SILVA", interno.Rows[0]["responsavel_nome"]);
            Assert.Equal("12345678901", interno.Rows[0]["responsavel_cpf"]);
            Assert.Equal("#assinatura_responsavel#", interno.Rows[0]["tag"]);
            Assert.Equal(1, fornecedor.Rows.Count);
            Assert.Equal("#assinatura_fornecedor#", fornecedor.Rows[0]["tag"]);
        }

        [Fact]
        public void EnvioDoAssinadoMudaSituacaoEDocumento()
        {
            byte[] assinado = Encoding.ASCII.GetBytes("%PDF-1.7 assinado " + Guid.NewGuid());
            var ws = new WebServiceI2GovContratosSoapClient();
            bool ok = ws.SaveDocumentV2(L("1"), L("20"), L("77"), L("temp\\contrato1.pdf"), L("temp\\contrato1 01012025 120000.pdf"),
                L("#assinatura_fornecedor#"), assinado, L(I2Gov));
            DataTable situacao = ws.ConsultarSituacao(L("1"), L(I2Gov));
            ws.Close();

            Assert.True(ok);
            var linhas = situacao.Rows.Cast<DataRow>();
            Assert.True(ClGeral.GridChecked(linhas.Single(r => r["Nome"].Equals("JOÃO PEREIRA"))["Assinado"]));
            Assert.Equal(2, situacao.Rows.Count);
            int tamanho;
            Assert.Equal(assinado, Baixar("contratos/contrato1.pdf", out tamanho));
        }

        [Fact]
        public void LoginConfereSenha()
        {
            var ws = new WebServiceI2GovContratosSoapClient();
            DataTable recusado = ws.Login(L("maria"), L("errada"), L(I2Gov));
            DataTable aceito = ws.Login(L("maria"), L("1234"), L(I2Gov));
            ws.Close();

            Assert.Equal(0, recusado.Rows.Count);
            Assert.Equal("10", aceito.Rows[0]["SEG_Usuario_ID"]);
            Assert.Equal("", aceito.Rows[0]["CORP_Pessoa_ID"]);
        }

        [Fact]
        public void ChaveErradaDaFalha()
        {
            var i2gov = new WebServiceI2GovContratosSoapClient();
            var zenrotec = new WebServiceZenroTecContratosSoapClient();
            Assert.Throws<FaultException>(() => i2gov.ConsultarSituacao(L("1"), L("quasara-errada")));
            Assert.Throws<FaultException>(() => zenrotec.GetDocumentLen(L("contratos/contrato1.pdf"), L(I2Gov)));
            i2gov.Abort();
            zenrotec.Abort();
        }
    }
}
