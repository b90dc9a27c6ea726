/*
 * Query hint words; Loop is the literal 310, matching Loop in TSqlConcatLoopHashMergeRemote, while
 * the other members reuse Keyword values.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlQueryHintOptions
    {
        Hash = Keyword.Hash,
        Loop = 310,
        Merge = Keyword.Merge,
        Force = Keyword.Force,
        Join = Keyword.Join,
        Disable = Keyword.Disable,
        Externalpushdown = Keyword.Externalpushdown,
        Order = Keyword.Order
    }
}
