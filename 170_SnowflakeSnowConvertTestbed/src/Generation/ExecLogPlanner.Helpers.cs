using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Generation;

internal sealed partial class ExecLogPlanner
{
    /// <summary>The kind of a call that varies one slot to the given candidate.</summary>
    internal static ExecCallKind VariationKind(ExecArg candidate) =>
        candidate.CaseCategory switch
        {
            ExecCaseCategory.Boundary => ExecCallKind.Boundary,
            ExecCaseCategory.NotFound => ExecCallKind.NotFound,
            _ => candidate.Source switch
            {
                ExecCandidateSource.BranchLiteral => ExecCallKind.BranchLiteral,
                ExecCandidateSource.NullArm => ExecCallKind.Null,
                _ => ExecCallKind.Sampled,
            },
        };

    /// <summary>The kind of the base call: a NULL-arm slot makes it a NULL call.</summary>
    private static ExecCallKind BaseKind(IReadOnlyList<ExecArg> slots) =>
        slots.Any(slot => slot.Source == ExecCandidateSource.NullArm)
            ? ExecCallKind.Null
            : ExecCallKind.Base;
}
