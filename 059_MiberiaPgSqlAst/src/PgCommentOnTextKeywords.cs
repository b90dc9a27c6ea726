/*
 * Configuration, Dictionary, Parser or Template, each pinned to an explicit integer.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgCommentOnTextKeywords { Configuration = 677, Dictionary = 691, Parser = 778, Template = 554 }
