using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>The generator variables a value has to speak to, and the workbook's shape.</summary>
public sealed record SsisScriptValueScope(
    string? FileVariable,
    string? SubfolderVariable,
    string RowVariable,
    bool HeaderRow,
    string? FirstColumn,
    string? MatchVariable,
    string? JsonVariable,
    IReadOnlyList<TestbedScriptJsonMember>? JsonMembers);
