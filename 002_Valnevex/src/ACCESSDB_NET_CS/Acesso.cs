/*
 * Runs SQL text against SQL Server using connection strings from the application configuration,
 * and returns row counts, DataSets, a single return value or concatenated text. Every public query
 * method ends in dbSQLExec, dbSQLDs, dbSQLDsMax or ConsultarJSON. Each of these rewrites the SQL
 * through Trata_iGesp, calls ConectaDb to build and open a fresh connection in cConn, runs the
 * command and closes the connection. The flags AmbienteDeHomologacao, Orcamentario and Prime are
 * set through the constructors or the second ExecutarDB overload, stay on the instance, and decide
 * which connection string every later call uses. Failures go to ClTrataErro, which logs them and
 * supplies the message of the exception that is rethrown.
 */
using System;
using System.Text;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

namespace ACCESSDB_NET_CS
{
    public class Acesso
    {
        /// <summary>
        /// Holds the connection of the call in progress. ConectaDb replaces it with a new
        /// SqlConnection on every call, and each query method closes it before returning.
        /// </summary>
        private SqlConnection cConn;

        /// <summary>
        /// Only ConectaDb reads these flags, and they stay set on the instance, so a flag turned on
        /// once affects every later query made through the same object.
        /// </summary>
        public Boolean AmbienteDeHomologacao = false;
        public Boolean Orcamentario = false;
        public Boolean Prime = false;

        public Acesso()
        {
            AmbienteDeHomologacao = false;
            Orcamentario = false;
            Prime = false;
        }

        public Acesso(Boolean _orcamentario)
        {
            AmbienteDeHomologacao = false;
            Orcamentario = _orcamentario;
            Prime = false;
        }

        /// <summary>
        /// Both flags are stored as given; when both are true, Prime wins in ConectaDb because its
        /// string is applied last.
        /// </summary>
        public Acesso(Boolean _orcamentario, Boolean _prime)
        {
            AmbienteDeHomologacao = false;
            Orcamentario = _orcamentario;
            Prime = _prime;
        }

        /// <summary>
        /// Picks the connection string through a chain of overrides applied in the order base,
        /// homologation, Orcamentario, Prime, so the last one that applies wins. For example, with
        /// Orcamentario and Prime both true and both keys configured, Prime's string is used. It
        /// returns true or throws, and never returns false.
        /// </summary>
        private bool ConectaDb(bool iGesp)
        {
            try
            {
                cConn = new SqlConnection();
                
                String stringDeConexao = "StringDeConexao";
                if (iGesp) stringDeConexao = "StringDeConexao_iGesp";

                // Falls back to "StringDeConexao" when the iGesp key is absent. If that key is
                // missing too, the lookup yields null and reading ConnectionString throws; the
                // catch below turns that into the rethrown message.
                if (ConfigurationManager.ConnectionStrings[stringDeConexao] != null)
                    cConn.ConnectionString = ConfigurationManager.ConnectionStrings[stringDeConexao].ConnectionString;
                else
                    cConn.ConnectionString = ConfigurationManager.ConnectionStrings["StringDeConexao"].ConnectionString;

                // Each override applies only when its key exists, so a flag set without a matching
                // configuration entry keeps the previous string without any error.
                if (AmbienteDeHomologacao)
                {
                    if (ConfigurationManager.ConnectionStrings["StringDeConexaoHomologacao"] != null)
                        cConn.ConnectionString = ConfigurationManager.ConnectionStrings["StringDeConexaoHomologacao"].ConnectionString;
                }

                if (Orcamentario)
                {
                    if (ConfigurationManager.ConnectionStrings["StringDeConexaoOrcamentario"] != null)
                        cConn.ConnectionString = ConfigurationManager.ConnectionStrings["StringDeConexaoOrcamentario"].ConnectionString;
                }

                if (Prime)
                {
                    if (ConfigurationManager.ConnectionStrings["StringDeConexaoPrevHelp"] != null)
                        cConn.ConnectionString = ConfigurationManager.ConnectionStrings["StringDeConexaoPrevHelp"].ConnectionString;
                }

                // Conectar runs before Open, so when it returns false no connection attempt is
                // made, and the exception passes through the catch below.
                if (!Conectar())
                {
                    throw new Exception("Error while connecting to the server!");
                }
                cConn.Open();
                return true;
            }
            catch (Exception Erro)
            {
                // cConn is passed so ClTrataErro can look up a constraint message over the same
                // connection.
                TRATAERRO_NET_CS.ClTrataErro lObjErro = new TRATAERRO_NET_CS.ClTrataErro(cConn);
                String xMsgErro = lObjErro.Main(Erro, "ClAcesso.ConectaDB");
                throw new Exception(xMsgErro);
            }
        }

