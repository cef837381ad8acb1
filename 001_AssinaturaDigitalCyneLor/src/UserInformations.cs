namespace AssinaturaDigital_CyneLor
{
    /// <summary>
    /// The signed-in user, set by frmLogin. An empty CORP_Pessoa_ID means an internal user; any
    /// other value is the supplier's person id.
    /// </summary>
    public static class UserInformations
    {
        public static string SEG_Usuario_ID = "";
        public static string CORP_Pessoa_ID = "";
        public static string Nome = "";
    }
}
