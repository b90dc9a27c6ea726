/*
 * The With and Without keywords as an enumeration with explicit integer values.
 */
namespace Miberia.GP.Sql.Ast;

public enum WithWithoutKeyword
{
    With = 631,
    Without = 633,
}
