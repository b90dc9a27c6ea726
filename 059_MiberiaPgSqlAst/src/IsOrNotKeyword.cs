/*
 * Isnull or Notnull as a two-value choice with explicit integers 731 and 769.
 */
namespace Miberia.Pg.Sql.Ast;

public enum IsOrNotKeyword { Isnull = 731, Notnull = 769 }
