/*
 * Both spellings are kept as separate members with unrelated values, 651 and 13.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgAnalyseOrAnalyzeKeywords { Analyse = 651, Analyze = 13 }
