/*
 * MERGE or SPLIT operation, each numerically equal to its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlSplitOrMerge
    {
        Merge = Keyword.Merge,
        Split = Keyword.Split
    }
}