        /// <summary>
        /// Strips a fixed database-name prefix from the SQL unless the "Cliente" app setting, in
        /// upper case, equals one specific value; with no "Cliente" setting the SQL is returned
        /// unchanged. The two-dot form is removed first because removing the one-dot form first
        /// would leave a stray dot, turning "X..T" into ".T" instead of "T". Any exception, such as
        /// one from a null sql, returns the input as is.
        /// </summary>
        public string Trata_iGesp(string sql)
        {
            try {
                String Tsql = sql;                
                if (ConfigurationManager.AppSettings["Cliente"] != null)
                    if (!ConfigurationManager.AppSettings["Cliente"].ToUpper().Equals("LORMEVIA"))
                        Tsql = Tsql.Replace("Lormevia_iGesp..", "").Replace("Lormevia_iGesp.", "");
                return Tsql; 
            }
            catch (Exception) { return sql; }
        }

        /// <summary>
        /// Runs a non-query command and reports the affected row count as a string in
        /// LinhasAfetadas. Only Tipo "EXECUTE" runs anything. Any other Tipo, or empty SQL, just
        /// opens and closes the connection and returns true with LinhasAfetadas left untouched.
        /// Failures are logged and rethrown, so the method either returns true or throws.
        /// </summary>
        public bool dbSQLExec(String psSql, String Tipo, ref String ParamRet, ref String LinhasAfetadas, String Usuario, bool iGesp = false)
        {
            // The SQL is rewritten before connecting, so both the command and the error log carry
            // the rewritten text.
            psSql = Trata_iGesp(psSql);
            ConectaDb(iGesp);
            try
            {
                if (psSql != "")
                {
                    SqlCommand cmd = new SqlCommand(psSql, cConn);
                    switch (Tipo)
                    {
                        case "EXECUTE":
                            // CommandTimeout is in seconds, so a command may run for up to two
                            // minutes before it fails into the catch.
                            cmd.CommandTimeout = 120;
                            LinhasAfetadas = cmd.ExecuteNonQuery().ToString();
                            break;
                    }
                    cmd.Dispose();
                }
                cConn.Close();
                return true;
            }
            catch (Exception Erro)
            {
                String xMsgErro;
                TRATAERRO_NET_CS.ClTrataErro lObjErro = new TRATAERRO_NET_CS.ClTrataErro(cConn);
                xMsgErro = lObjErro.Main(Erro, "ClAcesso.dbSQLExec", psSql);
                cConn.Close();
                throw new Exception(xMsgErro);
            }
        }

        /// <summary>
        /// Fills a DataSet named "GERAL" and sets the ref outputs by Tipo. "SELECT" returns all
        /// rows and their count. "SPPAR" puts the first cell of the first table in ParamRet.
        /// "SPPAR_POS" puts the first cell of the last table there. An unknown Tipo or empty SQL
        /// runs nothing and returns true with the outputs left as passed.
        /// </summary>
        public bool dbSQLDs(String psSql, String Tipo, ref String ParamRet, ref String LinhasAfetadas, ref DataSet VetRetorno, String Usuario, bool iGesp = false)
        {
            psSql = Trata_iGesp(psSql);
            ConectaDb(iGesp);
            try
            {
                if (psSql != "")
                {
                    DataSet m_ds;
                    SqlCommand cmd = new SqlCommand(psSql, cConn);
                    SqlDataAdapter adpt = new SqlDataAdapter();
                    switch (Tipo)
                    {
                        case "SELECT":
                            cmd.CommandTimeout = 120;
                            cmd.CommandType = CommandType.Text;
                            adpt.SelectCommand = cmd;
                            m_ds = new DataSet("GERAL");
                            // A maxRecords of 0 makes Fill load every row. When the batch returns
                            // several result sets, Fill adds them as further tables after "GERAL".
                            adpt.Fill(m_ds, 0, 0, "GERAL");
                            VetRetorno = m_ds;
                            LinhasAfetadas = m_ds.Tables["GERAL"].Rows.Count.ToString();
                            // An empty result is reported as "-99" rather than "0": 3 rows give
                            // "3", and no rows give "-99".
                            if (LinhasAfetadas == "0") LinhasAfetadas = "-99";
                            break;
                        case "SPPAR":
                            cmd.CommandTimeout = 120;
                            cmd.CommandType = CommandType.Text;
                            adpt.SelectCommand = cmd;
                            m_ds = new DataSet("GERAL");
                            adpt.Fill(m_ds, 0, 0, "GERAL");
                            VetRetorno = m_ds;
                            // Throws when the first table has no rows; the catch logs that
                            // exception and rethrows it with the logged message.
                            ParamRet = m_ds.Tables[0].Rows[0].ItemArray[0].ToString();
                            LinhasAfetadas = "1";
                            break;
                        case "SPPAR_POS":
                            cmd.CommandTimeout = 120;
                            cmd.CommandType = CommandType.Text;
                            adpt.SelectCommand = cmd;
                            m_ds = new DataSet("GERAL");
                            adpt.Fill(m_ds, 0, 0, "GERAL");
                            // Takes the last result set, so a batch that returns data first and
                            // its output value last still yields the value. VetRetorno is not
                            // assigned in this branch and keeps whatever the caller passed.
                            int iUlt = m_ds.Tables.Count - 1;
                            ParamRet = m_ds.Tables[iUlt].Rows[0].ItemArray[0].ToString();
                            LinhasAfetadas = "1";
                            break;
                    }
                    adpt.Dispose();
                    cmd.Dispose();
                }
                cConn.Close();
                return true;
            }
            catch (Exception Erro)
            {
                String xMsgErro;
                TRATAERRO_NET_CS.ClTrataErro lObjErro = new TRATAERRO_NET_CS.ClTrataErro(cConn);
                xMsgErro = lObjErro.Main(Erro, "ClAcesso.dbSQLDs", psSql);
                cConn.Close();
                throw new Exception(xMsgErro);
            }
        }

