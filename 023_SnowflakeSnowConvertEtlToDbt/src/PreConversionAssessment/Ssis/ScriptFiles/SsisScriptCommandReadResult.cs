using System.Collections.Generic;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>
/// Result of parsing one SSIS script command file. Pairs the parsed
/// TestbedScriptCommand with any issues encountered while reading
/// the file.
/// </summary>
/// <param name="Command">The parsed script command.</param>
/// <param name="Issues">Issues observed during read.</param>
public sealed record SsisScriptCommandReadResult(
    TestbedScriptCommand Command,
    IReadOnlyList<TestbedScriptInputFileIssue> Issues
);
