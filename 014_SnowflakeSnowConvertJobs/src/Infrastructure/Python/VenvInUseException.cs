namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

/// <summary>
/// A venv has to be rebuilt or extended, but live processes started from it still use it.
/// </summary>
public sealed class VenvInUseException : InvalidOperationException
{
    public VenvInUseException(string packageName, string venvPath, IReadOnlyList<int> holders, string? stopCommand, string reason)
        : base($"The {packageName} Python environment at {venvPath} has to be rebuilt or extended because {reason}, but running process(es) {string.Join(", ", holders)} were started from it.")
    {
        PackageName = packageName;
        VenvPath = venvPath;
        Holders = holders;
        StopCommand = stopCommand;
        Reason = reason;
    }

    public string PackageName { get; }

    public string VenvPath { get; }

    /// <summary>Ids of the live processes using the venv, in ascending order.</summary>
    public IReadOnlyList<int> Holders { get; }

    /// <summary>Command that stops them, or null when there is none.</summary>
    public string? StopCommand { get; }

    public string Reason { get; }

    /// <summary>
    /// The context of the DMG0076 error: package, path, reason, pids and what the user must do.
    /// </summary>
    public ValueTuple<string, object>[] ErrorContext =>
    [
        ("package", PackageName),
        ("path", VenvPath),
        ("reason", Reason),
        ("pids", string.Join(", ", Holders)),
        ("stopAction", StopCommand is null ? $"Stop process(es) {string.Join(", ", Holders)}" : $"Run '{StopCommand}'"),
    ];
}
