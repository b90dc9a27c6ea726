/*
 * Logged or Unlogged choice, each pinned to its own explicit integer value.
 */
namespace Miberia.Pg.Sql.Ast;

public enum LoggedUnloggedKeyword { Logged = 741, Unlogged = 855 }