        /// <summary>
        /// Works like the "SELECT" case of dbSQLDs but loads at most MaxReg rows. For example,
        /// MaxReg 50 against 200 matching rows loads 50 and reports "50". A MaxReg of 0 loads all
        /// rows, and no rows reports "-99".
        /// </summary>
        public bool dbSQLDsMax(String psSql, int MaxReg, ref String LinhasAfetadas, ref DataSet VetRetorno, String Usuario, bool iGesp = false)
        {
            psSql = Trata_iGesp(psSql);
            ConectaDb(iGesp);
            try
            {
                if (psSql != "")
                {
                    DataSet m_ds;
                    SqlCommand cmd = new SqlCommand(psSql, cConn);
                    SqlDataAdapter adpt = new SqlDataAdapter();
                    cmd.CommandTimeout = 120;
                    cmd.CommandType = CommandType.Text;
                    adpt.SelectCommand = cmd;
                    m_ds = new DataSet("GERAL");
                    adpt.Fill(m_ds, 0, MaxReg, "GERAL");
                    VetRetorno = m_ds;
                    LinhasAfetadas = m_ds.Tables["GERAL"].Rows.Count.ToString();
                    if (LinhasAfetadas == "0") LinhasAfetadas = "-99";
                    cmd.Dispose();
                    adpt.Dispose();
                }
                cConn.Close();
                return true;
            }
            catch (Exception Erro)
            {
                String xMsgErro;
                TRATAERRO_NET_CS.ClTrataErro lObjErro = new TRATAERRO_NET_CS.ClTrataErro(cConn);
                xMsgErro = lObjErro.Main(Erro, "ClAcesso.dbSQLDsMax", psSql);
                cConn.Close();
                throw new Exception(xMsgErro);
            }
        }

        /// <summary>
        /// Runs the SQL through the "SPPAR" case and returns the first cell of the first result
        /// set, which is also written to m_ParamRet. A null or empty usuario becomes "-99" before
        /// the call.
        /// </summary>
        public String ExecutarDB_ComParametro(String m_sQry, 
                                                            ref String m_ParamRet, ref String m_LinhasAfetadas,
                                                            ref DataSet m_ds, String usuario, bool iGesp = false)
        {
            if (string.IsNullOrEmpty(usuario)) { usuario = "-99"; }
            if (dbSQLDs(m_sQry, "SPPAR", ref m_ParamRet, ref m_LinhasAfetadas, ref m_ds, usuario, iGesp))
            {
                return m_ParamRet;
            }
            else
            {
                throw new Exception("Não possível executar o comando e obter o parâmetro de retorno.");
            }
        }

        public DataSet ConsultaDataSetDB(String m_sQry, ref DataSet m_ds, 
            ref String m_ParamRet, ref String m_LinhasAfetadas, String usuario, bool iGesp = false)
        {
            if (string.IsNullOrEmpty(usuario)) { usuario = "-99"; }
            dbSQLDs(m_sQry, "SELECT", ref m_ParamRet, ref m_LinhasAfetadas, ref m_ds, usuario, iGesp);
            return m_ds;
        }

