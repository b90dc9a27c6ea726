/*
 * In or Variadic choice, with explicit values 253 and 862.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgInOrVariadicKeywords { In = 253, Variadic = 862 }
