/*
 * Numbered implicitly from 0 to 5, so value 2 is LessThan here but GreaterThan in ExcludeOperator.
 */
namespace Miberia.Pg.Sql.Ast;

public enum UsingOperator { Different, Equal, LessThan, GreaterThan, LtEquals, GtEquals }
