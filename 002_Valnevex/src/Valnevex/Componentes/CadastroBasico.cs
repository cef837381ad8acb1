/*
 * Declares the insert, delete, update and query operations that a per-entity class must implement
 * for type T, each write paired with a method that builds its SQL. It adds static builders for
 * DELETE statements that prune child rows of a parent. The builders only return SQL text and run
 * nothing, so callers join it into larger batches.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Collections;

namespace Valnevex.Componentes
{
    //Classe Abstrata
    public abstract class CadastroBasico<T> : CadastroBase, ICadastroBasico<T>
    {
        //Metodos da Interface ICadastroBasico<T>
        public abstract bool Incluir(Collection<T> pObj, String usuario);
        public abstract string Incluir(T pObj, String usuario);
        protected internal abstract string IncluirSQL(T pObj);

        public abstract bool Excluir(Collection<T> pObj, String usuario);
        public abstract bool Excluir(T pObj, String usuario);
        protected internal abstract string ExcluirSQL(T pObj);

        public abstract bool Atualizar(Collection<T> pObj, String usuario);
        public abstract bool Atualizar(T pObj, String usuario);
        protected internal abstract string AtualizarSQL(T pObj);

        public abstract DataTable Consultar(string where, string sort, string top, String usuario);

        /// <summary>
        /// Exclui registros auxiliares que não estejam no vetor - param_id, tabela, coluna_id, arrIds
        /// </summary>
        public static string ExcluirAuxiliarIds(string param_id, string tabela, string coluna_id, ArrayList arrIds)
        {
            // Example: param_id "7", tabela "Item", coluna_id "Pedido_ID" and arrIds {3, 5} give
            // DELETE FROM Item WHERE Pedido_ID = 7 AND NOT Item_ID IN (3, 5). The key column is
            // always tabela + "_ID". Values are inserted as text without quoting.
            string m_sql = "";
            // With no ids the NOT IN clause is dropped, since SQL Server rejects an empty IN list,
            // so the statement deletes every row for param_id.
            if (arrIds.Count > 0)
            {
                string ids = "";
                for (int i = 0; i < arrIds.Count; i++)
                {
                    // The separator goes only between items, so {3, 5} yields "3, 5".
                    if (i > 0) { ids += ", "; }
                    ids += arrIds[i].ToString();
                }
                m_sql += @"
                    DELETE FROM " + tabela + @"
                    WHERE " + coluna_id + @" = " + param_id + @"
                    AND NOT " + tabela + @"_ID IN (
                    " + ids + @"
                    )";
            }
            else
            {
                m_sql += @"
                    DELETE FROM " + tabela + @"
                    WHERE " + coluna_id + @" = " + param_id + @"
                    ";
            }
            return m_sql;
        }
        /// <summary>
        /// Exclui registros auxiliares que não estejam no vetor - param_id, tabela, coluna_id, arrIds
        /// </summary>
        public static string ExcluirAuxiliarIds(string param_id, string tabela, string tabela_id,
            string coluna_id, ArrayList arrIds, string not_in)
        {
            // Works like the first overload, but tabela_id names the key column instead of tabela
            // + "_ID". not_in is appended verbatim in both branches, so it must begin with its own
            // connector, such as " AND ...". not_in must not be null, because Equals is called on
            // it.
            string m_sql = "";
            if (arrIds.Count > 0)
            {
                string ids = "";
                for (int i = 0; i < arrIds.Count; i++)
                {
                    if (i > 0) { ids += ", "; }
                    ids += arrIds[i].ToString();
                }
                m_sql += @"
                    DELETE FROM " + tabela + @"
                    WHERE " + coluna_id + @" = " + param_id + @"
                    AND NOT " + tabela_id + @" IN (
                    " + ids + @"
                    )";
                if (!not_in.Equals("")) m_sql += not_in;
            }
            else
            {
                m_sql += @"
                    DELETE FROM " + tabela + @"
                    WHERE " + coluna_id + @" = " + param_id + @"
                    ";
                if (!not_in.Equals("")) m_sql += not_in;
            }
            return m_sql;
        }

        public static string ExcluirAuxiliarIds(string param_id, string tabela,
            string coluna_id, ArrayList arrIds, string not_in)
        {
            // The key column is tabela + "_ID", as in the first overload, and not_in is appended
            // as in the second.
            string m_sql = "";
            if (arrIds.Count > 0)
            {
                string ids = "";
                for (int i = 0; i < arrIds.Count; i++)
                {
                    if (i > 0) { ids += ", "; }
                    ids += arrIds[i].ToString();
                }
                m_sql += @"
                    DELETE FROM " + tabela + @"
                    WHERE " + coluna_id + @" = " + param_id + @"
                    AND NOT " + tabela + @"_ID IN (
                    " + ids + @"
                    )";
                if (!not_in.Equals("")) m_sql += not_in;
            }
            else
            {
                m_sql += @"
                    DELETE FROM " + tabela + @"
                    WHERE " + coluna_id + @" = " + param_id + @"
                    ";
                if (!not_in.Equals("")) m_sql += not_in;
            }
            return m_sql;
        }
    }
}
