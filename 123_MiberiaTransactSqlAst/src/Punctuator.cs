/*
 * Punctuator has a single member, LAST, whose value is zero.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum Punctuator
    {
        LAST = 0
    }
}
