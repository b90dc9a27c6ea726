/*
 * After or Before as two explicit values, 8 and 36.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgAfterOrBeforeKeywords { After = 8, Before = 36 }
