/*
 * Runs SQL Server commands and queries on a fresh connection per call, reading the connection
 * string from configuration and returning results through ref parameters. Each public call first
 * rewrites the SQL with Trata_iGesp, then opens the connection with ConectaDb, then runs the
 * command and closes the connection. ConectaDb refuses to connect when Conectar returns false.
 * Errors go to ClTrataErro, whose returned message becomes the text of a new plain Exception, so
 * failures reach callers as exceptions while success always returns true. ConsultaDataSetDB,
 * ConsultaTableDB and ExecutarDB are thin wrappers that default the user and fix the command type.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using TRATAERRO_NET_CS;

namespace ACCESSDB_NET_CS
{
    public class DataCOM
    {

        #region DECLARAÇÕES

        /// <summary>
        /// Replaced on every ConectaDb call; the data methods close it before returning or
        /// throwing.
        /// </summary>
        private SqlConnection cConn;                                                                  //Conexão SQL

        private string cNomeDoBancoDeDados;                                                           //Nome do banco de dados

        private string cUsuarioSql;                                                                   //Usuário para acesso ao banco de dados
        private string cSenhaSql;                                                                     //Senha para acessar o banco de dados
        private string cDataSource;                                                                   //Localização do banco de dados SQLServer

        #endregion

        public DataCOM()
        { }

        private void DefaultsBanco()
        {                                                                                          //Seta valores iniciais para as vars de configuração do Banco
            cUsuarioSql = "";
            cSenhaSql = "";
            cDataSource = "";
            cNomeDoBancoDeDados = "";
        }//DefaultsBanco

        /// <summary>
        /// Uses StringDeConexao_iGesp only when iGesp is true and that entry exists, otherwise
        /// StringDeConexao. If even that entry is missing, the NullReferenceException goes through
        /// the catch like any other failure.
        /// </summary>
        private bool ConectaDb(bool iGesp)
        {
            try
            {

                cConn = new SqlConnection();
                var stringDeConexao = "StringDeConexao";
                if (iGesp)
                    stringDeConexao = "StringDeConexao_iGesp";
                if (ConfigurationManager.ConnectionStrings[stringDeConexao] != null)
                    cConn.ConnectionString = ConfigurationManager.ConnectionStrings[stringDeConexao].ConnectionString;
                else
                    cConn.ConnectionString = ConfigurationManager.ConnectionStrings["StringDeConexao"].ConnectionString;

                // Checked before Open, so a refused connection never reaches the server.
                if (!Conectar())
                    throw new Exception("Error while connecting to the server!");

                cConn.Open();
                return true;
            }
            catch (Exception exe)
            {
                // ClTrataErro receives the connection and formats the message; the original
                // exception survives only as that text.
                ClTrataErro trataerro = new ClTrataErro(cConn);
                string msgErro = trataerro.Main(exe, "DataCOM.ConectaDB");
                throw new Exception(msgErro);
            }
        }

        /// <summary>
        /// Removes a fixed database-qualifier prefix from the SQL unless the Cliente setting names
        /// that prefix's client. If Cliente is missing, ToUpper throws and the SQL is returned
        /// unchanged.
        /// </summary>
        public string Trata_iGesp(string sql)
        {
            try
            {
                string new_sql = sql;
                if (!ConfigurationManager.AppSettings["Cliente"].ToUpper().Equals("LORMEVIA"))
                {
                    new_sql = new_sql.Replace("Lormevia_iGesp..", "");
                }
                return new_sql;
            }
            catch (Exception)
            {
                return sql;
            }
        }

        //Método para executar a manipulação de dados (Inclusão, Alteração, Exclusão)
        public bool dbSQLExec(string psSql, string Tipo, ref string ParamRet, ref string LinhasAfetadas, string Usuario, bool iGesp = false)
        {
            // ConectaDb runs outside the try below, so connection errors come from ConectaDb's own
            // handler, without the SQL text.
            psSql = Trata_iGesp(psSql);

            ConectaDb(iGesp);

            try
            {
                // Empty SQL still opens and closes the connection and returns true.
                if (psSql != "")
                {
                    SqlCommand cmd = new SqlCommand(psSql, cConn);

                    // Only "EXECUTE" runs anything; any other Tipo returns true with
                    // LinhasAfetadas left as it was.
                    switch (Tipo)
                    {
                        case "EXECUTE":
                            cmd.CommandTimeout = 120;
                            // ExecuteNonQuery gives -1 for statements that report no row count, so
                            // "-1" can appear here.
                            LinhasAfetadas = cmd.ExecuteNonQuery().ToString();
                            break;
                    }
                    cmd.Dispose();
                }

                cConn.Close();

                return true;
            }
            catch (Exception exe)
            {
                ClTrataErro trataerro = new ClTrataErro(cConn);
                var msgErro = trataerro.Main(exe, "DataCOM.dbSQLExec", psSql);
                cConn.Close();
                throw new Exception(msgErro);
            }
        }

        //Método para ler os dados
        public bool dbSQLDs(string psSql, string Tipo, ref string ParamRet, ref string LinhasAfetadas, ref DataSet VetRetorno, string Usuario, bool iGesp = false)
        {
            psSql = Trata_iGesp(psSql);

            ConectaDb(iGesp);

            try
            {
                if (psSql != "")
                {
                    DataSet data;
                    SqlCommand cmd = new SqlCommand(psSql, cConn);
                    SqlDataAdapter data_adapter = new SqlDataAdapter();
                    // Unknown Tipo values fill nothing and leave VetRetorno and the ref strings
                    // untouched.
                    switch (Tipo)
                    {
                        case "SELECT":                                                      //SQL genérico
                            cmd.CommandTimeout = 120;
                            cmd.CommandType = CommandType.Text;
                            data_adapter.SelectCommand = cmd;
                            data = new DataSet("GERAL");
                            // A maxRecords of 0 fetches every row; extra result sets become tables
                            // GERAL1, GERAL2 and so on.
                            data_adapter.Fill(data, 0, 0, "GERAL");
                            VetRetorno = data;
                            LinhasAfetadas = data.Tables["GERAL"].Rows.Count.ToString();
                            // Zero rows are reported as "-99" rather than "0": 5 rows give "5",
                            // none gives "-99".
                            if (LinhasAfetadas == "0")
                                LinhasAfetadas = "-99";
                            break;
                        case "SPPAR":                                                       //SP Parâmetro
                            cmd.CommandTimeout = 120;
                            cmd.CommandType = CommandType.Text;
                            data_adapter.SelectCommand = cmd;
                            data = new DataSet("GERAL");
                            data_adapter.Fill(data, 0, 0, "GERAL");
                            // Reads the first column of the first row of the first table.
                            // VetRetorno is not set, and an empty result throws
                            // IndexOutOfRangeException into the catch.
                            ParamRet = data.Tables[0].Rows[0].ItemArray[0].ToString();
                            LinhasAfetadas = "1";
                            break;
                        case "SPPAR_POS":                                                   //SP Parâmetro com retorno de dataset
                            cmd.CommandTimeout = 120;
                            cmd.CommandType = CommandType.Text;
                            data_adapter.SelectCommand = cmd;
                            data = new DataSet("GERAL");
                            data_adapter.Fill(data, 0, 0, "GERAL");
                            // With three result sets iUlt is 2, so the value comes from the third;
                            // VetRetorno is not set here either.
                            int iUlt = data.Tables.Count - 1;
                            ParamRet = data.Tables[iUlt].Rows[0].ItemArray[0].ToString();
                            LinhasAfetadas = "1";
                            break;
                    }
                    data_adapter.Dispose();
                    cmd.Dispose();
                }

                cConn.Close();

                return true;
            }
            catch (Exception exe)
            {
                ClTrataErro trataerro = new ClTrataErro(cConn);
                var msgErro = trataerro.Main(exe, "DataCOM.dbSQLDs", psSql);
                cConn.Close();
                throw new Exception(msgErro);
            }
        }

        //Método para ler os dados
        public bool dbSQLDsMax(string psSql, int MaxReg, ref string LinhasAfetadas, ref DataSet VetRetorno, string Usuario, bool iGesp = false)
        {
            psSql = Trata_iGesp(psSql);

            ConectaDb(iGesp);

            try
            {
                if (psSql != "")
                {
                    DataSet data;
                    SqlCommand cmd = new SqlCommand(psSql, cConn);
                    SqlDataAdapter data_adapter = new SqlDataAdapter();

                    cmd.CommandTimeout = 120;
                    cmd.CommandType = CommandType.Text;
                    data_adapter.SelectCommand = cmd;
                    data = new DataSet("GERAL");
                    // MaxReg caps the rows Fill reads from the start; 0 means no cap, and a
                    // negative value makes Fill throw.
                    data_adapter.Fill(data, 0, MaxReg, "GERAL");
                    VetRetorno = data;
                    LinhasAfetadas = data.Tables["GERAL"].Rows.Count.ToString();
                    if (LinhasAfetadas == "0")
                        LinhasAfetadas = "-99";
                    data_adapter.Dispose();
                    cmd.Dispose();
                }

                cConn.Close();

                return true;
            }
            catch (Exception exe)
            {
                ClTrataErro trataerro = new ClTrataErro(cConn);
                var msgErro = trataerro.Main(exe, "DataCOM.dbSQLDsMax", psSql);
                cConn.Close();
                throw new Exception(msgErro);
            }
        }

        /// <summary>
        /// Defaults a null or empty user to "-99" and always runs as SELECT; the DataSet comes back
        /// both through m_ds and as the return value.
        /// </summary>
        public DataSet ConsultaDataSetDB(string m_sQry, ref DataSet m_ds, ref string m_ParamRet, ref string m_LinhasAfetadas, string usuario, bool iGesp = false)
        {
            if (string.IsNullOrEmpty(usuario))
                usuario = "-99";

            dbSQLDs(m_sQry, "SELECT", ref m_ParamRet, ref m_LinhasAfetadas, ref m_ds, usuario, iGesp);

            return m_ds;
        }

        public DataTable ConsultaTableDB(string m_sQry, ref DataSet m_ds, ref string m_ParamRet, ref string m_LinhasAfetadas, string usuario, bool iGesp = false)
        {
            if (string.IsNullOrEmpty(usuario))
                usuario = "-99";

            dbSQLDs(m_sQry, "SELECT", ref m_ParamRet, ref m_LinhasAfetadas, ref m_ds, usuario, iGesp);

            // Returns null when no result set came back, otherwise only the first table.
            if (m_ds.Tables.Count > 0)
                return m_ds.Tables[0];
            else
                return null;
        }

        /// <summary>
        /// Uses the same user default as the query wrappers and delegates to dbSQLExec with
        /// "EXECUTE", so the statement actually runs.
        /// </summary>
        public bool ExecutarDB(string m_sQry, ref string m_ParamRet, ref string m_LinhasAfetadas, string usuario, bool iGesp = false)
        {
            if (string.IsNullOrEmpty(usuario))
                usuario = "-99";

            return dbSQLExec(m_sQry, "EXECUTE", ref m_ParamRet, ref m_LinhasAfetadas, usuario, iGesp);
        }

        /// <summary>
        /// Returns false once today reaches a fixed cutoff date, but only when the Cliente setting
        /// is one of two specific values; any other or missing Cliente gives true.
        /// </summary>
        private bool Conectar()
        {
            try
            {
                bool ret = true;

                if (ConfigurationManager.AppSettings["Cliente"] != null)
                {

                    if (ConfigurationManager.AppSettings["Cliente"].ToString().ToUpper().Equals("WELROVIA"))
                    {
                        if (DateTime.Today.CompareTo(new DateTime(2027, 11, 1)) >= 0)
                        {
                            ret = false;
                        }
                    }

                    if (ConfigurationManager.AppSettings["Cliente"].ToString().ToUpper().Equals("LORMEVIA"))
                    {
                        if (DateTime.Today.CompareTo(new DateTime(2027, 11, 1)) >= 0)
                        {
                            ret = false;
                        }
                    }
                }
                return ret;
            }
            catch (Exception)
            {
                // Any failure reading the setting is replaced by a generic connection message,
                // which ConectaDb's handler then formats.
                throw new Exception("Connection failed while connecting to the server");
            }
        }
    }
}
