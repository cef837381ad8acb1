/*
 * Static helpers for the rest of the program: they read application settings, turn database values
 * (including DBNull) into display text for grids and trees, build SQL literal text, and show
 * messages and errors to the user. Most formatters map DBNull to an empty string or zero and
 * otherwise go through Convert or String.Format, so their output follows the current culture.
 * Several members read configuration on every access through getAppConfig, which yields an empty
 * string for a missing key. ShowError logs the exception and then hands its text to ShowMessage.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Configuration;
using System.Net;

namespace AssinaturaDigital_CyneLor
{
    public static class ClGeral
    {
        public static string m_sQry;

        /// <summary>
        /// Re-read from the Cliente setting on every access and compared without regard to case, so
        /// changing the setting needs no restart of this class; a missing setting gives "" and
        /// therefore false.
        /// </summary>
        public static bool m_isWelrovia
        {
            get
            {
                return getAppConfig("Cliente").ToUpper().Equals("WELROVIA");
            }
            set
            {

            }
        }
        /// <summary>
        /// Same check as m_isWelrovia but against its own client name; both can be false at once,
        /// and at most one can be true.
        /// </summary>
        public static bool m_isCyneLor
        {
            get
            {
                return getAppConfig("Cliente").ToUpper().Equals("SÃO LANRIZO");
            }
            set
            {

            }
        }
        public static string m_PortalAssinador
        {
            get
            {
                // Returns "" when the PortalAssinador key is absent, so callers see an empty
                // string rather than null.
                return getAppConfig("PortalAssinador"); //get from config
            }
            set
            {

            }
        }

        /// <summary>
        /// Maps a file extension to a numeric type id: the extension is lower-cased, stripped of
        /// its dot and trimmed, so "Report.DOCX" gives "docx" and then 2. Unlisted extensions, and
        /// names without one, fall to the default and get the same 17 as "txt"; no extension maps
        /// to 16.
        /// </summary>
        public static int getTipoDocumentoID(string filename)
        {
            switch (Path.GetExtension(filename).ToLower().Replace(".", "").Trim())
            {
                case "doc":
                    return 1;
                case "docx":
                    return 2;
                case "xls":
                    return 3;
                case "xlsx":
                    return 4;
                case "jpg":
                    return 5;
                case "jpeg":
                    return 6;
                case "gif":
                    return 7;
                case "png":
                    return 8;
                case "tif":
                    return 9;
                case "tiff":
                    return 10;
                case "ppt":
                    return 11;
                case "pptx":
                    return 12;
                case "wma":
                    return 13;
                case "mp3":
                    return 14;
                case "pdf":
                    return 15;
                case "txt":
                    return 17;
                default:
                    return 17;
            }
        }

        /// <summary>
        /// Resets colours on the given node and, through the recursive call, on every descendant at
        /// any depth, not just its direct children.
        /// </summary>
        public static void ClearBackgroud(TreeNode node)
        {
            node.BackColor = Color.Transparent;
            node.ForeColor = Color.Black;

            foreach (TreeNode n in node.Nodes)
            {
                n.BackColor = Color.Transparent;
                n.ForeColor = Color.Black;
                ClearBackgroud(n);
            }
        }

        public static string m_scSQ = "'";
        public static string m_scSpace = " , ";

        //Grid perform bind with object, but don't have text and number format control
        public static string GridBindDocumento(object nome, object complemento, object validade)
        {
            try
            {
                String rs = "";

                rs = IsNull(nome).Trim();
                if (!IsNull(complemento).Equals("")) rs += " - " + IsNull(complemento).Trim();

                if (!IsNull(validade).Equals(""))
                {
                    rs += " (validade até " + GridMidDt(validade) + ")";
                }
                return rs.Trim();
            }
            catch (Exception)
            {
                // Reached when, for example, validade is not convertible to a date inside
                // GridMidDt, so the row still shows at least the name.
                return IsNull(nome);
            }
        }
        public static string GridBindPasta(object codigo, object nome)
        {
            try
            {
                String rs = IsNull(codigo) + " - " + IsNull(nome);
                // Unlike the three-argument overload, this result is upper-cased.
                return rs.Trim().ToUpper();
            }
            catch (Exception)
            {
                return IsNull(codigo) + " - " + IsNull(nome);
            }
        }
        public static string GridBindPasta(object codigo, object nome, object chaveauxiliar)
        {
            try
            {
                String rs = IsNull(codigo) + " - " + IsNull(nome);
                // The third part is appended only when it is non-empty, so two values give "codigo
                // - nome" with no trailing dash.
                if (!IsNull(chaveauxiliar).Equals("")) rs += " - " + IsNull(chaveauxiliar);
                return rs.Trim();
            }
            catch (Exception)
            {
                return IsNull(codigo) + " - " + IsNull(nome);
            }
        }
        /// <summary>
        /// Only DBNull maps to ""; any other value is converted with ToString and trimmed, so "  x
        /// " becomes "x".
        /// </summary>
        public static string IsNull(object value)
        {
            if (DBNull.Value.Equals(value)) return "";
            else return value.ToString().Trim();
        }
        /// <summary>
        /// Blank values, meaning DBNull or text that is only whitespace, become qtd dashes, e.g.
        /// qtd 3 gives "---" and qtd 0 gives "". Other values are returned untrimmed, unlike
        /// IsNull.
        /// </summary>
        public static string IsNullComTraco(object value, int qtd)
        {
            if (DBNull.Value.Equals(value))
            {
                String result = "";
                for (int i = 0; i < qtd; i++)
                    result += "-";
                    return result;
            }
            else if (value.ToString().Trim().Equals(""))
            {
                String result = "";
                for (int i = 0; i < qtd; i++)
                    result += "-";
                return result;
            }
            else
                return value.ToString();
        }
        /// <summary>
        /// The space appended and then trimmed away leaves the same result as IsNull: trimmed text,
        /// or "" for DBNull.
        /// </summary>
        public static string IsNullComPonto(object value)
        {
            String rs = "";
            if (!DBNull.Value.Equals(value)) rs = value.ToString().Trim();
            rs += " ";
            return rs.Trim();
        }

        public static string toUpperFirstChar(string value)
        {
            // Lower-casing everything first means only the first letter and letters after a space
            // end up capitalised, e.g. "RUA DO PORTO" becomes "Rua Do Porto" before the
            // replacements below.
            char[] array = value.ToLower().ToCharArray();
            // Handle the first letter in the string.
            if (array.Length >= 1)
            {
                if (char.IsLower(array[0]))
                {
                    array[0] = char.ToUpper(array[0]);
                }
            }
            // Scan through the letters, checking for spaces.
            // ... Uppercase the lowercase letters following spaces.
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i - 1] == ' ')
                {
                    if (char.IsLower(array[i]))
                    {
                        array[i] = char.ToUpper(array[i]);
                    }
                }
            }

            string result = new string(array);
            // Connectives are lowered only when spaces surround them, so "Rua Do Porto" becomes
            // "Rua do Porto". A connective at the very start or end of the text keeps its capital.
            result = result.Replace(" Da ", " da ");
            result = result.Replace(" De ", " de ");
            result = result.Replace(" Das ", " das ");
            result = result.Replace(" Do ", " do ");
            result = result.Replace(" Dos ", " dos ");
            result = result.Replace(" A ", " a ");
            result = result.Replace(" E ", " e ");
            result = result.Replace(" O ", " o ");
            result = result.Replace(" Para ", " para ");
            result = result.Replace(" Em ", " em ");
            result = result.Replace(" No ", " no ");
            result = result.Replace(" Na ", " na ");
            result = result.Replace(" Ao ", " ao ");

            return result;
        }
        /// <summary>
        /// Left-pads with zeros up to tamanho: ("7", 2) gives "07". Text already at or over that
        /// length is returned unchanged, never cut.
        /// </summary>
        public static string CompletaZeros(String valor, int tamanho)
        {
            int iTamanho = valor.Length;
            if (valor.Length < tamanho)
            {
                for (int contador = 0; contador < (tamanho - iTamanho); contador++)
                    valor = "0" + valor;
            }
            return (valor);
        }
        /// <summary>
        /// Portuguese month names for 1 to 12; any other number gives "".
        /// </summary>
        public static string GetMonthName(int month)
        {
            switch (month)
            {
                case 1:
                    return "Janeiro";
                case 2:
                    return "Fevereiro";
                case 3:
                    return "Março";
                case 4:
                    return "Abril";
                case 5:
                    return "Maio";
                case 6:
                    return "Junho";
                case 7:
                    return "Julho";
                case 8:
                    return "Agosto";
                case 9:
                    return "Setembro";
                case 10:
                    return "Outubro";
                case 11:
                    return "Novembro";
                case 12:
                    return "Dezembro";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Formats as dd/MM/yyyy by padding day and month to two digits by hand, so the layout does
        /// not depend on the culture's date pattern; DBNull gives "".
        /// </summary>
        public static string GridMidDt(object data)
        {
            if (DBNull.Value.Equals(data)) return "";
            else
            {
                String rs = "";
                DateTime oDt = Convert.ToDateTime(data);
                rs = CompletaZeros(oDt.Day.ToString(), 2) + "/" + CompletaZeros(oDt.Month.ToString(), 2) + "/" + oDt.Year.ToString();
                return rs;
            }
        }
        /// <summary>
        /// Day, month, year, hour and minute on the 24-hour clock, e.g. hour 9 and minute 5 give
        /// "09:05" after the date.
        /// </summary>
        public static string GridMidDataHora(object data)
        {
            if (DBNull.Value.Equals(data)) return "";
            else
            {
                String rs = "";
                DateTime oDt = Convert.ToDateTime(data);
                rs = CompletaZeros(oDt.Day.ToString(), 2) + "/" + CompletaZeros(oDt.Month.ToString(), 2) + "/" + oDt.Year.ToString() + " " + CompletaZeros(oDt.Hour.ToString(), 2) + ":" + CompletaZeros(oDt.Minute.ToString(), 2);
                return rs;
            }
        }
        /// <summary>
        /// Time only, hours and minutes; the date part of the value is dropped.
        /// </summary>
        public static string GridMidDtHora(object data)
        {
            if (DBNull.Value.Equals(data)) return "";
            else
            {
                String rs = "";
                DateTime oDt = Convert.ToDateTime(data);
                rs = CompletaZeros(oDt.Hour.ToString(), 2) + ":" + CompletaZeros(oDt.Minute.ToString(), 2);
                return rs;
            }
        }
        /// <summary>
        /// Like GridMidDataHora but with seconds added, also padded to two digits.
        /// </summary>
        public static string GridMidData_e_Hora(object data)
        {
            if (DBNull.Value.Equals(data)) return "";
            else
            {
                String rs = "";
                DateTime oDt = Convert.ToDateTime(data);
                rs = CompletaZeros(oDt.Day.ToString(), 2) + "/" + CompletaZeros(oDt.Month.ToString(), 2) + "/" + oDt.Year.ToString() + " " + CompletaZeros(oDt.Hour.ToString(), 2) + ":" + CompletaZeros(oDt.Minute.ToString(), 2) + ":" + CompletaZeros(oDt.Second.ToString(), 2);
                return rs;
            }
        }
        /// <summary>
        /// Builds the day padded to two digits, then "de" and the month name from GetMonthName,
        /// then "de" and the year; Trim only affects the ends of the text.
        /// </summary>
        public static string GridMidDt_PorExtensoComAno(object data)
        {
            if (DBNull.Value.Equals(data)) return "";
            else
            {
                String rs = "";
                DateTime oDt = Convert.ToDateTime(data);
                rs = CompletaZeros(oDt.Day.ToString(), 2) + " ";
                rs += " de " + GetMonthName(oDt.Month);
                rs += " de " + oDt.Year.ToString();
                return rs.Trim();
            }
        }
        public static string GridMidValor(object value)
        {
            // The DBNull text is fixed with a comma decimal, while real values follow the current
            // culture's "n" format with its default two decimals.
            if (DBNull.Value.Equals(value)) return "0,00";
            else return String.Format("{0:n}", value);
        }
        public static string GridMidValorFourDecimals(object value)
        {
            if (DBNull.Value.Equals(value)) return "0,0000";
            else return String.Format("{0:n4}", value);
        }
        public static string GridMidValorFourDecimalsPorConfig(object value)
        {
            int qtdCasas = 4;
            // Number of decimals comes from QtdCasasDecimais: only the value 2 selects two
            // decimals; a missing setting or any other number keeps four, and non-numeric text
            // throws from Convert.ToInt16.
            if (!getAppConfig("QtdCasasDecimais").Equals("")) qtdCasas = Convert.ToInt16(getAppConfig("QtdCasasDecimais"));

            if (DBNull.Value.Equals(value))
                if (qtdCasas == 2) return "0,00";
                else return "0,0000";
            else
                if (qtdCasas == 2) return String.Format("{0:n2}", value);
            else return String.Format("{0:n4}", value);

        }
        /// <summary>
        /// Shared entry point for all settings reads; an empty key or a key missing from
        /// appSettings both give "", never null.
        /// </summary>
        public static string getAppConfig(string config)
        {
            if (!config.Equals(""))
            {
                if (ConfigurationSettings.AppSettings[config] != null)
                {
                    return ConfigurationSettings.AppSettings[config].ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// DBNull gives 0; anything else goes through Convert.ToInt32, which throws for text that
        /// is not a number.
        /// </summary>
        public static int GridMidInt(object value)
        {
            if (DBNull.Value.Equals(value)) return 0;
            else return Convert.ToInt32(value);
        }
        public static string GridMidIntComMilhar(object value)
        {
            // The cast needs a boxed int. The "0,0" pattern adds group separators, e.g. 1234567
            // gives "1.234.567" under a culture using dots for grouping, and always shows at least
            // two digits, so 5 gives "05".
            if (DBNull.Value.Equals(value)) return "0";
            else return String.Format("{0:0,0}", (int)value).ToString();
        }
        public static double GridMidDbl(object value)
        {
            if (DBNull.Value.Equals(value)) return 0;
            else return Convert.ToDouble(value);
        }
        public static Boolean GridChecked(object value)
        {
            if (DBNull.Value.Equals(value)) return false;
            else
            {
                // Matching is on trimmed, upper-cased text, so "sim", " s " and "true" all count
                // as checked; everything else, including "0" and "N", is false.
                switch (IsNull(value).Trim().ToUpper())
                {
                    case "1":
                        return true;
                    case "S":
                        return true;
                    case "SIM":
                        return true;
                    case "TRUE":
                        return true;
                    case "True":
                        return true;
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// Decides by the text of the quotient: under a culture whose decimal separator is a comma,
        /// 7/2 prints as "3,5" and is taken up to 4, while 6/2 prints as "3" and is rounded to 3.
        /// </summary>
        public static double Math_RoundUp(double valor1, double valor2)
        {
            try
            {
                double result = valor1 / valor2;
                string valorTexto = result.ToString();
                if (valorTexto.LastIndexOf(",") > -1)
                    return Math.Ceiling(valor1 / valor2);
                else
                    return Math.Round(valor1 / valor2);
            }
            catch
            {
                return Math.Round(valor1 / valor2);
            }
        }
        /// <summary>
        /// Keeps the text before the last comma, so 3.7 printed as "3,7" gives 3. Text without a
        /// comma is parsed whole; if that parse fails, the catch uses Convert.ToInt32 on the
        /// double, which rounds to the nearest integer and sends halves to the even one.
        /// </summary>
        public static int Math_RoundDown(double valor1)
        {
            try
            {
                string valorTexto = valor1.ToString();
                if (valorTexto.LastIndexOf(",") > -1)
                    return Convert.ToInt32(valorTexto.Substring(0, valorTexto.LastIndexOf(",")).Replace(",", "").Trim());
                else
                    return Convert.ToInt32(valorTexto);
            }
            catch (Exception)
            {
                return Convert.ToInt32(valor1);
            }
        }
        public static void ShowMessage(String msg, UserControls.Auxiliares.MsgBox.enTipo tipo)
        {
            try
            {
                // The message type chooses how MsgBox presents the text.
                UserControls.Auxiliares.MsgBox msgBox = new UserControls.Auxiliares.MsgBox();
                msgBox.ShowMessage(tipo, msg);
            }
            catch (Exception ex)
            {
                // The box itself failed: the error is logged and the text goes to the system box,
                // not to ShowError, which would come back here.
                new TRATAERRO_NET_CS.ClTrataErro().Main(ex, AppDomain.CurrentDomain.BaseDirectory);
                MessageBox.Show(msg);
            }
        }
        public static void ShowError(Exception ex)
        {
            try
            {
                // Logging failures are swallowed, and finally always shows the message, so the
                // user is told even when the log cannot be written.
                string ret = "";
                TRATAERRO_NET_CS.ClTrataErro cs = new TRATAERRO_NET_CS.ClTrataErro();
                ret = cs.Main(ex, AppDomain.CurrentDomain.BaseDirectory);
            }
            catch (Exception) { }
            finally
            {
                ShowMessage("Erro: " + ex.Message, UserControls.Auxiliares.MsgBox.enTipo.Error);
            }
        }
        /// <summary>
        /// Blank input becomes the SQL keyword NULL; any other text is returned as is, with no
        /// quoting or checking.
        /// </summary>
        public static string TrataSQLInt(string str)
        {
            if (String.IsNullOrEmpty(str))
                return "NULL";
            else
                return str;
        }
        /// <summary>
        /// The '\0' character stands for no value and becomes NULL; any other character is quoted,
        /// with a quote character doubled.
        /// </summary>
        public static string TrataSQLChr(char str)
        {
            if (str.Equals('\0'))
                return "NULL";
            else
                return m_scSQ + str.ToString().Replace("'", "''") + m_scSQ;
        }
        /// <summary>
        /// Wraps the text in single quotes and doubles each embedded quote, so O'Neil becomes
        /// 'O''Neil'; null or empty becomes NULL.
        /// </summary>
        public static string TrataSQLStr(string str)
        {
            if (String.IsNullOrEmpty(str))
                return "NULL";
            else
                return m_scSQ + str.Replace("'", "''") + m_scSQ;
        }
        /// <summary>
        /// Turns a number written with dot grouping and a comma decimal into SQL form: "1.234,56"
        /// becomes "1234.56".
        /// </summary>
        public static string TrataSQLValor(string str)
        {
            if (String.IsNullOrEmpty(str))
                return "NULL";
            else
                return str.Replace(".", "").Replace(",", ".");
        }
        /// <summary>
        /// Case and surrounding spaces are ignored; "true" or "1" give 1 and every other non-empty
        /// text gives 0.
        /// </summary>
        public static string TrataSQLBool(string str)
        {
            if (String.IsNullOrEmpty(str))
                return "NULL";
            else if (str.ToUpper().Trim().Equals("TRUE") || str.ToUpper().Trim().Equals("1"))
                return "1";
            else
                return "0";
        }
        public static string TrataSQLMoney(string str)
        {
            if (String.IsNullOrEmpty(str))
                return "NULL";
            else
            {
                // Same conversion as TrataSQLValor: group dots are removed and the decimal comma
                // becomes a dot.
                return str.Replace(".", "").Replace(",", ".");
            }
        }
        /// <summary>
        /// With opera true, the character at zero-based position i of the trimmed text is shifted
        /// up by 42 + i, since 40 + (i + 1) + 1 is 42 + i, so "AB" becomes the characters with
        /// codes 107 and 109. With opera false the same amount is subtracted, which reverses the
        /// shift. Both directions trim the input first.
        /// </summary>
        public static String Encrypt(String value, Boolean opera)
        {
            string result = "";
            string char1 = "";
            int resultInt = 0;
            if (opera)
            {
                for (int i = 0; i < value.Trim().Length; i++)
                {
                    char1 = value.Trim().Substring(i, 1);
                    resultInt = Microsoft.VisualBasic.Strings.Asc(char1) + 40 + (i + 1) + 1;
                    result += Microsoft.VisualBasic.Strings.Chr(resultInt).ToString();
                }
            }
            else
            {
                for (int i = 0; i < value.Trim().Length; i++)
                {
                    char1 = value.Trim().Substring(i, 1);
                    resultInt = Microsoft.VisualBasic.Strings.Asc(char1) - (40 + (i + 1) + 1);
                    result += Microsoft.VisualBasic.Strings.Chr(resultInt).ToString();
                }
            }
            return result;
        }

        public static String BindLink(String link)
        {
            // Encrypts first and HTML-encodes second; UBindLink undoes these steps in reverse
            // order with the same key, so the two must stay paired.
            return WebUtility.HtmlEncode(ACCESSDB_NET_CS.Criptografia.Criptografar(link, "LINK_KEY_PLACEHOLDER"));
        }
        public static String UBindLink(String link)
        {
            // HTML-decoding has to come before decryption, mirroring BindLink.
            return ACCESSDB_NET_CS.Criptografia.Descriptografar(WebUtility.HtmlDecode(link), "LINK_KEY_PLACEHOLDER");
        }
    }
}
