using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Per-execution-group value and shape-kind tables for global script bindings.
/// Keys are the canonical global-state identifiers (see
/// GlobalVariableTransformVisitor.IsGlobalVarAssignmentKey).
/// </summary>
internal sealed record GlobalBindingPlan(
    IReadOnlyDictionary<string, BindingValueYaml> Values,
    IReadOnlyList<ScriptBindings> Kinds,
    IReadOnlySet<string> HoistedNames)
{
    /// <summary>
    /// A plan for groups that declare no globals (never-assigned script inputs
    /// still get value+kind entries).
    /// </summary>
    public static GlobalBindingPlan Empty { get; } = new(
        new Dictionary<string, BindingValueYaml>(StringComparer.Ordinal),
        Array.Empty<ScriptBindings>(),
        new HashSet<string>(StringComparer.Ordinal));
}
