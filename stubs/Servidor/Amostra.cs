// Stand-in sample data for the contracts web services (see ServidorSoap.cs) and the SQL Server (see
// ServidorTds.cs): creates their tables and rows from dados/amostra.sql on a new banco.db and copies the sample documents (dados/*.pdf)
// into the documents folder.
using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace Servidor
{
    public static class Amostra
    {
        public static void Preparar(string pasta, string arquivoBanco)
        {
            string dados = Path.Combine(AppContext.BaseDirectory, "dados");
            string documentos = Path.Combine(pasta, "documentos");
            Directory.CreateDirectory(documentos);
            foreach (string arquivo in Directory.GetFiles(dados, "*.pdf"))
            {
                string destino = Path.Combine(documentos, Path.GetFileName(arquivo));
                if (!File.Exists(destino)) File.Copy(arquivo, destino);
            }
            using (var con = new SqliteConnection("Data Source=" + arquivoBanco))
            {
                con.Open();
                var cmd = con.CreateCommand();
                cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE name = 'ws_usuario'";
                if ((long)cmd.ExecuteScalar() > 0) return;
                cmd.CommandText = File.ReadAllText(Path.Combine(dados, "amostra.sql"));
                cmd.ExecuteNonQuery();
            }
        }
    }
}
