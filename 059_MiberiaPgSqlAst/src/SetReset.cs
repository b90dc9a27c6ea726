/*
 * Set or Reset, where the 509 of Set matches PgActionKeywords.Set.
 */
namespace Miberia.Pg.Sql.Ast;

public enum SetReset { Set = 509, Reset = 816 }
