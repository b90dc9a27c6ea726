/*
 * Registers a BaseCommentOutEwiReplacer over PgNotValid nodes for the GP, Nz, Pg and RS to Snow
 * contracts, whose only customization is the issue it supplies.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgAddColumnTableConstraintReplacer : BaseCommentOutEwiReplacer<PgNotValid, PgToSnowContext>
    {
        /// <summary>
        /// No node or context check is made, so every PgNotValid this replacer reaches gets the
        /// same issue.
        /// </summary>
        protected override IssueName IssueToApply(PgNotValid node, PgToSnowContext ctx)
        {
            return IssueName.AddColumnTableConstraintNotValid;
        }
    }
}
