namespace Servidor
{
    public static class ServidorTds
    {
        // A preencher: escuta TDS em 127.0.0.1:porta, em segundo plano.
        public static void Iniciar(int porta, string arquivoBanco) { }
    }
}
