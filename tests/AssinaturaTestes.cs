/*
 * Checks where and how the program stamps and signs a PDF. Each test builds a fresh PDF in the
 * temp folder and signs it. It then checks the widget's page, rectangle and appearance text, and
 * that every embedded CMS verifies over its byte range. Pdf writes the input. Assinar prepares the
 * program's folders and a frmAssinar with a chosen responsible and input path, invokes the signing
 * method and returns the signed file's path. Carimbos and Assinaturas read that file back, while
 * TopoDaChave measures the key on the unsigned input so the expected rectangle can be derived. One
 * lazily made key pair and certificate serve every test, both to sign and to verify.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using AssinaturaDigital_CyneLor;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Annotations;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Tokens;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace Testes
{
    // Signing through frmAssinar.SignWithThisCert (private, called by reflection) with a
    // self-signed certificate made here; the PDFs are made at run time with PdfPig and the
    // result is read back with PdfPig (stamp) and BouncyCastle (CMS over /ByteRange).
    public class AssinaturaTestes
    {
        /// <summary>
        /// Built once and shared by all tests, so the 2048-bit key is generated only once. Item1
        /// signs, and Item2 is the same certificate in BouncyCastle form, used for verification.
        /// </summary>
        static readonly Lazy<Tuple<X509Certificate2, X509Certificate>> Certificado = new Lazy<Tuple<X509Certificate2, X509Certificate>>(() =>
        {
            var g = new RsaKeyPairGenerator();
            g.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            var par = g.GenerateKeyPair();
            // The digits after the colon are what the stamp masks. With the default CPF,
            // 12345678901 appears as 123***789**, while for another CPF the tests expect the
            // digits in full.
            var dn = new X509Name("CN=FULANO DE TAL:12345678901");
            var cg = new X509V3CertificateGenerator();
            cg.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            cg.SetIssuerDN(dn);
            cg.SetSubjectDN(dn);
            cg.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            cg.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cg.SetPublicKey(par.Public);
            var bc = cg.Generate(new Asn1SignatureFactory("SHA256WITHRSA", par.Private));
            // Round-tripping through a password-protected PKCS#12 gives an X509Certificate2 that
            // carries the private key, which the signing path needs.
            var p12 = new Pkcs12StoreBuilder().Build();
            p12.SetKeyEntry("chave", new AsymmetricKeyEntry(par.Private), new[] { new X509CertificateEntry(bc) });
            var ms = new MemoryStream();
            p12.Save(ms, "senha".ToCharArray(), new SecureRandom());
            return Tuple.Create(new X509Certificate2(ms.ToArray(), "senha", X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet), bc);
        });

        // Each page: (text, y) pieces written at x 50, one after another on the same line.
        static string Pdf(params (string texto, double y)[][] paginas)
        {
            var b = new PdfDocumentBuilder();
            var fonte = b.AddStandard14Font(Standard14Font.Helvetica);
            foreach (var pagina in paginas)
            {
                var p = b.AddPage(595, 842);
                double x = 50;
                foreach (var (texto, y) in pagina)
                    x = p.AddText(texto, 12, new PdfPoint(x, y), fonte).Last().EndBaseLine.X;
            }
            var caminho = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            File.WriteAllBytes(caminho, b.Build());
            return caminho;
        }

        static string Assinar(string pdf, string cpf = "123.456.789-01", DataTable resp = null, frmAssinar f = null)
        {
            // The program writes to BaseDirectory + "temp\" and reads BaseDirectory + "Resources\...".
            string dir = AppDomain.CurrentDomain.BaseDirectory, png = dir + "Resources/certificate-128px.png";
            Directory.CreateDirectory(dir + "temp");
            // The PNG is copied from beside the program's assembly only when the test output
            // folder lacks it.
            if (!File.Exists(png))
            {
                Directory.CreateDirectory(dir + "Resources");
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(frmAssinar).Assembly.Location), "Resources", "certificate-128px.png"), png);
            }
            f = f ?? new frmAssinar();
            // The combo is private. Index 0 is the placeholder, and index 1 is the responsible,
            // whose CPF the tests vary to get a masked or an unmasked name.
            var cmb = (ComboBox)typeof(frmAssinar).GetField("cmbResponsavel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
            cmb.Items.Add("-- SELECIONE --");
            cmb.Items.Add("FULANO DE TAL - CPF: " + cpf);
            cmb.SelectedIndex = 1;
            f.m_dtResp = resp;
            f.m_Path = pdf;
            // SignWithThisCert returns the signed file's path. Any exception inside it reaches the
            // test wrapped in a TargetInvocationException.
            return (string)typeof(frmAssinar).GetMethod("SignWithThisCert", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { Certificado.Value.Item1 });
        }

        // The signature widgets of the signed file: page, /Rect and the text of the appearance.
        static List<(int pagina, PdfRectangle rect, string texto)> Carimbos(string pdf)
        {
            var lista = new List<(int, PdfRectangle, string)>();
            using (var doc = PdfDocument.Open(pdf))
                foreach (var p in doc.GetPages())
                    foreach (var a in p.GetAnnotations().Where(a => a.Type == AnnotationType.Widget))
                    {
                        // Assumes /AP is a direct dictionary whose /N is an indirect reference, as
                        // the signing code writes it. Otherwise ap or n is left null and the next
                        // call throws.
                        a.AnnotationDictionary.TryGet(NameToken.Create("AP"), out DictionaryToken ap);
                        ap.TryGet(NameToken.Create("N"), out IndirectReferenceToken n);
                        var fluxo = (StreamToken)doc.Structure.GetObject(n.Data).Data;
                        // The appearance stream is written without a filter, so its raw bytes are
                        // the content operators. Latin-1 maps each byte to one character.
                        lista.Add((p.Number, a.Rectangle, Encoding.GetEncoding(28591).GetString(fluxo.Data.ToArray())));
                    }
            return lista;
        }

        // Verifies every CMS in the file over its /ByteRange; returns the ranges.
        static List<long[]> Assinaturas(string pdf)
        {
            var bytes = File.ReadAllBytes(pdf);
            var s = Encoding.GetEncoding(28591).GetString(bytes);
            var lista = new List<long[]>();
            // Each match is one signature dictionary. 12 is the length of "/ByteRange [", so the
            // numbers start right after the bracket.
            for (int i = s.IndexOf("/ByteRange ["); i >= 0; i = s.IndexOf("/ByteRange [", i + 1))
            {
                // r holds 0, the start of /Contents, the end of /Contents and the length of the
                // rest. For example, [0 1000 17386 500] covers bytes 0 to 999 and 17386 to 17885.
                var r = s.Substring(i + 12, s.IndexOf(']', i) - i - 12).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToArray();
                var dados = bytes.Take((int)r[1]).Concat(bytes.Skip((int)r[2]).Take((int)r[3])).ToArray();
                // The hex string lies between the < at r[1] and the > at r[2] - 1, which is why
                // the offsets are +1 and -2.
                var cms = new CmsSignedData(new CmsProcessableByteArray(dados), Hex.Decode(s.Substring((int)r[1] + 1, (int)(r[2] - r[1] - 2))));
                // Each CMS must have exactly one signer, checked against the test certificate, so
                // a file signed with any other key fails here.
                var signer = cms.GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();
                Assert.True(signer.Verify(Certificado.Value.Item2));
                Assert.NotNull(signer.SignedAttributes[PkcsObjectIdentifiers.IdAASigningCertificateV2]);
                lista.Add(r);
            }
            return lista;
        }

        static double TopoDaChave(string pdf, int pagina, string chave)
        {
            using (var doc = PdfDocument.Open(pdf))
            {
                var letras = doc.GetPage(pagina).Letters;
                // Letters are joined so that a key split over several text pieces is still found.
                // Using the string index as a letter index relies on each letter holding one
                // character.
                int i = string.Concat(letras.Select(l => l.Value)).IndexOf(chave);
                return letras.Skip(i).Take(chave.Length).Max(l => l.GlyphRectangle.Top);
            }
        }

        [Fact]
        public void AssinaNaChaveDaPagina2ComCpfMascarado()
        {
            // The key is written in two pieces, as editors often split it.
            var pdf = Pdf(new[] { ("Contrato", 780.0) }, new[] { ("Pelo contratante: ", 400.0), ("#assinatura_", 400.0), ("responsavel#", 400.0) });
            var assinado = Assinar(pdf);

            var c = Carimbos(assinado).Single();
            double topo = TopoDaChave(pdf, 2, "#assinatura_responsavel#");
            Assert.Equal(2, c.pagina);
            // With the key's top at t, the expected box runs from t - 14 to t + 16 (30 high) and
            // from 40 to 495 across. For example, t = 409 gives 395 to 425.
            Assert.Equal(topo - 14, c.rect.Bottom, 2);
            Assert.Equal(topo + 16, c.rect.Top, 2);
            Assert.Equal(40, c.rect.Left, 2);
            Assert.Equal(495, c.rect.Right, 2);
            Assert.Contains("(Assinado digitalmente por FULANO DE TAL:123***789** em ", c.texto);
            // /Im1 Do shows the graphic was painted in the appearance.
            Assert.Contains("/Im1 Do", c.texto);

            var r = Assinaturas(assinado).Single();
            // The signed range reaches the end of the file, so nothing was written after the
            // signature.
            Assert.Equal(new FileInfo(assinado).Length, r[2] + r[3]);
        }

        [Fact]
        public void ReassinarMantemAsDuasAssinaturasValidas()
        {
            var pdf = Pdf(new[] { ("#assinatura_responsavel#", 500.0) });
            var primeiro = Assinar(pdf);
            var segundo = Assinar(primeiro);

            // The update keeps the first file byte for byte in front.
            var a = File.ReadAllBytes(primeiro);
            Assert.Equal(a, File.ReadAllBytes(segundo).Take(a.Length));
            var r = Assinaturas(segundo);
            Assert.Equal(2, r.Count);
            // The first signature still covers exactly the first file. So the second update lies
            // outside its range, and both signatures verify in Assinaturas.
            Assert.Equal(a.Length, r[0][2] + r[0][3]);
            Assert.Equal(new FileInfo(segundo).Length, r[1][2] + r[1][3]);
            Assert.Equal(2, Carimbos(segundo).Count);
        }

        [Fact]
        public void SemChaveCarimboNoPeDaUltimaPaginaSemMascaraParaOutroCpf()
        {
            var pdf = Pdf(new[] { ("Pagina 1", 700.0) }, new[] { ("Pagina 2 sem chave", 700.0) });
            var assinado = Assinar(pdf, "999.888.777-66");

            var c = Carimbos(assinado).Single();
            Assert.Equal(2, c.pagina);
            // Without the key, the stamp gets a fixed box of 455 by 30 points on the last page.
            Assert.Equal(new[] { 40.0, 120, 495, 150 }, new[] { c.rect.Left, c.rect.Bottom, c.rect.Right, c.rect.Top });
            Assert.Contains("FULANO DE TAL:12345678901 em ", c.texto);
            Assert.Single(Assinaturas(assinado));
        }

        [Fact]
        public void TagDoResponsavelTrocaAChave()
        {
            var pdf = Pdf(new[] { ("#assinatura_fornecedor#", 300.0) }, new[] { ("#assinatura_responsavel#", 300.0) });
            var resp = new DataTable();
            resp.Columns.Add("responsavel_nome");
            resp.Columns.Add("responsavel_cpf");
            resp.Columns.Add("tag");
            // The row's tag takes the place of the default key. So the stamp goes to page 1, even
            // though page 2 carries #assinatura_responsavel#.
            resp.Rows.Add("FULANO DE TAL", "123.456.789-01", "#assinatura_fornecedor#");
            // The form is made here so the key it chose can be read after signing.
            var f = new frmAssinar();

            var c = Carimbos(Assinar(pdf, resp: resp, f: f)).Single();
            Assert.Equal(1, c.pagina);
            Assert.Equal("#assinatura_fornecedor#", f.m_ChaveLocalizacao);
        }
    }
}
