/*
 * Column property keywords ROWGUIDCOL, PERSISTED, SPARSE and HIDDEN, each valued by its Keyword
 * member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlPropertyKeywordEnum
    {
        Rowguidcol = Keyword.Rowguidcol,
        Persisted = Keyword.Persisted,
        Sparse = Keyword.Sparse,
        Hidden = Keyword.Hidden
    }
}
