/*
 * Delete or Preserve as a two-member choice with explicit values.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgDeleteOrPreserveKeywords { Delete = 155, Preserve = 433 }
