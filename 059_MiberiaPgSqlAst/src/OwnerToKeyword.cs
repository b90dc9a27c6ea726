/*
 * Role shortcuts with the same names and values as PgRoleSpecificationKeywords.
 */
namespace Miberia.Pg.Sql.Ast;

public enum OwnerToKeyword { Current_User = 131, Current_Role = 127, Session_User = 507 }
