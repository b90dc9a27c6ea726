/*
 * Bundles, for one scope, the chosen value files, the field assignments and the unsupported
 * bindings; UsesOwnScope is true only when at least one assignment exists.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

public record DsxActivityParameterPlan(
    string Scope,
    IReadOnlyList<DsxValueFileSelection> SelectedValueFiles,
    IReadOnlyList<DsxFieldAssignment> Assignments,
    IReadOnlyList<DsxJobActivityParameterBinding> UnsupportedBindings
)
{
    public bool UsesOwnScope => Assignments.Count > 0;
}
