/*
 * Cross and Outer carry explicit values; the default, zero, matches neither member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum CrossOrOuter {
        Cross = 120,
        Outer = 400,
    }
}
