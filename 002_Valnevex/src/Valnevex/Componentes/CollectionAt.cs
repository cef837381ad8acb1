/*
 * Holds one string key and one string value as a pair, with plain get and set access.
 */
using System;
using System.Security.Cryptography;

namespace Valnevex.Componentes
{
    public class CollectionAt
    {
        private String m_chave;
        private String m_valor;

        public string Chave
        {
            set { m_chave = value; }
            get { return m_chave; }
        }

        public string Valor
        {
            set { m_valor = value; }
            get { return m_valor; }
        }

    }
}
