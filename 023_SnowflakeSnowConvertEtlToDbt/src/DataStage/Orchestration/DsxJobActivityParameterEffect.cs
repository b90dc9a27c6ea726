using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

/// <summary>
/// The statically-resolved result of applying one activity's parameter bindings: value-file
/// selections and field overrides, plus the bindings that could not be resolved statically
/// (non-literal expressions, and targets naming nothing the parameter set declares).
/// </summary>
public record DsxJobActivityParameterEffect(
  IReadOnlyList<DsxValueFileSelection> SelectedValueFiles,
  IReadOnlyList<DsxFieldAssignment> FieldOverrides,
  IReadOnlyList<DsxJobActivityParameterBinding> UnsupportedBindings)
{
  /// <summary>
  /// Empty only when all three lists are empty; unsupported bindings alone still count as an effect
  /// worth reporting.
  /// </summary>
  public bool IsEmpty => SelectedValueFiles.Count == 0 && FieldOverrides.Count == 0
    && UnsupportedBindings.Count == 0;
}
