/*
 * Turns exceptions into user-facing messages and appends one line per error to a text log under
 * the application's base directory. Main first runs FazTipo over the exception message to pull out
 * a constraint or index name. FazTipo records in lDb whether it found one, and Main reads that
 * flag to decide whether to ask Mensagem for a message stored in the database. Mensagem uses the
 * connection given to the constructor, or, with the parameterless constructor, opens one from the
 * "StringDeConexao" setting.
 */
using System;
using System.IO;
using System.Data;
//Conectar SQL&ACCESS
using System.Data.SqlClient;
using System.Configuration;

namespace TRATAERRO_NET_CS
{
    public class ClTrataErro
    {
        private String AppPath;
        private SqlConnection lConn;
        /// <summary>
        /// Set by FazTipo to say whether the last message yielded a constraint or index name. Both
        /// Main overloads read it right after calling FazTipo, so that order must be kept.
        /// </summary>
        bool lDb = false;
        ////
        ////  Contrutor com conexão AD OFF
        ////
        public ClTrataErro(SqlConnection cConn)
        {
            this.lConn = cConn;
            this.AppPath = System.AppDomain.CurrentDomain.BaseDirectory;
        }

        ////
        ////  Contrutor com conexão AD ON
        ////
        public ClTrataErro()
        {
            this.AppPath = System.AppDomain.CurrentDomain.BaseDirectory;
        }
        /// <summary>
        /// Extracts a database object name from an SQL Server error text. In the newer format, the
        /// text after "constraint ", such as "\"FK_X\". ... column 'C'.", is cut at the next
        /// apostrophe and then at the double quote, giving FK_X. In the older format, "'FK_X'.
        /// ...", no double quote remains, so the inner Substring throws and the inner catch returns
        /// FK_X. Names starting with "IX_" are cut at the next apostrophe. After "REFERENCE", the
        /// text between the first pair of double quotes is taken. If nothing matches, the whole
        /// message is returned with lDb false.
        /// </summary>
        String FazTipo(String Desc)
        {
            try
            {
                Int32 iTam;
                // Procura pela string "Constraint"
                iTam = Desc.ToUpper().IndexOf("CONSTRAINT", 1);
                if (iTam == -1)
                {
                    //Procura por Indices "IX_"
                    iTam = Desc.ToUpper().IndexOf("IX_");
                    if (iTam != -1)
                    {
                        //Quebra o Texto no "'"
                        String[] VetSplit = Desc.Substring(Desc.ToUpper().IndexOf("IX_")).Split("'".ToCharArray());
                        //Corta a String no "'" (VetSplit(0))
                        if (VetSplit.Length != 0)
                        {
                            lDb = true;
                            return VetSplit[0].Trim().ToUpper();
                        }
                    }
                    // Procura pela string "REFERENCE"
                    iTam = Desc.ToUpper().IndexOf("REFERENCE", 1);
                    if (iTam != -1)
                    {
                        String[] VetSplit = Desc.Substring(Desc.ToUpper().IndexOf("REFERENCE")).Split("\"".ToCharArray());
                        //Corta a String no ""
                        if (VetSplit.Length > 1)
                        {
                            lDb = true;
                            return VetSplit[1].Trim().ToUpper();
                        }
                    }
                    lDb = false;
                    return Desc;
                }
                else
                {
                    //Retira Tudo até o "CONSTRAINT "
                    lDb = true;
                    // Skips the 10 letters of "CONSTRAINT" plus the character after them. lDb is
                    // already true at this point, so if a cut below fails, the outer catch returns
                    // the whole message and Main still looks that text up as a name.
                    String sTmp = Desc.Substring(iTam + 11, Desc.Length - (iTam + 11));
                    //Posiciona no Proximo "'"
                    iTam = sTmp.IndexOf("'", 1);
                    //Se possível Corta a String no "'"
                    String sTmp2 = sTmp.Substring(1, iTam - 1);
                    try
                    {
                        // Tratar o formato de log do SQL Server novo (SQL 2005+)
                        return sTmp2.Substring(0, sTmp2.IndexOf("\""));
                    }
                    catch (Exception)
                    { 
                        // Tratar o formato de log do SQL Server antigo (SQL 2000)
                        return sTmp2; 
                    }
                }
            }
            catch
            {
                // Any failure returns the original text unchanged.
                return Desc;
            }
        }
        /// <summary>
        /// Writes one Error entry to the Windows event log under the source "TRATAERRO_NET_CS".
        /// </summary>
        void GravaErroNT(String CodErro, String MSG)
        {
            //Grava Erro no Windows
            System.Diagnostics.EventLog elog = new System.Diagnostics.EventLog();
            //'Msg
            String sDesc;
            sDesc = "Msg Erro - > " + CodErro + "  " + MSG;
            elog.Source = "TRATAERRO_NET_CS";
            elog.WriteEntry(sDesc, System.Diagnostics.EventLogEntryType.Error);
            elog.Dispose();
        }

        void GravaErroDb(String CodErro, String MSG)
        {
            String cResult;

            cResult = "Data :" + System.DateTime.Now.ToShortDateString() + " Hora : " + System.DateTime.Now.ToShortTimeString() + " Msg Erro - > " + CodErro + "  " + MSG;
        }

