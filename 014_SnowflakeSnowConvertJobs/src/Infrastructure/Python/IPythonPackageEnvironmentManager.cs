namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

public interface IPythonPackageEnvironmentManager
{
    /// <summary>
    /// Setting force asks for setup even when an environment exists; onOutput receives setup output
    /// lines when supplied.
    /// </summary>
    Task SetupPythonEnvironmentAsync(
        bool force = false,
        bool noAutoUpdate = false,
        string? pipInstallExtraGroups = null,
        Action<string>? onOutput = null);

    /// <summary>
    /// Without a path argument the default environment's interpreter is resolved.
    /// </summary>
    string GetPythonExecutablePath(string? pythonEnvPath = null);

    /// <summary>
    /// Marks the shared venv as in use by the process <paramref name="pid"/>, so a concurrent
    /// <see cref="SetupPythonEnvironmentAsync"/> doesn't repair or recreate it while it is used.
    /// </summary>
    void HoldVenvFor(int pid);
}
