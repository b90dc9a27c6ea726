/*
 * Global or Local, with explicit values 232 and 302.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgGlobalOrLocalKeywords { Global = 232, Local = 302 }
