/*
 * Oid plus the Reg types, which run consecutively from 800 to 810 in declared alphabetical order.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgObjectIdentifierTypeKeywords
{
    Oid = 772, Regclass = 800, Regcollation = 801, Regconfig = 802, Regdictionary = 803, Regnamespace = 804, Regoper = 805, Regoperator = 806, Regproc = 807, Regprocedure = 808,
    Regrole = 809, Regtype = 810
}
