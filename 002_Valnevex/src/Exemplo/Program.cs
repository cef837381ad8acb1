// Exemplo de uso das bibliotecas ACCESSDB_NET_CS, TRATAERRO_NET_CS e Valnevex contra o banco do App.config.
using System;
using System.Collections;
using System.Data;
using ACCESSDB_NET_CS;
using Valnevex.Componentes;

namespace Exemplo
{
    public static class Program
    {
        public static void Main()
        {
            var consulta = new ClConsultaV2();
            var acesso = new Acesso();
            String paramRet = "", linhas = "";
            DataSet ds = new DataSet();

            // Dropping the table first lets the example be run again on the same database without
            // the CREATE failing on a table that already exists.
            consulta.ExecutarSQL("DROP TABLE IF EXISTS EXEMPLO_ITEM", "exemplo");
            consulta.ExecutarSQL("CREATE TABLE EXEMPLO_ITEM (EXEMPLO_ITEM_ID INTEGER PRIMARY KEY, PEDIDO_ID INTEGER, DESCRICAO TEXT, VALOR REAL)", "exemplo");
            // Three rows go to order 10 and one to order 20, so the sum below covers 2.5 + 12.9 +
            // 1.2 = 16.6 and the later delete touches order 10 only.
            acesso.ExecutarDB("INSERT INTO EXEMPLO_ITEM VALUES (1, 10, 'Caneta', 2.5), (2, 10, 'Caderno', 12.9), (3, 10, 'Lápis', 1.2), (4, 20, 'Borracha', 0.8)",
                ref paramRet, ref linhas, "exemplo");
            Console.WriteLine("Itens incluídos: " + linhas);

            Listar(consulta);

            String total = acesso.ExecutarDB_ComParametro("SELECT SUM(VALOR) FROM EXEMPLO_ITEM WHERE PEDIDO_ID = 10", ref paramRet, ref linhas, ref ds, "exemplo");
            Console.WriteLine("Total do pedido 10: " + total);

            // The printed text below describes this statement as removing order 10's items other
            // than ids 1 and 3; with the rows inserted above, that is item 2 alone.
            String sql = CadastroBasico<object>.ExcluirAuxiliarIds("10", "EXEMPLO_ITEM", "PEDIDO_ID", new ArrayList { 1, 3 });
            acesso.ExecutarDB(sql, ref paramRet, ref linhas, "exemplo");
            Console.WriteLine("Excluídos do pedido 10 (fora os itens 1 e 3): " + linhas);
            Listar(consulta);

            try
            {
                // EXEMPLO_INEXISTENTE is never created, so this call exercises the error path; any
                // exception is reduced to its message and Main still ends normally.
                consulta.Consulta("SELECT * FROM EXEMPLO_INEXISTENTE", "exemplo");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Erro tratado: " + ex.Message);
            }
        }

        static void Listar(ClConsultaV2 consulta)
        {
            DataTable tabela = consulta.Consulta("SELECT EXEMPLO_ITEM_ID, PEDIDO_ID, DESCRICAO, VALOR FROM EXEMPLO_ITEM ORDER BY EXEMPLO_ITEM_ID", "exemplo");
            foreach (DataRow linha in tabela.Rows)
                Console.WriteLine("  " + linha["EXEMPLO_ITEM_ID"] + " | " + linha["PEDIDO_ID"] + " | " + linha["DESCRICAO"] + " | " + linha["VALOR"]);
        }
    }
}
