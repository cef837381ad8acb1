// Testes das bibliotecas de 002_Valnevex contra o stubs/Servidor já iniciado (tests/App.config).
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using ACCESSDB_NET_CS;
using TRATAERRO_NET_CS;
using Valnevex.Componentes;
using Xunit;

namespace Testes
{
    /// <summary>
    /// Each test gets a fresh instance from xUnit, so ret, linhas and ds start empty in every test.
    /// Tables are named per test and recreated with Criar, so no test depends on rows left by
    /// another.
    /// </summary>
    public class BibliotecaTestes
    {
        /// <summary>
        /// ret and linhas are passed by ref to almost every library call: ret receives the return
        /// value and linhas the affected or read row count, both as text. Each call overwrites
        /// them.
        /// </summary>
        string ret = "", linhas = "";
        DataSet ds = new DataSet();

        /// <summary>
        /// Runs a command as user "teste" and returns the affected-row count as text. A failing
        /// command throws out of ExecutarDB, which the error test relies on.
        /// </summary>
        string Executar(string sql)
        {
            new Acesso().ExecutarDB(sql, ref ret, ref linhas, "teste");
            return linhas;
        }

        /// <summary>
        /// Drops and recreates the table so each run starts from known rows. An empty valores skips
        /// the INSERT and leaves the table empty, as TESTE_BANCO and TESTE_VAZIA need.
        /// </summary>
        void Criar(string tabela, string colunas, string valores)
        {
            Executar("DROP TABLE IF EXISTS " + tabela);
            Executar("CREATE TABLE " + tabela + " (" + colunas + ")");
            if (valores != "") Executar("INSERT INTO " + tabela + " VALUES " + valores);
        }

        /// <summary>
        /// Returns column c of every row as strings, in row order. For example, IDs 1 and 2 give
        /// {"1", "2"}, and a DBNull cell gives the empty string.
        /// </summary>
        static string[] Coluna(DataTable t, int c) => t.Rows.Cast<DataRow>().Select(l => l[c].ToString()).ToArray();

        // O caminho que ClTrataErro monta (sob o xunit, BaseDirectory vem sem a barra final).
        static string Log() => File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "LogErro/LogErro.txt");

        /// <summary>
        /// Throwing and catching gives the exception a stack trace. The logged line then names this
        /// method, "Lancada", which the TrataErro tests look for in the log.
        /// </summary>
        static Exception Lancada(string mensagem)
        {
            try { throw new Exception(mensagem); } catch (Exception e) { return e; }
        }

        /// <summary>
        /// The same three rows are read through Acesso, DataCOM and ClConsultaV2. INTEGER comes
        /// back as long, REAL as double and NULL as DBNull.
        /// </summary>
        [Fact]
        public void Consultas_DevolvemDataTableEDataSet()
        {
            Criar("TESTE_CONSULTA", "ID INTEGER, NOME TEXT, VALOR REAL", "(1, 'Ana', 10.5), (2, 'Bruno', NULL), (3, 'Célia', 3)");
            const string sql = "SELECT ID, NOME, VALOR FROM TESTE_CONSULTA ORDER BY ID";

            DataTable t = new Acesso().Consulta(sql, 0, "teste");
            Assert.Equal(3, t.Rows.Count);
            Assert.Equal(new object[] { 1L, "Ana", 10.5 }, t.Rows[0].ItemArray);
            Assert.Equal(DBNull.Value, t.Rows[1]["VALOR"]);

            // ConsultaTableDB reports the number of rows read through linhas, "3" here, besides
            // returning the table.
            t = new DataCOM().ConsultaTableDB(sql, ref ds, ref ret, ref linhas, "");
            Assert.Equal("3", linhas);

            // Two statements separated by a semicolon give two tables. Tables[1] holds the
            // COUNT(*) result.
            ds = new ClConsultaV2().ConsultaDs(sql + "; SELECT COUNT(*) FROM TESTE_CONSULTA", "");
            Assert.Equal("3", ds.Tables[1].Rows[0][0].ToString());
            Assert.Equal(3, new ClConsultaV2().Consulta(sql, "").Rows.Count);
        }

