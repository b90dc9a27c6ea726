// Written for this build: the orchestration output unit (one Snowflake file of an ETL orchestration)
// that the converters return and ISnowflakeEtlOrchestrationUnitWriter writes, which the first commit
// does not hold; its members are those of its implementation AgentJobOrchestrationUnit that callers read.
namespace Snowflake.SnowConvert.EtlToDbt;

public interface ISnowflakeEtlOrchestrationUnit
{
    /// <summary>The file name the unit is written under.</summary>
    string FileName { get; }

    /// <summary>The folders, under the output folder, that hold the file.</summary>
    IEnumerable<string> PathParts { get; }

    /// <summary>The file's text.</summary>
    string Content { get; }

    /// <summary>The ETL source file the unit comes from.</summary>
    string SourceFileName { get; }
}
