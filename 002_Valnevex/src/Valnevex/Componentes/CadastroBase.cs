/*
 * Base class for data-access classes that build SQL text by hand. It gives them shared command
 * fields, helpers that turn string values into SQL literals, and fixed T-SQL transaction
 * fragments. Each literal helper maps null or empty input to the literal NULL, so callers can join
 * the result directly into INSERT or UPDATE text.
 */
using System;
using System.Data;

namespace Valnevex.Componentes
{
    //Classe Abstrata
    public abstract class CadastroBase
    {
        protected internal string m_sQry;
        protected internal string m_ParamRet;
        protected internal string m_LinhasAfetadas;
        protected internal DataSet m_ds;

        protected internal static string TrataSQLInt(string str)
        {
            if (string.IsNullOrEmpty(str)) { return "NULL"; } else { return str; }
        }

        protected internal string TrataSQLChr(char str)
        {
            // '\0' stands for no value. Any other character is quoted with apostrophes doubled, so
            // an apostrophe becomes four apostrophes.
            if (str.Equals('\0')) { return "NULL"; } else { return m_scSQ + str.ToString().Replace("'", "''") + m_scSQ; }
        }

        protected internal string TrataSQLStr(string str)
        {
            // Apostrophes are doubled inside the quotes, so O'Brien becomes 'O''Brien'.
            if (string.IsNullOrEmpty(str)) { return "NULL"; } else { return m_scSQ + str.Replace("'","''") + m_scSQ; }
        }

        /// <summary>
        /// Converts a number written with "." thousands separators and a "," decimal mark to SQL
        /// form, so "1.234,56" becomes 1234.56. TrataSQLMoney does the same.
        /// </summary>
        protected internal static string TrataSQLValor(string str)
        {
            if (string.IsNullOrEmpty(str)) { return "NULL"; }
            else { return str.Replace(".", "").Replace(",", "."); }
        }

        protected internal static string TrataSQLBool(string str)
        {
            // Trimmed "TRUE" or "1", in any letter case, gives 1; any other non-empty text gives
            // 0.
            if (string.IsNullOrEmpty(str)) { return "NULL"; }
            else if (str.ToUpper().Trim().Equals("TRUE") || str.ToUpper().Trim().Equals("1")) { return "1"; }
            else { return "0"; }
        }

        protected internal static string TrataSQLMoney(string str)
        {
            if (string.IsNullOrEmpty(str)) { return "NULL"; } else { return str.Replace(".", "").Replace(",", "."); }
        }

        protected internal static string Encriptar(string pTexto)
        {
            return CryptorEngine.Encrypt(pTexto);
        }

        public static Boolean GridChecked(Object value)
        {
            if (Convert.IsDBNull(value)) { return (false); }
            // DBNull gives false, but a plain null passes this check and throws at ToString.
            switch (value.ToString().Trim().ToUpper())
            {
                case "1": return (true);
                case "S": return (true);
                case "SIM": return (true);
                case "TRUE": return (true);
                default: return (false);
            }
        }

        protected internal string m_BeginTransaction = @"
                                                    BEGIN TRANSACTION
                                                    ";
        protected internal string m_TrataRollBack = @"
                                                    IF @@ERROR <> 0 BEGIN ROLLBACK TRANSACTION RETURN END 
                                                    ";
        protected internal string m_TrataCommit = @"
                                                    IF @@ERROR <> 0 BEGIN ROLLBACK TRANSACTION RETURN END ELSE COMMIT TRANSACTION
                                                    ";
        protected internal string m_Commit = @"
                                            COMMIT TRANSACTION
                                            ";

        protected internal string m_scSQ = "'";
        protected internal string m_scSpace = @"
                                                , ";
    }
}
