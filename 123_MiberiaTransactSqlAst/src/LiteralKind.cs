/*
 * Lists literal kinds; its one member, NLiteral, has value zero.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum LiteralKind
    {
        NLiteral
    }
}
