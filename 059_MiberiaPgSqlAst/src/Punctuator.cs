/*
 * DollarTag is implicitly 0, and LAST is 1, the count of members before it.
 */
namespace Miberia.Pg.Sql.Ast;

public enum Punctuator
{
    DollarTag,
    LAST
}
