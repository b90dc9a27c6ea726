/*
 * Comments out the UNLOGGED table scope and attaches an UnloggedTableNotSupported issue, for the
 * GP, Pg and Nz conversions. Only the issue is chosen here. IsApplicable is not overridden, so
 * which nodes are selected is left to the base type.
 */
using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Comments out all PgUnloggedTableScope nodes
    /// container for UNLOGGED keyword
    /// </summary>
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgUnloggedTableScopeReplacer : BaseCommentOutEwiReplacer<PgUnloggedTableScope, PgToSnowContext>
    {
        protected override IssueName IssueToApply(PgUnloggedTableScope node, PgToSnowContext ctx)
        {
            // The same issue is returned for every node, whatever the node or context holds.
            return IssueName.UnloggedTableNotSupported;
        }
    }
}
