/*
 * False, True or Unknown, where the 598 of Unknown matches PgPseudoTypeKeywords.Unknown.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgPredicateKeywords { False = 205, True = 586, Unknown = 598 }
