// Stand-in for Microsoft SQL Server: a TDS 7.4 listener on the loopback that runs each SQL batch on
// SQLite (Microsoft.Data.Sqlite, one file for every catalog) and answers with its result sets, row
// counts and errors. PRELOGIN without encryption, LOGIN7 with any user, SQL batches and the RPC
// sp_executesql (NVARCHAR values bound as SQLite parameters). EXEC/EXECUTE <procedure> <arguments>
// runs the body kept in the sample table sys_procedimento, the arguments given by position.
// DB_NAME() gives the catalog named in the login.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace Servidor
{
    public static class ServidorTds
    {
        const int TamanhoPacote = 4096;
        const string NomeServidor = "ServidorTds";
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, flags 0xD0, sort id 52
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public static void Iniciar(int porta, string arquivoBanco)
        {
            var ouvinte = new TcpListener(IPAddress.Loopback, porta);
            ouvinte.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var cliente = ouvinte.AcceptTcpClient();
                    new Thread(() => Atender(cliente, arquivoBanco)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        static void Atender(TcpClient cliente, string arquivoBanco)
        {
            string catalogo = "master";
            try
            {
                using (cliente)
                using (var rede = cliente.GetStream())
                {
                    while (true)
                    {
                        byte[] corpo = LerMensagem(rede, out int tipo);
                        if (corpo == null) return;
                        var saida = new MemoryStream();
                        var w = new BinaryWriter(saida);
                        switch (tipo)
                        {
                            case 0x12: PreLogin(w); break;
                            case 0x10: catalogo = Login(w, corpo); break;
                            case 0x01: Lote(w, corpo, arquivoBanco, catalogo); break;
                            case 0x06: Done(w, 0x20, 0, 0); break;
                            case 0x03: Rpc(w, corpo, arquivoBanco, catalogo); break;
                            default: Erro(w, "Pedido TDS não suportado: " + tipo); break;
                        }
                        Enviar(rede, saida.ToArray());
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
        }

        // Junta os pacotes de uma mensagem até o bit EOM (status 0x01).
        static byte[] LerMensagem(Stream s, out int tipo)
        {
            var corpo = new MemoryStream();
            var cab = new byte[8];
            tipo = 0;
            while (true)
            {
                if (!LerTudo(s, cab)) return null;
                tipo = cab[0];
                var dados = new byte[((cab[2] << 8) | cab[3]) - 8];
                if (!LerTudo(s, dados)) return null;
                corpo.Write(dados, 0, dados.Length);
                if ((cab[1] & 1) != 0) return corpo.ToArray();
            }
        }

        static bool LerTudo(Stream s, byte[] b)
        {
            for (int i = 0, r; i < b.Length; i += r)
                if ((r = s.Read(b, i, b.Length - i)) <= 0) return false;
            return true;
        }

        static void Enviar(Stream s, byte[] dados)
        {
            int pos = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(TamanhoPacote - 8, dados.Length - pos);
                var p = new byte[n + 8];
                p[0] = 4;
                p[1] = (byte)(pos + n >= dados.Length ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8);
                p[3] = (byte)(n + 8);
                p[6] = id++;
                Array.Copy(dados, pos, p, 8, n);
                s.Write(p, 0, p.Length);
                pos += n;
            } while (pos < dados.Length);
        }

        static void PreLogin(BinaryWriter w)
        {
            // VERSION, ENCRYPTION (2 = ENCRYPT_NOT_SUP), INSTOPT, MARS
            byte[] opcoes = { 0, 1, 2, 4 };
            // The ENCRYPTION answer is always 2, so a client that demands encryption gives up
            // here, whereas SQL Server encrypts at least the login exchange.
            byte[][] valores = { new byte[] { 16, 0, 0x0F, 0xA0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            int pos = opcoes.Length * 5 + 1;
            for (int i = 0; i < opcoes.Length; i++)
            {
                w.Write(opcoes[i]);
                w.Write(new byte[] { (byte)(pos >> 8), (byte)pos, 0, (byte)valores[i].Length });
                pos += valores[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (var v in valores) w.Write(v);
        }

        /// <summary>
        /// Any user name and password are accepted and only the database name is read from LOGIN7,
        /// unlike SQL Server, which checks the login and refuses the connection when it is wrong.
        /// </summary>
        static string Login(BinaryWriter w, byte[] corpo)
        {
            // ibDatabase/cchDatabase ficam nos bytes 68 e 70 do LOGIN7.
            string catalogo = Encoding.Unicode.GetString(corpo, BitConverter.ToUInt16(corpo, 68), 2 * BitConverter.ToUInt16(corpo, 70));
            if (catalogo == "") catalogo = "master";
            EnvChange(w, 1, catalogo, "master");
            Token(w, 0xE3, t => { t.Write((byte)7); t.Write((byte)5); t.Write(Collation); t.Write((byte)0); });
            Token(w, 0xAD, t =>
            {
                t.Write((byte)1);
                t.Write(new byte[] { 0x74, 0, 0, 4 });
                BVarChar(t, NomeServidor);
                t.Write(new byte[] { 16, 0, 0x0F, 0xA0 });
            });
            // The packet size is always 4096, whatever the client asked for in LOGIN7; SQL Server
            // uses the size the client requests, within its limits, and reports that one.
            EnvChange(w, 4, TamanhoPacote.ToString(), TamanhoPacote.ToString());
            Done(w, 0, 0, 0);
            return catalogo;
        }

        static void Lote(BinaryWriter w, byte[] corpo, string arquivoBanco, string catalogo)
        {
            int cabecalhos = BitConverter.ToInt32(corpo, 0);
            string sql = Encoding.Unicode.GetString(corpo, cabecalhos, corpo.Length - cabecalhos);
            Executar(w, sql, new Dictionary<string, object>(), arquivoBanco, catalogo, false);
        }

        // RPC sp_executesql (pelo id 10 ou pelo nome): o comando, as declarações e os valores.
        static void Rpc(BinaryWriter w, byte[] corpo, string arquivoBanco, string catalogo)
        {
            var r = new BinaryReader(new MemoryStream(corpo));
            r.BaseStream.Position = r.ReadInt32();
            int tamanho = r.ReadUInt16();
            string procedimento = tamanho == 0xFFFF ? "id " + r.ReadUInt16() : Encoding.Unicode.GetString(r.ReadBytes(2 * tamanho));
            r.ReadUInt16();
            // Only sp_executesql is run by RPC here, and any other procedure name gives an error;
            // SQL Server would execute any stored procedure called this way.
            if (procedimento != "id 10" && !procedimento.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                Erro(w, "RPC não suportado: " + procedimento);
                return;
            }
            string sql = null;
            var valores = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; r.BaseStream.Position < r.BaseStream.Length; i++)
            {
                string nome = Encoding.Unicode.GetString(r.ReadBytes(2 * r.ReadByte()));
                r.ReadByte();
                byte tipo = r.ReadByte();
                // Only NVARCHAR (0xE7) parameters are read, so an int, datetime or binary
                // parameter fails in this stub, where SQL Server accepts any declared type.
                if (tipo != 0xE7)
                {
                    Erro(w, "Tipo de parâmetro não suportado: 0x" + tipo.ToString("X2"));
                    return;
                }
                object valor = NVarChar(r);
                if (i == 0) sql = (string)valor;
                else if (i > 1) valores[nome] = valor;
            }
            Executar(w, sql, valores, arquivoBanco, catalogo, true);
        }

        // Valor NVARCHAR de um parâmetro: tamanho máximo, collation e o valor (em PLP quando (max)).
        static object NVarChar(BinaryReader r)
        {
            int maximo = r.ReadUInt16();
            r.ReadBytes(5);
            if (maximo != 0xFFFF)
            {
                int n = r.ReadUInt16();
                return n == 0xFFFF ? DBNull.Value : (object)Encoding.Unicode.GetString(r.ReadBytes(n));
            }
            if (r.ReadUInt64() == ulong.MaxValue) return DBNull.Value;
            var valor = new MemoryStream();
            for (int n; (n = r.ReadInt32()) > 0; ) valor.Write(r.ReadBytes(n), 0, n);
            return Encoding.Unicode.GetString(valor.ToArray());
        }

        /// <summary>
        /// A batch counts as a procedure call only when the whole batch is a single EXEC statement,
        /// and its arguments are taken by position only. SQL Server also runs EXEC inside longer
        /// batches and accepts named arguments, which this stub does not.
        /// </summary>
        static readonly Regex Exec = new Regex(@"^\s*EXEC(UTE)?\s+(\w+)\s*(.*?)[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        // Um procedimento da amostra: o corpo de sys_procedimento, com cada argumento (um parâmetro
        // @nome ou um valor literal) no parâmetro do procedimento da mesma posição.
        static void Procedimento(SqliteCommand cmd, Match exec, Dictionary<string, object> valores)
        {
            cmd.CommandText = "SELECT parametros, corpo FROM sys_procedimento WHERE nome = $nome";
            cmd.Parameters.AddWithValue("$nome", exec.Groups[2].Value);
            string[] nomes;
            string corpo;
            using (var r = cmd.ExecuteReader())
            {
                if (!r.Read()) throw new SqliteException("Procedimento não encontrado: " + exec.Groups[2].Value, 1);
                nomes = r.GetString(0).Split(',');
                corpo = r.GetString(1);
            }
            cmd.CommandText = corpo;
            cmd.Parameters.Clear();
            string[] argumentos = exec.Groups[3].Value == "" ? new string[0] : exec.Groups[3].Value.Split(',');
            if (argumentos.Length != nomes.Length) throw new SqliteException("O procedimento " + exec.Groups[2].Value + " espera " + nomes.Length + " argumento(s)", 1);
            for (int i = 0; i < nomes.Length; i++)
            {
                string a = argumentos[i].Trim();
                if (a.StartsWith("N'", StringComparison.OrdinalIgnoreCase)) a = a.Substring(1);
                object v = a;
                if (a.StartsWith("@") && !valores.TryGetValue(a, out v)) throw new SqliteException("Parâmetro não declarado: " + a, 1);
                if (a.Length > 1 && a.StartsWith("'") && a.EndsWith("'")) v = a.Substring(1, a.Length - 2).Replace("''", "'");
                cmd.Parameters.AddWithValue(nomes[i].Trim(), v);
            }
        }

        // Roda o comando no SQLite; numa RPC as respostas vão como DONEINPROC, RETURNSTATUS e DONEPROC.
        static void Executar(BinaryWriter w, string sql, Dictionary<string, object> valores, string arquivoBanco, string catalogo, bool rpc)
        {
            try
            {
                using (var con = new SqliteConnection("Data Source=" + arquivoBanco))
                {
                    con.Open();
                    con.CreateFunction("DB_NAME", () => catalogo);
                    var cmd = con.CreateCommand();
                    Match exec = Exec.Match(sql);
                    if (exec.Success) Procedimento(cmd, exec, valores);
                    else
                    {
                        cmd.CommandText = sql;
                        foreach (var v in valores) cmd.Parameters.AddWithValue(v.Key, v.Value);
                    }
                    using (var r = cmd.ExecuteReader())
                    {
                        do
                        {
                            if (r.FieldCount == 0) continue;
                            var linhas = new List<object[]>();
                            while (r.Read())
                            {
                                var v = new object[r.FieldCount];
                                r.GetValues(v);
                                linhas.Add(v);
                            }
                            ResultSet(w, r, linhas);
                            Done(w, 0x11, 0xC1, linhas.Count, rpc ? (byte)0xFF : (byte)0xFD);
                        } while (r.NextResult());
                        if (!rpc) Done(w, r.RecordsAffected >= 0 ? 0x10 : 0, 0, Math.Max(r.RecordsAffected, 0));
                        else
                        {
                            if (r.RecordsAffected >= 0) Done(w, 0x11, 0, r.RecordsAffected, 0xFF);
                            w.Write((byte)0x79);
                            w.Write(0);
                            Done(w, 0, 0, 0, 0xFE);
                        }
                    }
                }
            }
            catch (SqliteException ex) { Erro(w, ex.Message); }
        }

        static void ResultSet(BinaryWriter w, SqliteDataReader r, List<object[]> linhas)
        {
            int n = r.FieldCount;
            var tipos = new byte[n];
            for (int c = 0; c < n; c++)
            {
                bool texto = false, blob = false, real = false, inteiro = false;
                foreach (var l in linhas)
                {
                    texto |= l[c] is string; blob |= l[c] is byte[]; real |= l[c] is double; inteiro |= l[c] is long;
                }
                // Column types come from the values actually returned rather than from a declared
                // type as in SQL Server. Text, or a column that holds only nulls or has no rows,
                // becomes NVARCHAR(max). Blobs become VARBINARY(max), doubles FLOAT and integers
                // BIGINT, and a mix of integers and doubles is sent as FLOAT.
                tipos[c] = texto ? (byte)0xE7 : blob ? (byte)0xA5 : real ? (byte)0x6D : inteiro ? (byte)0x26 : (byte)0xE7;
            }
            w.Write((byte)0x81);
            w.Write((ushort)n);
            for (int c = 0; c < n; c++)
            {
                w.Write(0u);
                w.Write((ushort)0x0009); // anulável, atualizável
                w.Write(tipos[c]);
                if (tipos[c] == 0x26 || tipos[c] == 0x6D) w.Write((byte)8);
                else w.Write((ushort)0xFFFF); // (max): valores em PLP
                if (tipos[c] == 0xE7) w.Write(Collation);
                string nome = r.GetName(c);
                BVarChar(w, nome.Length > 128 ? nome.Substring(0, 128) : nome);
            }
            foreach (var l in linhas)
            {
                w.Write((byte)0xD1);
                for (int c = 0; c < n; c++)
                {
                    object v = l[c];
                    if (tipos[c] == 0x26 || tipos[c] == 0x6D)
                    {
                        if (v is DBNull) { w.Write((byte)0); continue; }
                        w.Write((byte)8);
                        if (tipos[c] == 0x26) w.Write((long)v); else w.Write(Convert.ToDouble(v));
                        continue;
                    }
                    if (v is DBNull) { w.Write(ulong.MaxValue); continue; }
                    byte[] b = v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                    w.Write((ulong)b.Length);
                    if (b.Length > 0) { w.Write((uint)b.Length); w.Write(b); }
                    w.Write(0u);
                }
            }
        }

        static void Erro(BinaryWriter w, string mensagem)
        {
            Token(w, 0xAA, t =>
            {
                t.Write(50000);
                t.Write((byte)1);
                t.Write((byte)16);
                t.Write((ushort)mensagem.Length);
                t.Write(Encoding.Unicode.GetBytes(mensagem));
                BVarChar(t, NomeServidor);
                BVarChar(t, "");
                t.Write(1);
            });
            Done(w, 0x02, 0, 0);
        }

        static void Done(BinaryWriter w, int status, int comando, long linhas, byte token = 0xFD)
        {
            w.Write(token);
            w.Write((ushort)status);
            w.Write((ushort)comando);
            w.Write(linhas);
        }

        static void EnvChange(BinaryWriter w, byte tipo, string novo, string antigo)
        {
            Token(w, 0xE3, t => { t.Write(tipo); BVarChar(t, novo); BVarChar(t, antigo); });
        }

        static void Token(BinaryWriter w, byte tipo, Action<BinaryWriter> corpo)
        {
            var ms = new MemoryStream();
            corpo(new BinaryWriter(ms));
            w.Write(tipo);
            w.Write((ushort)ms.Length);
            w.Write(ms.ToArray());
        }

        static void BVarChar(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }
    }
}