        /// <summary>
        /// Returns the first table of the SELECT, or null when the DataSet has no tables; that
        /// happens when the SQL is empty and m_ds arrives with no tables.
        /// </summary>
        public DataTable ConsultaTableDB(String m_sQry, ref DataSet m_ds,
            ref String m_ParamRet, ref String m_LinhasAfetadas, String usuario, bool iGesp = false)
        {
            if (string.IsNullOrEmpty(usuario)) { usuario = "-99"; }
            dbSQLDs(m_sQry, "SELECT", ref m_ParamRet, ref m_LinhasAfetadas, ref m_ds, usuario, iGesp);
            if (m_ds.Tables.Count > 0) return m_ds.Tables[0]; else return null;
        }

      
        /// <summary>
        /// Reads the first column of every row as a string and joins the rows in order, so text
        /// that a query splits over several rows comes back as one string. The connection is
        /// disposed afterwards, and later calls still work because ConectaDb creates a new one. A
        /// NULL or non-string first column makes GetString throw.
        /// </summary>
        public String ConsultarJSON(String  m_sQry)
        {
            try
            {
                ConectaDb(false);
                using (SqlCommand cmd = new SqlCommand(m_sQry, cConn))
                {
                    String result = "";
                    using (SqlDataReader sdr = cmd.ExecuteReader())
                    {
                        while (sdr.Read())
                        {
                            result += sdr.GetString(0);
                        }
                    }
                    cConn.Close();
                    cConn.Dispose();
                    return result;
                }
            }
            catch (Exception ex)
            {
                cConn.Close();
                cConn.Dispose();
                throw ex;
            }
        }

        public bool ExecutarDB(String m_sQry, 
                                                        ref String m_ParamRet, ref String m_LinhasAfetadas,
                                                        String usuario, bool iGesp = false)
        {
            if (string.IsNullOrEmpty(usuario)) { usuario = "-99"; }
            return dbSQLExec(m_sQry, "EXECUTE", ref m_ParamRet, ref m_LinhasAfetadas, usuario, iGesp);
        }

        // Permite que a chamada da instrução sql seja posta no banco de homologacao de acordo com flag especificada 
        public bool ExecutarDB(String m_sQry,
                                ref String m_ParamRet, ref String m_LinhasAfetadas,
                                 String usuario, bool flagAmbienteHomologacao, bool iGesp = false)
        {
            // The flag stays set on the instance after this call, so later calls through any
            // method also use the homologation string when it is configured.
            AmbienteDeHomologacao = flagAmbienteHomologacao;
            if (string.IsNullOrEmpty(usuario)) { usuario = "-99"; }
            return dbSQLExec(m_sQry, "EXECUTE", ref m_ParamRet, ref m_LinhasAfetadas, usuario, iGesp);
        }

        /// <summary>
        /// Returns the first table from dbSQLDsMax; when SQL is empty no table is filled and
        /// Tables[0] throws. Only an empty usuario is replaced by "-99"; a null one passes through.
        /// </summary>
        public System.Data.DataTable Consulta(String SQL, int Max, String usuario, bool iGesp = false)
        {
            String LinhasAfetadas = "";

            DataSet VetRetorno = new DataSet();
            if (usuario == "") { usuario = "-99"; }
            dbSQLDsMax(SQL, Max, ref LinhasAfetadas, ref VetRetorno, usuario, iGesp);

            return VetRetorno.Tables[0];
        }

        /// <summary>
        /// Runs a SELECT and returns the whole DataSet, which stays empty when SQL is empty.
        /// </summary>
        public System.Data.DataSet ConsultaDs(String SQL, String usuario, bool iGesp = false)
        {
            String Msg = "";
            String LinhasAfetadas = "";

            DataSet VetRetorno = new DataSet();
            if (usuario == "") { usuario = "-99"; }
            dbSQLDs(SQL, "SELECT", ref Msg, ref LinhasAfetadas, ref VetRetorno, usuario, iGesp);

            return VetRetorno;
        }

        /// <summary>
        /// Returns true unless the "Cliente" app setting, in upper case, matches one of two
        /// specific values and today is on or after a fixed cutoff; in that case ConectaDb refuses
        /// to open the connection. Without a "Cliente" setting it always returns true.
        /// </summary>
        private bool Conectar()
        {
            try
            {
                bool cont = true;

                if (ConfigurationManager.AppSettings["Cliente"] != null)
                {
                    if (ConfigurationManager.AppSettings["Cliente"].ToString().ToUpper().Equals("WELROVIA"))
                    {
                        if (DateTime.Today.CompareTo(new DateTime(2027, 11, 1)) < 0) cont = true;
                        else cont = false;
                    }

                    if (ConfigurationManager.AppSettings["Cliente"].ToString().ToUpper().Equals("LORMEVIA"))
                    {
                        if (DateTime.Today.CompareTo(new DateTime(2027, 11, 1)) < 0) cont = true;
                        else cont = false;
                    }
                }
                return cont;
            }
            catch (Exception)
            {
                throw new Exception("Connection failed while connecting to the server");
            }
        }
    }
}
