/*
 * Holds what ShrinkDedupAndRender produces: artifacts ordered as query models, macro-call models,
 * then other artifacts; the collected file format scripts and synthetic variables; whether the
 * shrinker ran; and transformation-to-model pairs.
 */
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public sealed class DbtCompilationResult
{
    /// <summary>
    /// The lists are stored by reference, not copied.
    /// </summary>
    public DbtCompilationResult(List<IDbtArtifact> artifacts, List<string> fileFormatScripts, List<EtlVariableDefinition> syntheticVariables, bool shrinkerRan, IReadOnlyList<DbtStageModel>? stageModels = null)
    {
        Artifacts = artifacts;
        FileFormatScripts = fileFormatScripts;
        SyntheticVariables = syntheticVariables;
        ShrinkerRan = shrinkerRan;
        // A null stageModels becomes an empty array, so StageModels is never null.
        StageModels = stageModels ?? Array.Empty<DbtStageModel>();
    }

    public List<IDbtArtifact> Artifacts { get; }
    public List<string> FileFormatScripts { get; }
    public List<EtlVariableDefinition> SyntheticVariables { get; }
    public bool ShrinkerRan { get; }
    public IReadOnlyList<DbtStageModel> StageModels { get; }
}
