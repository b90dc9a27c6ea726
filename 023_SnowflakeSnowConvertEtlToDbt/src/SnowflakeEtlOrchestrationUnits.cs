// Written for this build from their callers (the PowerCenter repository converter and mapping processor,
// the SSIS and DataStage runners, the orchestrator converters, the worklet converter), which the first commit does not hold:
// the Snowflake files of an ETL conversion, as ISnowflakeEtlOrchestrationUnit writes them.
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Constants;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>The procedure of one mapping or data flow, written as &lt;procedure&gt;.sql beside the orchestrators.</summary>
public record MappingProcedureSnowflakeUnit(string MappingProcedureName, string EtlFileName, string Script) : ISnowflakeEtlOrchestrationUnit
{
    public string FileName => MappingProcedureName + ".sql";
    public IEnumerable<string> PathParts => [];
    public string Content => Script;
    public string SourceFileName => EtlFileName;
}

/// <summary>A shared object (a mapplet or reusable procedure) written once under shared_objects.</summary>
public record SharedObjectSnowflakeUnit(string SharedObjectName, string SourceFileName, string Content) : ISnowflakeEtlOrchestrationUnit
{
    public string FileName => SharedObjectName + ".sql";
    public IEnumerable<string> PathParts => [EtlOutputDirectoryNames.SharedObjects];
}

/// <summary>The orchestrator of a workflow or package, written as &lt;name&gt;.sql.</summary>
public record SnowflakeEtlOrchestrator(string OrchestratorName, string SourceFileName, string Content) : ISnowflakeEtlOrchestrationUnit
{
    public string FileName => EtlNameUtilities.BuildSqlFileName(OrchestratorName);
    public IEnumerable<string> PathParts => [];
}

/// <summary>The reusable procedure of a worklet, written under reusable_orchestrators, where the output tracker records it.</summary>
public record ReusableSnowflakeOrchestrationUnit(string ProcedureName, string SourceFileName, string Content) : ISnowflakeEtlOrchestrationUnit
{
    public string FileName => ProcedureName + ".sql";
    public IEnumerable<string> PathParts => ["reusable_orchestrators"];
}

/// <summary>A shared object given as statements (a reusable filter UDF, a router or aggregator definition procedure),
/// printed as InfPcSharedObjectEmitter prints its own and written once under shared_objects.</summary>
public record SnowflakeAstStatUnit(string SharedObjectName, string SourceFileName, IReadOnlyList<ISqlStatement> Statements) : ISnowflakeEtlOrchestrationUnit
{
    public string FileName => SharedObjectName + ".sql";
    public IEnumerable<string> PathParts => [EtlOutputDirectoryNames.SharedObjects];
    public string Content => string.Join(Environment.NewLine, Statements.Select(InfPcSharedObjectEmitter.Print));
}
