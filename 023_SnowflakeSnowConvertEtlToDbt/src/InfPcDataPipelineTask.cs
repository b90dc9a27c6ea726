using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// A PowerCenter session task that runs one mapping. Most of its metadata is set through init
/// properties, whose collection defaults are empty and never null.
/// </summary>
public class InfPcDataPipelineTask : InfPcOrchestratorTask, IDataPipelineTask
{
    public InfPcDataPipelineTask(
        string name,
        string folderName,
        string description,
        string mappingName,
        string orchestratorName,
        IReadOnlyList<EtlVariableReference>? preSessionAssignmentVariables = null)
        : base(name, folderName, orchestratorName)
    {
        Description = description;
        MappingName = mappingName;
        // A null list of pre-session references is stored as an empty array, so readers never need
        // a null check.
        PreSessionAssignmentVariables = preSessionAssignmentVariables ?? Array.Empty<EtlVariableReference>();
    }

    /// <summary>
    /// Platform-native task type on the assessment boundary: the PowerCenter type (<c>SESSION</c>).
    /// </summary>
    public override string PlatformTaskType => "SESSION";

    public string Description { get; }

    public string MappingName { get; }

    /// <summary>
    /// Typed variable references that the session reads before its first transformation runs.
    /// </summary>
    public IReadOnlyList<EtlVariableReference> PreSessionAssignmentVariables { get; }

    /// <summary>
    /// Set when variable-reference extraction failed and the parser fell back to an empty list.
    /// </summary>
    public bool VariableReferenceExtractionFailed { get; init; }

    /// <summary>
    /// Per-session connection overrides.
    /// </summary>
    public SessionConnectionOverrideInfo? ConnectionOverrideInfo { get; init; }

    /// <summary>
    /// This property is null when the session has no parameter file.
    /// </summary>
    public string? ParameterFileName { get; init; }

    /// <summary>
    /// Ordered names of the target instances of this session.
    /// </summary>
    public IReadOnlyList<string> OrderedTargetInstanceNames { get; init; } = Array.Empty<string>();

    /// <summary>
    /// The commands of this session.
    /// </summary>
    public IReadOnlyList<InfPcSessionCommand> SessionCommands { get; init; } = Array.Empty<InfPcSessionCommand>();

    /// <summary>
    /// Built-in <c>$...</c> references that the session reads, compared case-insensitively.
    /// </summary>
    public IReadOnlySet<string> ReferencedBuiltInVariables { get; init; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// This scope defaults to an empty string and is never null.
    /// </summary>
    public string SharedControlScope { get; init; } = string.Empty;

    /// <summary>
    /// Variable assignments applied in the workflow context when the session succeeds.
    /// </summary>
    public IReadOnlyList<InfPcPostSessionVariableAssignment> PostSessionSuccessAssignments { get; init; } = Array.Empty<InfPcPostSessionVariableAssignment>();

    /// <summary>
    /// Location seeds resolved for the session's sources and targets.
    /// </summary>
    public IReadOnlyList<SessionLocationSeed> SessionLocationSeeds { get; init; } = Array.Empty<SessionLocationSeed>();

    /// <summary>
    /// Source qualifier <see cref="SessionTransformationOverride"/> entries of the session.
    /// </summary>
    public IReadOnlyList<SessionTransformationOverride> SessionSqOverrides { get; init; } = Array.Empty<SessionTransformationOverride>();

    /// <summary>
    /// Target <see cref="SessionTransformationOverride"/> entries of the session.
    /// </summary>
    public IReadOnlyList<SessionTransformationOverride> SessionTargetOverrides { get; init; } = Array.Empty<SessionTransformationOverride>();

    /// <summary>
    /// Usages of the PowerCenter built-in function <c>SETVARIABLE($$var, expr)</c> in the session.
    /// Empty when the session has no <c>SETVARIABLE</c> calls.
    /// </summary>
    public IReadOnlyList<InfPowerCenter.Services.InfPcSetVariableUsage> SetVariableUsages { get; init; } = Array.Empty<InfPowerCenter.Services.InfPcSetVariableUsage>();
}
