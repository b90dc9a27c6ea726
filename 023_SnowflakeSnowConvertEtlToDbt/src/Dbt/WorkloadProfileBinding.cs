using Snowflake.SnowConvert.EtlToDbt.Bindings;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Workload-level profile metadata carried alongside a <see cref="WorkloadProfileBuilderResult"/>
/// so external consumers (e.g., the testbed) can render warnings about binding/profile validation
/// outside of the in-process Console output printed by the converter.
/// </summary>
/// <param name="Binding">
/// Resolved binding (output entries, profile name slug, etc.). Mirrors what the converter logs to
/// the console at the end of a CLI run; <see langword="null"/> when no <c>--output-bindings</c>
/// file was supplied or when the file could not be loaded.
/// </param>
/// <param name="User">Snowflake user resolved for the dbt profile target, or <see langword="null"/> when not set.</param>
/// <param name="ValidationError">
/// Non-null when binding/profile validation failed (profile name does not match the SSIS package
/// name, or the SSIS package name has no matching <c>projects:</c> entry in the bindings file).
/// The converter aborts when this is set; the value is exposed so consumers can warn without
/// having to reproduce the validation logic.
/// </param>
public sealed record WorkloadProfileBinding(
    DbtBindingResolution Binding,
    string User,
    DbtOutputBindingsValidationError ValidationError)
{
    /// <summary>
    /// Instance returned when no binding/profile information is in scope (e.g., not converting a package workload).
    /// All members are <see langword="null"/>
    /// </summary>
    public static WorkloadProfileBinding None { get; } = new(null, null, null);
}
