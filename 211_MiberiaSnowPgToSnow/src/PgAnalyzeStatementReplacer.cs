/*
 * Plugs ANALYZE statements into BaseCommentOutEwiReplacer for the GP, Nz, Pg and RS to Snow
 * contracts. Every PgAnalyzeStatement gets the AnalyzeNotSupported issue, whatever its content or
 * context.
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
    public class PgAnalyzeStatementReplacer : BaseCommentOutEwiReplacer<PgAnalyzeStatement, PgToSnowContext>
    {
        protected override IssueName IssueToApply(PgAnalyzeStatement node, PgToSnowContext ctx)
        {
            return IssueName.AnalyzeNotSupported;
        }
    }
}
