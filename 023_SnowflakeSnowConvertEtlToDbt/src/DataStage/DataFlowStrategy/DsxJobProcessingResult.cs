using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataFlowStrategy;

/// <summary>
/// Immutable package returned by each strategy's <see cref="IDsxDataFlowStrategy.ProcessJob"/>.
/// Callers inspect which artifact set is populated rather than reading optional fields.
/// </summary>
public sealed class DsxJobProcessingResult
{
    /// <summary>
    /// The private constructor restricts creation to FromDbt and FromSnowflakeScript, so at most
    /// one of IsDbtProject and IsSnowflakeScript is true.
    /// </summary>
    private DsxJobProcessingResult() { }

    public EtlDbtProjectContents? DbtArtifacts { get; init; }

    /// <summary>
    /// File format scripts generated during dbt compilation.
    /// </summary>
    public IReadOnlyCollection<string> FileFormatScripts { get; init; } = [];

    /// <summary>
    /// Stage models generated during dbt compilation.
    /// </summary>
    public IReadOnlyList<DbtStageModel> StageModels { get; init; } = [];

    /// <summary>
    /// Set only by FromSnowflakeScript; a dbt result leaves it null and keeps the empty
    /// FileFormatScripts and StageModels defaults unless overwritten.
    /// </summary>
    public ISqlStatement? SnowflakeScriptBody { get; init; }

    public bool IsDbtProject => DbtArtifacts != null;
    public bool IsSnowflakeScript => SnowflakeScriptBody != null;

    public static DsxJobProcessingResult FromDbt(
        EtlDbtProjectContents artifacts,
        IReadOnlyCollection<string> fileFormatScripts,
        IReadOnlyList<DbtStageModel> stageModels)
        => new()
        {
            DbtArtifacts = artifacts,
            FileFormatScripts = fileFormatScripts,
            StageModels = stageModels,
        };

    public static DsxJobProcessingResult FromSnowflakeScript(ISqlStatement body)
        => new() { SnowflakeScriptBody = body };
}