        [Fact]
        public void Consultas_LimiteDeLinhasESemLinhas()
        {
            Criar("TESTE_LIMITE", "ID INTEGER", "(1), (2), (3)");

            // With a limit of 2, only the first two rows are loaded and linhas reports "2". The
            // DataCOM call with limit 0 reads all three.
            new Acesso().dbSQLDsMax("SELECT ID FROM TESTE_LIMITE ORDER BY ID", 2, ref linhas, ref ds, "teste");
            Assert.Equal("2", linhas);
            Assert.Equal(new[] { "1", "2" }, Coluna(ds.Tables[0], 0));
            new DataCOM().dbSQLDsMax("SELECT ID FROM TESTE_LIMITE", 0, ref linhas, ref ds, "teste");
            Assert.Equal("3", linhas);
            Assert.Equal(new[] { "1", "2" }, Coluna(new Acesso().Consulta("SELECT ID FROM TESTE_LIMITE ORDER BY ID", 2, "teste"), 0));

            // A query with no rows reports "-99" in linhas rather than "0". This holds both for
            // dbSQLDs with "SELECT" and for dbSQLDsMax.
            new Acesso().dbSQLDs("SELECT ID FROM TESTE_LIMITE WHERE ID > 9", "SELECT", ref ret, ref linhas, ref ds, "teste");
            Assert.Equal("-99", linhas);
            new DataCOM().dbSQLDsMax("SELECT ID FROM TESTE_LIMITE WHERE ID > 9", 5, ref linhas, ref ds, "teste");
            Assert.Equal("-99", linhas);
        }

        [Fact]
        public void EscolhaDaStringDeConexao_PorParametrosDeAcesso()
        {
            // DB_NAME() reveals which connection string was chosen. With no flags it is
            // "principal". The fourth Consulta argument gives "igesp", the first and second
            // constructor flags give "orcamentario" and "prevhelp", and AmbienteDeHomologacao
            // gives "homologacao".
            const string sql = "SELECT DB_NAME()";
            Func<DataTable, string> banco = t => t.Rows[0][0].ToString();
            Assert.Equal("principal", banco(new Acesso().Consulta(sql, 0, "")));
            Assert.Equal("igesp", banco(new Acesso().Consulta(sql, 0, "", true)));
            Assert.Equal("orcamentario", banco(new Acesso(true).Consulta(sql, 0, "")));
            Assert.Equal("prevhelp", banco(new Acesso(false, true).Consulta(sql, 0, "")));
            Assert.Equal("homologacao", banco(new Acesso { AmbienteDeHomologacao = true }.Consulta(sql, 0, "")));
            Assert.Equal("igesp", banco(new ClConsultaV2(true).Consulta(sql, "")));

            // Each insert records the database name its connection used. Both rows are then read
            // back through the default connection, so the server shows the same table under every
            // database name.
            Criar("TESTE_BANCO", "NOME TEXT", "");
            Assert.True(new ClConsultaV2().ExecutarSQL_Homologacao("INSERT INTO TESTE_BANCO VALUES (DB_NAME())", "teste"));
            Assert.True(new ClConsultaV2(true).ExecutarSQL("INSERT INTO TESTE_BANCO VALUES (DB_NAME())", "teste"));
            Assert.Equal(new[] { "homologacao", "igesp" }, Coluna(new Acesso().Consulta("SELECT NOME FROM TESTE_BANCO ORDER BY NOME", 0, ""), 0));
        }

        [Fact]
        public void TrataIGesp_RetiraOBancoLormeviaParaOutrosClientes()
        {
            // Trata_iGesp removes the database prefix before the table name but keeps a schema.
            // For example, "X..TAB" becomes "TAB" and "X.dbo.TAB" becomes "dbo.TAB".
            Assert.Equal("SELECT * FROM TAB", new Acesso().Trata_iGesp("SELECT * FROM Lormevia_iGesp..TAB"));
            Assert.Equal("SELECT * FROM dbo.TAB", new Acesso().Trata_iGesp("SELECT * FROM Lormevia_iGesp.dbo.TAB"));
            Assert.Equal("SELECT * FROM TAB", new DataCOM().Trata_iGesp("SELECT * FROM Lormevia_iGesp..TAB"));

            Criar("TESTE_IGESP", "ID INTEGER", "(7)");
            // ClConsultaV2.Consulta applies the same stripping, so a prefixed name still reaches
            // the local table.
            Assert.Equal("7", new ClConsultaV2().Consulta("SELECT ID FROM Lormevia_iGesp..TESTE_IGESP", "").Rows[0][0].ToString());
        }

