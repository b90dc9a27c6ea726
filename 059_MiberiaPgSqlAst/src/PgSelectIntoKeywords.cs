/*
 * Temp and Temporary match PgActionKeywords, and Unlogged matches LoggedUnloggedKeyword, in value.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgSelectIntoKeywords { Temp = 553, Temporary = 555, Strict = 535, Unlogged = 855 }
