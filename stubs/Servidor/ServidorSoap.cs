// Stand-in for the two contracts SOAP web services, WebServiceI2GovContratos.asmx (login, documents
// waiting for signature, signers, upload of the signed file) and WebServiceZenroTecContratos.asmx
// (download of a document): SOAP 1.1 over HTTP on 127.0.0.1, arguments decrypted as the real
// services do, every answer computed from the SQLite tables made by Amostra.cs and from the
// documents folder. A DataTable goes back as its schema and diffgram, as ASMX writes it.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using ACCESSDB_NET_CS;
using Microsoft.Data.Sqlite;

namespace Servidor
{
    /// <summary>
    /// Serves SOAP 1.1 requests on a loopback HttpListener: a background thread accepts each
    /// request and hands it to the thread pool, and Atender takes the first child of the Body as
    /// the operation name, HTML-decodes and decrypts the arguments it reads through Abrir (the
    /// uploaded file is read as plain base64), checks the access key, and lets Executar answer from
    /// the SQLite file or the documents folder. A DataTable result is written as its schema plus a
    /// diffgram, bytes as base64, and anything else as a plain value; an exception while parsing or
    /// executing becomes a soap:Fault with status 500. Every query opens its own connection, so the
    /// only shared state is the two static paths, which Iniciar sets before it starts listening.
    /// </summary>
    public static class ServidorSoap
    {
        const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        const string Ns = "http://tempuri.org/";
        // The signer rows of the caller: the supplier's when CORP_Pessoa_ID is given, else the
        // internal user's.
        const string DoChamador = "(CASE WHEN $corp = '' THEN SEG_Usuario_ID = $seg ELSE CORP_Pessoa_ID = $corp END)";

        static string banco;
        static string documentos;

