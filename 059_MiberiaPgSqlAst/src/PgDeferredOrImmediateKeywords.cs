/*
 * Deferred or Immediate, with explicit values 151 and 250.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgDeferredOrImmediateKeywords { Deferred = 151, Immediate = 250 }