        [Fact]
        public void Comandos_DevolvemLinhasAfetadas()
        {
            // Trace of the counts: 3 rows are inserted, then 2 are updated (the two 'A' rows),
            // then 1 is deleted (ID 3). ExecutarSQL removes the rest, so the final DELETE reports
            // "0".
            Criar("TESTE_COMANDO", "ID INTEGER, SITUACAO TEXT", "");
            Assert.True(new Acesso().ExecutarDB("INSERT INTO TESTE_COMANDO VALUES (1, 'A'), (2, 'A'), (3, 'B')", ref ret, ref linhas, ""));
            Assert.Equal("3", linhas);
            new DataCOM().ExecutarDB("UPDATE TESTE_COMANDO SET SITUACAO = 'C' WHERE SITUACAO = 'A'", ref ret, ref linhas, "");
            Assert.Equal("2", linhas);
            new Acesso().ExecutarDB("DELETE FROM TESTE_COMANDO WHERE ID = 3", ref ret, ref linhas, "", true);
            Assert.Equal("1", linhas);
            Assert.True(new ClConsultaV2().ExecutarSQL("DELETE FROM TESTE_COMANDO", ""));
            Assert.Equal("0", Executar("DELETE FROM TESTE_COMANDO"));
        }

        [Fact]
        public void Comandos_ErroTrazOSqlERegistra()
        {
            // The GUID makes the table name unique, so the log check matches this run's entry and
            // not an older one.
            string tabela = "TESTE_NAO_EXISTE_" + Guid.NewGuid().ToString("N");
            var ex = Assert.Throws<Exception>(() => Executar("INSERT INTO " + tabela + " VALUES (1)"));
            // The message is the driver's text followed by " .", then CRLF, " --SQL-->>" and the
            // failing statement. The same SQL marker is written to the log file.
            Assert.Contains("no such table: " + tabela + " .", ex.Message);
            Assert.EndsWith("\r\n --SQL-->>INSERT INTO " + tabela + " VALUES (1)", ex.Message);
            Assert.Contains("--SQL-->>INSERT INTO " + tabela, Log());
        }

