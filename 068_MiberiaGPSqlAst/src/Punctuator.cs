/*
 * Enumeration with no punctuators of its own; LAST = 0 is its only member.
 */
namespace Miberia.GP.Sql.Ast;

public enum Punctuator
{
    LAST = 0,
}
