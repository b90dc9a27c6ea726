using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Oracle's MODEL clause (spreadsheet-style cell computations) has no target counterpart;
    /// it is commented out with its EWI.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraModelClauseReplacer : BaseCommentOutEwiReplacer<OraModelClause, OraToSnowContext>
    {
        /// <summary>
        /// Every MODEL clause gets this one issue, whatever its contents.
        /// </summary>
        protected override IssueName IssueToApply(OraModelClause node, OraToSnowContext ctx) =>
            IssueName.N0190_MODEL_SPREADSHEET_ENGINE;
    }
}
