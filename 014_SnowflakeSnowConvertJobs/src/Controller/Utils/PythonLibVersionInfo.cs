namespace Snowflake.SnowConvert.Jobs.Controller.Utils;

/// <summary>
/// Observability view of the Python code processor dependency versions. Two sides per package:
/// <see cref="Installed"/> is what is actually present in the Python venv (via pip show, same
/// values <c>tof --version</c> reports), <see cref="Expected"/> is what this build intends
/// (lockfile pin for SCU; resolved PEP 508 specifier for the runners — "latest" in the dev
/// channel, "X.Y.Z" in prod). "Not installed yet" is expected on first launch before snowstart
/// runs, so it renders as friendly hint text rather than an error.
/// </summary>
public sealed record PythonLibVersionInfo(
    string SnowflakeCodeUnitRegistry,
    PythonLibVersion DataMigrationOrchestrator,
    PythonLibVersion DataExchangeAgent);

/// <summary>
/// Installed-vs-expected version of one Python dependency. See
/// <see cref="PythonLibVersionInfo"/> for per-side semantics.
/// </summary>
public sealed record PythonLibVersion(string? Installed, string? Expected)
{
    /// <summary>
    /// "(not installed)" sentinel for the installed side. Kept wire-compatible with the scat
    /// server path (it emits the same string).
    /// </summary>
    public const string NotInstalled = "(not installed)";

    /// <summary>
    /// Copy-friendly version: the installed version when present (what <c>tof --version</c>
    /// reports), else the expected spec, else "(not installed)". Single visible value where the
    /// UI has only one slot.
    /// </summary>
    public string Version => Installed ?? Expected ?? NotInstalled;

    /// <summary>
    /// Two-slot display string ("installed (expected …)"), collapsing to whichever side speaks
    /// and annotating the not-installed-yet state instead of showing a raw placeholder.
    /// Case-insensitive comparison: .NET version builds embed lowercase SHAs, PyPI versions don't.
    /// </summary>
    public string Display => (Installed, Expected) switch
    {
        ({ } installed, { } expected) when string.Equals(installed, expected, StringComparison.OrdinalIgnoreCase) =>
            installed,
        ({ } installed, { } expected) => $"{installed} (expected {expected})",
        ({ } installed, null) => installed,
        (null, { } expected) => $"{expected} (not installed yet)",
        _ => "not installed yet",
    };
}
