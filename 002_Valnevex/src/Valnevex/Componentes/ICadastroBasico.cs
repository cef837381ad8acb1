/*
 * Contract for batch insert, update and delete of T objects on behalf of a given user, each
 * reporting success.
 */
using System.Collections.ObjectModel;

namespace Valnevex.Componentes
{
    internal interface ICadastroBasico<T>
    {
        bool Atualizar(Collection<T> pObj, string usuario);

        bool Excluir(Collection<T> pObj, string usuario);

        bool Incluir(Collection<T> pObj, string usuario);
    }
}
