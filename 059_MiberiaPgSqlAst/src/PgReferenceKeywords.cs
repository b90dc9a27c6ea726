/*
 * Backward or Forward, with explicit values 663 and 712.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgReferenceKeywords { Backward = 663, Forward = 712 }
