using Snowflake.SnowConvert.Testing.Seed.Services;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// Loads the executed-routine coverage index from a source query log.
/// </summary>
internal interface IExecLogCoverageReader
{
    /// <summary>
    /// Extracts an <see cref="ExecLogCoverageIndex"/> from an execution log file.
    /// </summary>
    ExecLogCoverageIndex Load(string executionLogPath);
}
