/*
 * Unsafe, Safe or Restricted, with values that decrease in declared order: 856, 821, 817.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgParallelKeywords { Unsafe = 856, Safe = 821, Restricted = 817 }
