/*
 * First or Last, with explicit values 211 and 289.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgFirstOrLastKeywords { First = 211, Last = 289 }
