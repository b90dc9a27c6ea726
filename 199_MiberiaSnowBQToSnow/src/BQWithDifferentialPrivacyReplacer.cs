using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.BQ.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Comment out the whole <code>WITH DIFFERENTIAL_PRIVACY</code> body with an EWI.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQWithDifferentialPrivacyReplacer : BaseCommentOutEwiReplacer<BQWithDifferentialPrivacyClause, BQToSnowContext>
{
    /// <summary>
    /// Every WITH DIFFERENTIAL_PRIVACY clause is commented out and marked with its issue, whatever
    /// its content.
    /// </summary>
    protected override IssueName IssueToApply(BQWithDifferentialPrivacyClause node, BQToSnowContext ctx)
    {
        return IssueName.WithDifferentialPrivacy;
    }
}
