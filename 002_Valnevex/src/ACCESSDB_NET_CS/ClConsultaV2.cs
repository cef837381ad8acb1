/*
 * Runs SQL for callers, sending reads to DataCOM and writes to Acesso, and supplies helpers that
 * turn raw values into SQL literal text for statements built by concatenation. Every call
 * overwrites the per-instance result, return-parameter and row-count fields. m_iGesp, set at
 * construction, is forwarded on each data call to pick the connection string.
 */
using System;
using System.Data;

namespace ACCESSDB_NET_CS
{
    public class ClConsultaV2
    {
        private const string m_scSQ = "'",
                      m_scSpace = " , ";

        private string m_sQry,
                       m_ParamRet,
                       m_LinhasAfetadas;

        /// <summary>
        /// Filled by dbSQLDs through ref and read right after the call, so concurrent calls on one
        /// instance share this buffer.
        /// </summary>
        private DataSet m_ds;

        /// <summary>
        /// Forwarded as iGesp; when true, DataCOM prefers the StringDeConexao_iGesp connection
        /// string if that entry exists.
        /// </summary>
        public bool m_iGesp = false;


        public ClConsultaV2(bool iGesp = false)
        {
            this.m_iGesp = iGesp;
        }//ClConsultaV2

        public DataTable Consulta(string SQL, string usuario)
        {
            DataCOM oBanco = new DataCOM();
            // Only an exactly empty user becomes "-99"; a null user passes through unchanged.
            if (usuario == "")
                usuario = "-99";
            oBanco.dbSQLDs(SQL,
                           "SELECT",
                           ref m_ParamRet,
                           ref m_LinhasAfetadas,
                           ref m_ds,
                           usuario,
                           this.m_iGesp);

            // Only the first table, named "GERAL", is returned; ConsultaDs keeps any further
            // result sets.
            return m_ds.Tables[0];
        }//Consulta

        public System.Data.DataSet ConsultaDs(string SQL, string usuario)
        {
            DataCOM oBanco = new DataCOM();
            if (usuario == "")
                usuario = "-99";
            oBanco.dbSQLDs(SQL,
                           "SELECT",
                           ref m_ParamRet,
                           ref m_LinhasAfetadas,
                           ref m_ds,
                           usuario,
                           this.m_iGesp);

            return m_ds;
        }//Consulta

        public bool ExecutarSQL(string SQL, string usuario)
        {
            m_sQry = SQL;

            Acesso oacesso = new Acesso();

            return oacesso.ExecutarDB(m_sQry,
                                     ref m_ParamRet,
                                     ref m_LinhasAfetadas,
                                     usuario,
                                     false,
                                     this.m_iGesp);
        }

        public bool ExecutarSQL_Homologacao(string SQL, string usuario)
        {
            // Returns false without running anything unless StringDeConexaoHomologacao exists and
            // has text.
            if (System.Configuration.ConfigurationManager.ConnectionStrings["StringDeConexaoHomologacao"] != null)
            {
                if (!System.Configuration.ConfigurationManager.ConnectionStrings["StringDeConexaoHomologacao"].ToString().Equals(""))
                {
                    m_sQry = SQL;

                    Acesso oacesso = new Acesso();
                    oacesso.AmbienteDeHomologacao = true;

                    // Unlike ExecutarSQL, the fifth argument here is the literal true, not
                    // m_iGesp.
                    return oacesso.ExecutarDB(m_sQry,
                                              ref m_ParamRet,
                                              ref m_LinhasAfetadas,
                                              usuario,
                                              true);
                }
            }

            return false;
        }

        /// <summary>
        /// DBNull.Value also yields an empty string, since its ToString is empty.
        /// </summary>
        public string IsNull(object value)
        {
            if (value == null)
                return "";
            else
                return value.ToString();
        }

        /// <summary>
        /// Non-empty text goes out unquoted and unchanged, e.g. "42" stays 42.
        /// </summary>
        protected internal static string TrataSQLInt(string str)
        {
            if ((String.IsNullOrEmpty(str)))
            {
                return "NULL";
            }
            return str;
        }

        /// <summary>
        /// The '\0' char means no value; a quote char becomes ''''.
        /// </summary>
        protected internal string TrataSQLChr(char str)
        {
            if ((str.Equals('\0')))
            {
                return "NULL";
            }
            else
            {
                return ("'" + str.ToString().Replace("'", "''") + "'");
            }
        }

        /// <summary>
        /// Quotes the text and doubles embedded quotes, so a'b becomes 'a''b'; an empty string also
        /// gives NULL.
        /// </summary>
        protected internal string TrataSQLStr(string str)
        {
            if ((string.IsNullOrEmpty(str)))
            {
                return "NULL";
            }
            else
            {
                return "'" + str.Replace("'", "''") + "'";
            }
        }

        /// <summary>
        /// Drops dots, then turns commas into dots, so "1.234,56" becomes 1234.56, left unquoted.
        /// </summary>
        protected internal static string TrataSQLValor(string str)
        {
            if ((string.IsNullOrEmpty(str)))
            {
                return "NULL";
            }
            return str.Replace(".", "").Replace(",", ".");
        }

        /// <summary>
        /// Trimmed and case-insensitive: " True " or "1" give 1, and any other text such as "yes"
        /// gives 0.
        /// </summary>
        protected internal static string TrataSQLBool(string str)
        {
            if ((string.IsNullOrEmpty(str)))
            {
                return "NULL";
            }
            else if (str.ToUpper().Trim().Equals("TRUE") || str.ToUpper().Trim().Equals("1"))
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Same conversion as TrataSQLValor: "10,5" gives 10.5.
        /// </summary>
        protected internal static string TrataSQLMoney(string str)
        {
            if ((string.IsNullOrEmpty(str)))
            {
                return "NULL";
            }
            return str.Replace(".", "").Replace(",", ".");
        }
    }
}