        public static void Iniciar(int porta, string arquivoBanco, string pastaDocumentos)
        {
            banco = arquivoBanco;
            documentos = pastaDocumentos;
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            http.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var ctx = http.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Atender(ctx));
                }
            }) { IsBackground = true }.Start();
        }

        static void Atender(HttpListenerContext ctx)
        {
            string operacao = "";
            object resultado;
            try
            {
                var corpo = XDocument.Load(ctx.Request.InputStream).Root.Element(XName.Get("Body", Soap)).Elements().First();
                operacao = corpo.Name.LocalName;
                Func<string, string> arg = nome => Abrir((string)corpo.Element(corpo.Name.Namespace + nome) ?? "");
                string esperada = operacao.StartsWith("GetDocument") ? "quasara-zenrotec" : "quasara-i2gov";
                if (arg("chave") != esperada) throw new Exception("Chave de acesso inválida.");
                resultado = Executar(operacao, arg, corpo);
            }
            catch (Exception ex)
            {
                Responder(ctx, 500, w =>
                {
                    w.WriteStartElement("soap", "Fault", Soap);
                    w.WriteElementString("faultcode", "soap:Server");
                    w.WriteElementString("faultstring", ex.Message);
                    w.WriteEndElement();
                });
                return;
            }
            Responder(ctx, 200, w =>
            {
                w.WriteStartElement(operacao + "Response", Ns);
                w.WriteStartElement(operacao + "Result", Ns);
                if (resultado is DataTable dt)
                {
                    dt.WriteXmlSchema(w);
                    dt.WriteXml(w, XmlWriteMode.DiffGram);
                }
                else if (resultado is byte[] bytes)
                    w.WriteBase64(bytes, 0, bytes.Length);
                else
                    w.WriteValue(resultado);
                w.WriteEndElement();
                w.WriteEndElement();
            });
        }

        static object Executar(string operacao, Func<string, string> arg, XElement corpo)
        {
            switch (operacao)
            {
                case "Login":
                    return Tabela("SELECT SEG_Usuario_ID, CORP_Pessoa_ID, nome AS Nome FROM ws_usuario WHERE login = $u AND senha = $s",
                        "$u", arg("usuario"), "$s", arg("senha"));
                case "ConsultarDocumentos":
                    return Tabela("SELECT d.id AS GED_AssinaturaDigital_ID, d.nome AS Nome, d.caminho AS Path, MAX(s.validador) AS Validador " +
                        "FROM ws_documento d JOIN ws_signatario s ON s.documento_id = d.id WHERE s.assinado = 0 AND " + DoChamador +
                        " GROUP BY d.id ORDER BY d.id", "$seg", arg("SEG_Usuario_ID"), "$corp", arg("CORP_Pessoa_ID"));
                case "ConsultarResp":
                    return Tabela("SELECT nome AS responsavel_nome, cpf AS responsavel_cpf, tag FROM ws_signatario WHERE documento_id = $id AND " + DoChamador,
                        "$id", arg("GED_AssinaturaDigital_ID"), "$seg", arg("SEG_Usuario_ID"), "$corp", arg("CORP_Pessoa_ID"));
                case "ConsultarSituacao":
                    return Tabela("SELECT nome AS Nome, assinado AS Assinado FROM ws_signatario WHERE documento_id = $id ORDER BY rowid",
                        "$id", arg("GED_AssinaturaDigital_ID"));
                case "SaveDocumentV2":
                    return Salvar(arg("GED_AssinaturaDigital_ID"), arg("SEG_Usuario_ID"), arg("CORP_Pessoa_ID"), arg("nomeArquivo"),
                        arg("chaveLocalizacao"), Convert.FromBase64String((string)corpo.Element(corpo.Name.Namespace + "arquivo") ?? ""));
                case "GetDocumentLen":
                    string arquivo = ArquivoAtual(arg("path"));
                    return arquivo != null && File.Exists(arquivo) ? (int)new FileInfo(arquivo).Length : 0;
                case "GetDocument":
                    arquivo = ArquivoAtual(arg("path"));
                    if (arquivo == null || !File.Exists(arquivo)) throw new Exception("Arquivo não localizado!");
                    return File.ReadAllBytes(arquivo);
            }
            throw new Exception("Operação desconhecida: " + operacao);
        }

        // The uploaded file becomes the document's current file, and the signer row with the sent
        // tag (else the caller's row) is marked signed.
        static bool Salvar(string id, string seg, string corp, string nomeArquivo, string tag, byte[] conteudo)
        {
            string nome = id + "_" + nomeArquivo.Substring(nomeArquivo.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            if (ExecutarSql("UPDATE ws_documento SET arquivo = $a WHERE id = $id", "$a", nome, "$id", id) == 0)
                throw new Exception("Documento não localizado: " + id);
            File.WriteAllBytes(Path.Combine(documentos, nome), conteudo);
            if (ExecutarSql("UPDATE ws_signatario SET assinado = 1 WHERE documento_id = $id AND tag = $tag", "$id", id, "$tag", tag) == 0)
                ExecutarSql("UPDATE ws_signatario SET assinado = 1 WHERE documento_id = $id AND " + DoChamador, "$id", id, "$seg", seg, "$corp", corp);
            return true;
        }

        static string ArquivoAtual(string caminho)
        {
            var dt = Tabela("SELECT arquivo FROM ws_documento WHERE caminho = $c", "$c", caminho);
            return dt.Rows.Count == 0 ? null : Path.Combine(documentos, (string)dt.Rows[0][0]);
        }

        static string Abrir(string valor)
        {
            return Criptografia.Descriptografar(WebUtility.HtmlDecode(valor), "LINK_KEY_PLACEHOLDER");
        }

        static SqliteCommand Comando(SqliteConnection con, string sql, object[] parametros)
        {
            var cmd = con.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < parametros.Length; i += 2)
                cmd.Parameters.AddWithValue((string)parametros[i], parametros[i + 1]);
            return cmd;
        }

        static DataTable Tabela(string sql, params object[] parametros)
        {
            using (var con = new SqliteConnection("Data Source=" + banco))
            {
                con.Open();
                var dt = new DataTable("Tabela");
                using (var r = Comando(con, sql, parametros).ExecuteReader())
                    dt.Load(r);
                return dt;
            }
        }

        static int ExecutarSql(string sql, params object[] parametros)
        {
            using (var con = new SqliteConnection("Data Source=" + banco))
            {
                con.Open();
                return Comando(con, sql, parametros).ExecuteNonQuery();
            }
        }

        static void Responder(HttpListenerContext ctx, int status, Action<XmlWriter> escreverCorpo)
        {
            var ms = new MemoryStream();
            using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartElement("soap", "Envelope", Soap);
                w.WriteStartElement("soap", "Body", Soap);
                escreverCorpo(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = ms.Length;
            ctx.Response.OutputStream.Write(ms.GetBuffer(), 0, (int)ms.Length);
            ctx.Response.Close();
        }
    }
}
