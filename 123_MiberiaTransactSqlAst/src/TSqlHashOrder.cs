/*
 * HASH or ORDER choice, each equal to its Keyword member's value.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlHashOrder
    {
        Hash = Keyword.Hash,
        Order = Keyword.Order
    }
}
