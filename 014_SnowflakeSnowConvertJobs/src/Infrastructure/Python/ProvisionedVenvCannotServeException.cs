namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

/// <summary>
/// A provisioned venv that was found but cannot serve the requested extras.
/// </summary>
public sealed class ProvisionedVenvCannotServeException : InvalidOperationException
{
    public ProvisionedVenvCannotServeException(
        string packageName,
        string venvPath,
        string reason,
        IReadOnlyList<string>? missingExtras = null)
        : base($"The Python environment for {packageName} at '{venvPath}' was provisioned outside scai and cannot serve this request: {reason}")
    {
        PackageName = packageName;
        VenvPath = venvPath;
        Reason = reason;
        MissingExtras = missingExtras ?? Array.Empty<string>();
    }

    public string PackageName { get; }

    public string VenvPath { get; }

    public string Reason { get; }

    /// <summary>
    /// Extras the venv cannot serve.
    /// </summary>
    /// <remarks>
    /// Rendered into <see cref="ErrorContext"/> as a comma-joined <c>missingExtras</c> value,
    /// and omitted — not rendered empty — when this is empty.
    /// </remarks>
    public IReadOnlyList<string> MissingExtras { get; }

    /// <summary>
    /// Context always carries package, path, reason and the SCAI_PYTHON_ENV_ROOT variable name;
    /// missingExtras is appended only when there are any.
    /// </summary>
    public ValueTuple<string, object>[] ErrorContext => [("package", PackageName), ("path", VenvPath), ("reason", Reason), ("envVar", "SCAI_PYTHON_ENV_ROOT"), .. MissingExtras.Count == 0 ? Array.Empty<(string, object)>() : new ValueTuple<string, object>[] { ("missingExtras", string.Join(",", MissingExtras)) }];
}
