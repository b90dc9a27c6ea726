/*
 * Converts a SECURITY INVOKER or SECURITY DEFINER clause into an EXECUTE AS clause: INVOKER
 * becomes CALLER and DEFINER becomes OWNER. The class is exported for four source-dialect
 * pipelines.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgExternalSecurityReplacer
    : SingleReplaceAstDelegate<PgExternalSecurityClause, SfExecuteAsClause, PgToSnowContext>
{

    protected override SfExecuteAsClause? NewNode(PgExternalSecurityClause node, PgToSnowContext ctx)
    {
        // The cast on `Owner()` gives the switch arms a common type. Any other privilege yields
        // null.
        var secuity = node.SecurityClause.SecurityPrivilege switch
        {
            SqlSecurityInvoker => Sf.Caller(),
            SqlSecurityDefiner => Sf.Owner() as SfCallerOrOwner,
            _ => null
        };

        // With no recognised privilege, no EXECUTE AS clause is built and null is returned.
        if (secuity is null)
        {
            return null;
        }
        else
        {
            return Sf.ExecuteAsClause(secuity);
        }
    }
}
