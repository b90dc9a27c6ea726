/*
 * Same three names and values as OwnerToKeyword, though declared as a separate type.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgRoleSpecificationKeywords { Current_User = 131, Current_Role = 127, Session_User = 507 }