        /// <summary>
        /// Appends one line with the current date and time, the code and the message to
        /// LogErro\LogErro.txt under the application's base directory, creating the folder first
        /// when it is missing.
        /// </summary>
        void GravaErroTexto(String CodErro, String MSG)
        {
            String cResult;
            cResult = "Data :" + System.DateTime.Now.ToShortDateString() + " Hora : " + System.DateTime.Now.ToShortTimeString() + " Msg Erro - > " + CodErro + "  " + MSG;

            String sPath = AppPath + "LogErro\\";
            if(!Directory.Exists(sPath))
                Directory.CreateDirectory(sPath);

            StreamWriter sw = new StreamWriter(sPath + "LogErro.txt", true);
            sw.WriteLine(cResult);
            sw.Close();
        }

        /// <summary>
        /// Every logged error gets the fixed code "1000".
        /// </summary>
        void RegistraErro(String Msg)
        {
            //' Grava em Texto
            GravaErroTexto("1000", Msg);
        }

        /// <summary>
        /// Builds the message for a failed SQL command. When a name was found, it returns the
        /// database message alone. Otherwise it returns the original text plus "--SQL--&gt;&gt;"
        /// and the SQL, with apostrophes turned into spaces. The log always gets the module, the
        /// exception source, the failing method name and the text with the SQL.
        /// </summary>
        public String Main(Exception Erro, String Modulo, String SQL)
        {
            String Gera;
            String sDesc;
            //Recupera Proprios Erros
            //Recupera Erros de DataBase
            String xMsgErrOrigem = Erro.Message;
            Gera = FazTipo(xMsgErrOrigem);

            if (lDb) { sDesc = Mensagem(Gera); } else  { sDesc = Gera;  }

            // Saved before the SQL is appended and the apostrophes are replaced, so a message
            // found in the database reaches the user as stored.
            String sDescOriginal = sDesc;

            //'Adiciona o SQL
            sDesc = sDesc + "\r\n --SQL-->>" + SQL;

            //Retira os apóstrofes do texto do erro
            sDesc = sDesc.Replace("'", " ");

            //'Registra Erro
            RegistraErro(Modulo + " :: " + Erro.Source.ToString() + " :: " + Erro.TargetSite.Name + " :: " + sDesc);
            //'
            //'Retorna Msg p/ usuario
            if (lDb) return sDescOriginal; else return sDesc;
        }

        /// <summary>
        /// Variant without SQL: the log line adds the stack trace, and the returned text always has
        /// its apostrophes replaced by spaces.
        /// </summary>
        public String Main(Exception Erro, String AppPathForm)
        {
            String Gera;
            String sDesc;

            String xMsgErrOrigem = Erro.Message;
            Gera = FazTipo(xMsgErrOrigem);

            if (lDb) { sDesc = Mensagem(Gera); } else { sDesc = Gera; }

            sDesc = sDesc.Replace("'", " ");

            //'Registra Erro
            RegistraErro(Erro.Source.ToString() + " :: " + Erro.TargetSite.Name + " :: " + sDesc + " :: " + Erro.StackTrace);

            return sDesc;
        }

        /// <summary>
        /// Looks up a message by calling the stored procedure "Sp_SYS_ConstrainsConsDS" with the
        /// name as a parameter, and returns the second column of the first row. No row gives an
        /// "OBS:" text ending with the name, and any exception returns the name itself.
        /// </summary>
        private String Mensagem(String NomeConstraint)
        {
            try
            {
                DataSet m_ds;
                //Procura no Banco
                SqlCommand cmd = new SqlCommand("Execute Sp_SYS_ConstrainsConsDS @NomeConstraint", this.lConn);
                cmd.Parameters.AddWithValue("@NomeConstraint", NomeConstraint);
                //Instancia o DataAdapter e configura o SelectCommand
                SqlDataAdapter adpt = new SqlDataAdapter();

                cmd.CommandType = CommandType.Text;
                adpt.SelectCommand = cmd;
                m_ds = new DataSet("GERAL");

                String Resp;
                // Connection is null here when no connection was given to the constructor.
                if (adpt.SelectCommand.Connection == null)
                {
                    //Se a conexão não foi preenchida, faz uso da String de Conexão
                    //que está no Arquivo de Configuração.
                    SqlConnection odb = new SqlConnection();
                    odb.ConnectionString = ConfigurationManager.ConnectionStrings["StringDeConexao"].ConnectionString;
                    odb.Open();
                    adpt.SelectCommand.Connection = odb;
                    adpt.Fill(m_ds, 0, 0, "GERAL");
                    odb.Close();
                }
                else
                {
                    //Senão faz Fill do Parâmetro e
                    //Armazena o TableName passado
                    adpt.Fill(m_ds, 0, 0, "GERAL");
                }

                if (m_ds.Tables[0].Rows.Count > 0)
                {
                    Resp = m_ds.Tables[0].Rows[0].ItemArray[1].ToString();
                }
                else
                {
                    Resp = "OBS: Mensagem não cadastrada no banco de dados --> " + NomeConstraint;
                }

                /*-- Libera os Recursos Utilizados --*/
                cmd.Dispose();
                adpt.Dispose();

                return Resp;
            }
            catch
            {
                return NomeConstraint;
            }
        }

    }

}
