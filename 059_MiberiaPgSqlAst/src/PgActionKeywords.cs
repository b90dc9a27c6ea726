/*
 * Six action keywords, where Temp and Temporary are distinct members with different values.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgActionKeywords { Connect = 101, Create = 119, Set = 509, Temp = 553, Temporary = 555, Truncate = 587 }
