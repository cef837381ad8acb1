namespace Servidor
{
    public static class ServidorSoap
    {
        // A preencher: escuta HTTP/SOAP em 127.0.0.1:porta, em segundo plano.
        public static void Iniciar(int porta, string arquivoBanco, string pastaDocumentos) { }
    }
}
