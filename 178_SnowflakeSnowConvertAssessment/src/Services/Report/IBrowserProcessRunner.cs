using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.Report;

/// <summary>
/// Runs a browser executable with arguments, bounded by a timeout.
/// </summary>
internal interface IBrowserProcessRunner
{
    /// <summary>
    /// Runs the executable once with the given arguments and returns its result; the timeout bounds
    /// how long the run may take.
    /// </summary>
    BrowserProcessResult Run(string executable, IReadOnlyList<string> arguments, TimeSpan timeout);
}
