/*
 * Combination hints; Loop is the literal 310, while the other members use Keyword values.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlConcatLoopHashMergeRemote
    {
        Concat = Keyword.Concat,
        Loop = 310,
        Hash = Keyword.Hash,
        Merge = Keyword.Merge,
        Remote = Keyword.Remote
    }
}
