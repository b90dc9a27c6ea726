/*
 * Role attributes and their No-prefixed opposites, each a separate member with its own explicit
 * value; none of the values is a power of two.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgCreateUserKeywords
{
    Bypassrls = 669, Createdb = 681, Createrole = 682, Createuser = 683, Inherit = 723, Login = 742, Nobypassrls = 759, Nocreatedb = 760, Nocreaterole = 761, Nocreateuser = 762,
    Noinherit = 763, Nologin = 764, Noreplication = 765, Nosuperuser = 766, Replication = 814, Superuser = 844
}
