/*
 * Holds the executable, arguments, working directory and environment for starting Python, and
 * converts them into a ShellProcess.
 */
using System.Collections.Generic;
using System.Text.Json;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

sealed record PythonLaunchSpec(
    string PythonExecutable,
    List<string> Arguments,
    string WorkingDirectory,
    Dictionary<string, string> Environment)
{
    /// <summary>
    /// Only shareConsole varies; the other trailing constructor arguments are fixed.
    /// </summary>
    public ShellProcess ToShellProcess(bool shareConsole = false) =>
        new(PythonExecutable, Arguments, WorkingDirectory, Environment,
            true, null, false, shareConsole);
}
