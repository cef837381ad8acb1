namespace Servidor
{
    public static class Amostra
    {
        // A preencher: cria o banco com os dados de amostra e copia os documentos, se faltarem.
        public static void Preparar(string pasta, string arquivoBanco) { }
    }
}
