/*
 * Three literal forms numbered implicitly 0 to 2, so the default value is EStringLiteral.
 */
namespace Miberia.Pg.Sql.Ast;

public enum LiteralKind
{
    EStringLiteral,
    DollarString,
    BitString
}
