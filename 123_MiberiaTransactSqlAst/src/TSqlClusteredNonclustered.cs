/*
 * CLUSTERED or NONCLUSTERED choice, each equal to its Keyword value.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlClusteredNonclustered
    {
        Clustered = Keyword.Clustered,
        Nonclustered = Keyword.Nonclustered
    }
}
