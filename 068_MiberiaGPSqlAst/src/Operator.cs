/*
 * Enumeration with no operators of its own; LAST = 0 is its only member.
 */
namespace Miberia.GP.Sql.Ast;

public enum Operator
{
    LAST = 0,
}