        /// <summary>
        /// Reads the private cConn field by reflection. If the type has no such field, GetField
        /// returns null and the call throws.
        /// </summary>
        static ConnectionState Conexao(object acesso) =>
            ((SqlConnection)acesso.GetType().GetField("cConn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(acesso)).State;

        // A failed command, a failed query or an SPPAR with no rows leaves the connection closed.
        [Fact]
        public void Erros_FechamAConexao()
        {
            // TESTE_VAZIA exists but is empty, so the SPPAR call fails for lack of a row. The
            // other calls fail on a missing table. The same DataCOM is reused, so each check sees
            // the state left by the previous failure.
            Criar("TESTE_VAZIA", "ID INTEGER", "");
            var dc = new DataCOM();
            Assert.Throws<Exception>(() => dc.dbSQLExec("DELETE FROM TESTE_SEM_TABELA", "EXECUTE", ref ret, ref linhas, ""));
            Assert.Equal(ConnectionState.Closed, Conexao(dc));
            Assert.Throws<Exception>(() => dc.dbSQLDs("SELECT ID FROM TESTE_VAZIA", "SPPAR", ref ret, ref linhas, ref ds, ""));
            Assert.Equal(ConnectionState.Closed, Conexao(dc));
            Assert.Throws<Exception>(() => dc.dbSQLDsMax("SELECT ID FROM TESTE_SEM_TABELA", 1, ref linhas, ref ds, ""));
            Assert.Equal(ConnectionState.Closed, Conexao(dc));
            var ac = new Acesso();
            Assert.Throws<Exception>(() => ac.ExecutarDB("DELETE FROM TESTE_SEM_TABELA", ref ret, ref linhas, ""));
            Assert.Equal(ConnectionState.Closed, Conexao(ac));
        }

        [Fact]
        public void ComandoComParametroDeRetorno()
        {
            Criar("TESTE_PARAMETRO", "ID INTEGER, VALOR INTEGER", "(1, 25), (2, 40)");
            // ExecutarDB_ComParametro returns the single value of the query: 25 + 40 = "65".
            Assert.Equal("65", new Acesso().ExecutarDB_ComParametro("SELECT SUM(VALOR) FROM TESTE_PARAMETRO", ref ret, ref linhas, ref ds, ""));

            // With "SPPAR_POS", ret holds the value of the last SELECT. After inserting ID 3,
            // MAX(ID) * 10 = 30, not a value from the ID list before it.
            new Acesso().dbSQLDs("INSERT INTO TESTE_PARAMETRO VALUES (3, 1); SELECT ID FROM TESTE_PARAMETRO; SELECT MAX(ID) * 10 FROM TESTE_PARAMETRO",
                "SPPAR_POS", ref ret, ref linhas, ref ds, "");
            Assert.Equal("30", ret);
            // With "SPPAR", ret holds the single value returned: the three rows now in the table.
            new DataCOM().dbSQLDs("SELECT COUNT(*) FROM TESTE_PARAMETRO", "SPPAR", ref ret, ref linhas, ref ds, "");
            Assert.Equal("3", ret);
        }

        [Fact]
        public void ConsultarJSON_JuntaAsLinhasDoResultado()
        {
            Criar("TESTE_JSON", "ID INTEGER, NOME TEXT", "(1, 'Ana'), (2, 'Rui')");
            // ConsultarJSON concatenates the first column of every row with no separator, so the
            // two names come back joined.
            Assert.Equal("AnaRui", new Acesso().ConsultarJSON("SELECT NOME FROM TESTE_JSON ORDER BY ID"));
        }

        // FK_PEDIDO_CLIENTE e IX_CLIENTE_CPF têm mensagem em SYS_Constrains (dados/amostra.sql do stubs/Servidor).
        [Theory]
        [InlineData("The INSERT statement conflicted with the FOREIGN KEY constraint \"FK_PEDIDO_CLIENTE\". The conflict occurred in database \"principal\", table \"dbo.CLIENTE\", column 'ID'.", "O cliente informado não está cadastrado.")]
        [InlineData("DELETE statement conflicted with COLUMN REFERENCE constraint 'FK_ITEM_PEDIDO'. The conflict occurred in database 'principal'.", "OBS: Mensagem não cadastrada no banco de dados --> FK_ITEM_PEDIDO")]
        [InlineData("Cannot insert duplicate key row in object 'dbo.CLIENTE' with unique index 'ix_cliente_cpf'.", "Já existe um cliente cadastrado com este CPF.")]
        public void TrataErro_MensagemDaConstraintNoBanco(string mensagem, string esperado)
        {
            // A unique module name lets the log check match this case's own line.
            string modulo = "Testes.Constraint." + Guid.NewGuid().ToString("N");
            // The constraint name is taken from either quoting style and matched regardless of
            // case: 'ix_cliente_cpf' finds IX_CLIENTE_CPF. An unregistered name comes back after
            // the "OBS:" text.
            Assert.Equal(esperado, new ClTrataErro().Main(Lancada(mensagem), modulo, "INSERT INTO PEDIDO VALUES (1)"));
            // The logged line holds "1000", the module, the namespace and method taken from the
            // exception's stack, the translated text, and the SQL on the next line.
            Assert.Contains("Msg Erro - > 1000  " + modulo + " :: Testes :: Lancada :: " + esperado + "\r\n --SQL-->>INSERT INTO PEDIDO VALUES (1)", Log());
        }

        [Fact]
        public void TrataErro_MensagemComumVoltaSemApostrofos()
        {
            string id = Guid.NewGuid().ToString("N");
            Exception erro = Lancada("Valor 'x' inválido " + id);
            // Apostrophes become spaces in both the message and the SQL: "'x'" turns into " x ".
            // When SQL is given, it is appended after CRLF and " --SQL-->>". Without SQL, as in
            // the next call, only the message returns.
            Assert.Equal("Valor  x  inválido " + id + "\r\n --SQL-->>SELECT  x ", new ClTrataErro(null).Main(erro, "Testes.Comum", "SELECT 'x'"));
            Assert.Equal("Valor  x  inválido " + id, new ClTrataErro().Main(erro, "Form"));
            Assert.Contains("Testes :: Lancada :: Valor  x  inválido " + id + " :: ", Log());
        }

        [Fact]
        public void Criptografia_IdaEVolta()
        {
            // The text mixes non-ASCII letters with '&', '=' and '/', so the round trip covers
            // characters that change in encodings and links.
            const string texto = "Contrato nº 42/2024 & assinatura=João";
            string cifrado = Criptografia.Criptografar(texto, "chave-de-teste");
            Assert.Equal(texto, Criptografia.Descriptografar(cifrado, "chave-de-teste"));
            // Num link, '+' chega como espaço: Descriptografar o desfaz.
            Assert.Equal(texto, Criptografia.Descriptografar(cifrado.Replace("+", " "), "chave-de-teste"));
        }

        [Fact]
        public void ExcluirAuxiliarIds_MantemSoOsIdsDoVetor()
        {
            // Parent 1 owns rows 1–3, parent 2 owns row 4 and parent 3 owns rows 5–6. The
            // generated DELETE removes a parent's rows except the IDs in the list.
            Criar("TESTE_AUX", "TESTE_AUX_ID INTEGER, PAI_ID INTEGER, TIPO TEXT", "(1, 1, 'A'), (2, 1, 'A'), (3, 1, 'B'), (4, 2, 'A'), (5, 3, 'A'), (6, 3, 'B')");
            // Parent 1 keeps {1, 3}, so row 2 goes. Parent 2 has an empty list, so all of its rows
            // go (row 4). That leaves 1, 3, 5 and 6.
            Executar(CadastroBasico<object>.ExcluirAuxiliarIds("1", "TESTE_AUX", "PAI_ID", new ArrayList { 1, 3 }));
            Executar(CadastroBasico<object>.ExcluirAuxiliarIds("2", "TESTE_AUX", "PAI_ID", new ArrayList()));
            Assert.Equal(new[] { "1", "3", "5", "6" }, Coluna(new Acesso().Consulta("SELECT TESTE_AUX_ID FROM TESTE_AUX ORDER BY 1", 0, ""), 0));

            // The overload with an explicit ID column and an extra filter touches only type 'B'
            // rows of parent 3. Row 6 goes because 9 is not among them. The next call removes
            // parent 1's type 'A' rows (row 1), leaving 3 and 5.
            Executar(CadastroBasico<object>.ExcluirAuxiliarIds("3", "TESTE_AUX", "TESTE_AUX_ID", "PAI_ID", new ArrayList { 9 }, " AND TIPO = 'B'"));
            Executar(CadastroBasico<object>.ExcluirAuxiliarIds("1", "TESTE_AUX", "PAI_ID", new ArrayList(), " AND TIPO = 'A'"));
            Assert.Equal(new[] { "3", "5" }, Coluna(new Acesso().Consulta("SELECT TESTE_AUX_ID FROM TESTE_AUX ORDER BY 1", 0, ""), 0));
        }

        [Fact]
        public void GridChecked_AceitaFormasDeSim()
        {
            // Surrounding spaces and letter case are ignored. DBNull and the empty string count as
            // not checked.
            Assert.All(new object[] { "1", " s ", "Sim", "TRUE" }, v => Assert.True(CadastroBase.GridChecked(v)));
            Assert.All(new object[] { "0", "", "N", DBNull.Value }, v => Assert.False(CadastroBase.GridChecked(v)));
        }

        [Fact]
        public void CadastroDoChamador_TrataSQLEEncriptar()
        {
            var cadastro = new CadastroTeste();
            // Each field exercises one helper. The apostrophe is doubled, empty Quantidade becomes
            // NULL, "1.234,56" (dot thousands, comma decimal) becomes 1234.56, "true" becomes 1,
            // and the char is quoted.
            var item = new ItemTeste { Nome = "D'Ávila", Quantidade = "", Valor = "1.234,56", Ativo = "true", Sigla = 'X' };
            Assert.Equal("INSERT INTO TESTE_CADASTRO VALUES ('D''Ávila', NULL, 1234.56, 1, 'X')", cadastro.MontarInclusao(item));

            Criar("TESTE_CADASTRO", "NOME TEXT, QUANTIDADE INTEGER, VALOR REAL, ATIVO INTEGER, SIGLA TEXT", "");
            Assert.Equal("1", cadastro.Incluir(item, "teste"));
            DataRow linha = cadastro.Consultar("", "", "", "teste").Rows[0];
            Assert.Equal("D'Ávila", linha["NOME"]);
            Assert.Equal(DBNull.Value, linha["QUANTIDADE"]);
            Assert.Equal(1234.56, linha["VALOR"]);
            // A quote character as Sigla must still produce a valid INSERT and read back
            // unchanged.
            item.Sigla = '\'';
            Assert.Equal("1", cadastro.Incluir(item, "teste"));
            Assert.Equal("'", cadastro.Consultar("", "", "", "teste").Rows[1]["SIGLA"]);

            // Encriptar and Decifrar are protected, so they are reached through the subclasses
            // CadastroTeste and Decifrador.
            string cifrado = CadastroTeste.Cifrar("senha secreta");
            Assert.NotEqual("senha secreta", cifrado);
            Assert.Equal("senha secreta", Decifrador.Abrir(cifrado));
        }
    }

    public class ItemTeste
    {
        /// <summary>
        /// Values are kept as text, the way a form supplies them, so the TrataSQL helpers do the
        /// conversion.
        /// </summary>
        public string Nome, Quantidade, Valor, Ativo;
        public char Sigla;
    }

    // Classe de um chamador construída sobre CadastroBasico<T>.
    public class CadastroTeste : CadastroBasico<ItemTeste>
    {
        /// <summary>
        /// Exposes the protected static Encriptar.
        /// </summary>
        public static string Cifrar(string texto) => Encriptar(texto);

        /// <summary>
        /// Exposes the protected IncluirSQL so the test can compare the generated SQL text.
        /// </summary>
        public string MontarInclusao(ItemTeste p) => IncluirSQL(p);

        /// <summary>
        /// The INSERT has no column list, so the value order must match the column order that Criar
        /// gives TESTE_CADASTRO.
        /// </summary>
        protected override string IncluirSQL(ItemTeste p) =>
            "INSERT INTO TESTE_CADASTRO VALUES (" + TrataSQLStr(p.Nome) + ", " + TrataSQLInt(p.Quantidade) + ", " +
            TrataSQLValor(p.Valor) + ", " + TrataSQLBool(p.Ativo) + ", " + TrataSQLChr(p.Sigla) + ")";

        public override string Incluir(ItemTeste p, string usuario)
        {
            // ExecutarDB fills the inherited m_ParamRet and m_LinhasAfetadas through ref, and the
            // count is returned as text.
            new Acesso().ExecutarDB(IncluirSQL(p), ref m_ParamRet, ref m_LinhasAfetadas, usuario);
            return m_LinhasAfetadas;
        }

        /// <summary>
        /// The filter, sort and top arguments are ignored, and every row is returned.
        /// </summary>
        public override DataTable Consultar(string where, string sort, string top, string usuario) =>
            new Acesso().Consulta("SELECT * FROM TESTE_CADASTRO", 0, usuario);

        /// <summary>
        /// Only the single-item Incluir and Consultar are exercised, so the remaining abstract
        /// members throw.
        /// </summary>
        public override bool Incluir(Collection<ItemTeste> p, string u) => throw new NotSupportedException();
        public override bool Excluir(Collection<ItemTeste> p, string u) => throw new NotSupportedException();
        public override bool Excluir(ItemTeste p, string u) => throw new NotSupportedException();
        protected override string ExcluirSQL(ItemTeste p) => throw new NotSupportedException();
        public override bool Atualizar(Collection<ItemTeste> p, string u) => throw new NotSupportedException();
        public override bool Atualizar(ItemTeste p, string u) => throw new NotSupportedException();
        protected override string AtualizarSQL(ItemTeste p) => throw new NotSupportedException();
    }

    public class Decifrador : Decrypt
    {
        /// <summary>
        /// Exposes the protected Decifrar inherited from Decrypt.
        /// </summary>
        public static string Abrir(string texto) => Decifrar(texto);
    }
}
