/*
 * Dot and DoubleDot are fixed at 3 and 5; the default, zero, matches neither.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum DotDoubleDotOperator {
        Dot = 3,
        DoubleDot = 5,
    }
}
