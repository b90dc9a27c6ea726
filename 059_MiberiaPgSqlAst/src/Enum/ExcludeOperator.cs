/*
 * Operators numbered implicitly by declaration order, from Different at 0 through Overlap at 6.
 */
namespace Miberia.Pg.Sql.Ast.Enum;

public enum ExcludeOperator { Different, Equal, GreaterThan, GtEquals, LessThan, LtEquals, Overlap }
