/*
 * Two-member choice, All or User, each fixed to an explicit integer value.
 */
namespace Miberia.Pg.Sql.Ast;

public enum AllUserKeyword { All = 9, User = 608 };
