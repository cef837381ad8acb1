// Stand-in, not the real servers: one loopback program that replaces the SQL Server (TDS 7.4 over
// SQLite, ServidorTds.cs) and the two contracts SOAP web services (ServidorSoap.cs), both over one
// SQLite file kept in the working folder given on the command line.
// Use: Servidor <porta SQL> <porta HTTP> <pasta de trabalho>
using System;
using System.IO;
using System.Threading;

namespace Servidor
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int portaSql = int.Parse(args[0]);
            int portaHttp = int.Parse(args[1]);
            string pasta = Path.GetFullPath(args[2]);
            Directory.CreateDirectory(pasta);
            string banco = Path.Combine(pasta, "banco.db");
            Amostra.Preparar(pasta, banco);
            ServidorTds.Iniciar(portaSql, banco);
            ServidorSoap.Iniciar(portaHttp, banco, Path.Combine(pasta, "documentos"));
            Console.WriteLine("Servidor pronto: SQL 127.0.0.1," + portaSql + " HTTP 127.0.0.1:" + portaHttp);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
