#nullable disable
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// <para>
/// BQ - Sets parameters of Differential Privacy queries.
/// SNOW - No parameters can be set. Comment out and raise an EWI.
/// </para>
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQContributionBoundsPerGroupReplacer : BaseCommentOutEwiReplacer<SqlNamedArgument, BQToSnowContext>
{
    /// <summary>
    /// Matched ignoring case; the base class comments out the argument and attaches the
    /// differential privacy issue.
    /// </summary>
    private const string ContributionBoundsPerGroup = "CONTRIBUTION_BOUNDS_PER_GROUP";

    protected override bool IsApplicable(SqlNamedArgument node, BQToSnowContext context)
    {
        return node.ParameterName.GetName(NameFormat.SimpleQualified).Equals(ContributionBoundsPerGroup, StringComparison.OrdinalIgnoreCase);
    }

    protected override IssueName IssueToApply(SqlNamedArgument node, BQToSnowContext ctx) => IssueName.NoDifferentialPrivacy;
}
