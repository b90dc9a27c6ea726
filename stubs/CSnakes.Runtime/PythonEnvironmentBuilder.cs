// Replaces part of the CSnakes.Runtime package (not served by any registry): registering a Python
// environment in dependency injection and configuring where Python, the module sources, the
// virtual environment and the requirements come from.
using CSnakes.Runtime.Locators;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CSnakes.Runtime;

/// <summary>
/// Configures the Python environment registered by <see cref="PythonServiceCollectionExtensions.WithPython"/>.
/// Settings are read when the environment is first resolved, so they may be given in any order.
/// </summary>
public interface IPythonEnvironmentBuilder
{
    /// <summary>Folder holding the Python modules to import; it goes first on sys.path.</summary>
    IPythonEnvironmentBuilder WithHome(string home);

    /// <summary>
    /// Virtual environment whose site-packages are added to sys.path; created with
    /// <c>python -m venv</c> when missing and <paramref name="ensureEnvironment"/> is set.
    /// </summary>
    IPythonEnvironmentBuilder WithVirtualEnvironment(string path, bool ensureEnvironment = true);

    /// <summary>
    /// Runs <c>pip install -r</c> on this requirements file (relative to the home folder) before
    /// Python starts.
    /// </summary>
    IPythonEnvironmentBuilder WithPipInstaller(string requirementsPath = "requirements.txt");

    /// <summary>
    /// Uses the Python found through the environment variable <paramref name="environmentVariable"/>:
    /// a Python executable or an installation folder. Skipped while the variable is unset.
    /// </summary>
    IPythonEnvironmentBuilder FromEnvironmentVariable(string environmentVariable, string version);

    /// <summary>
    /// The original downloads a CPython build at run time. This replacement cannot download: it
    /// uses an installed CPython instead, preferring the requested version (python3.X on PATH),
    /// else the python3 on PATH, and fails with an explanation when none with a shared libpython is found.
    /// </summary>
    IPythonEnvironmentBuilder FromRedistributable(RedistributablePythonVersion version);
}

public static class PythonServiceCollectionExtensions
{
    /// <summary>
    /// Registers <see cref="IPythonEnvironment"/> as a singleton built by a factory from the
    /// returned builder's settings. Locators are tried in the order they were added.
    /// </summary>
    public static IPythonEnvironmentBuilder WithPython(this IServiceCollection services)
    {
        var builder = new PythonEnvironmentBuilder();
        services.AddSingleton<IPythonEnvironmentBuilder>(builder);
        services.AddSingleton<IPythonEnvironment>(serviceProvider =>
            PythonEnvironment.GetOrCreate(
                builder.ToOptions(),
                serviceProvider.GetService<ILogger<IPythonEnvironment>>()));
        return builder;
    }
}

internal sealed class PythonEnvironmentBuilder : IPythonEnvironmentBuilder
{
    private readonly List<PythonLocator> locators = new();
    private string? home;
    private string? virtualEnvironmentPath;
    private bool ensureVirtualEnvironment;
    private string? requirementsPath;

    public IPythonEnvironmentBuilder WithHome(string home)
    {
        this.home = home;
        return this;
    }

    public IPythonEnvironmentBuilder WithVirtualEnvironment(string path, bool ensureEnvironment = true)
    {
        virtualEnvironmentPath = path;
        ensureVirtualEnvironment = ensureEnvironment;
        return this;
    }

    public IPythonEnvironmentBuilder WithPipInstaller(string requirementsPath = "requirements.txt")
    {
        this.requirementsPath = requirementsPath;
        return this;
    }

    public IPythonEnvironmentBuilder FromEnvironmentVariable(string environmentVariable, string version)
    {
        locators.Add(new EnvironmentVariableLocator(environmentVariable, version));
        return this;
    }

    public IPythonEnvironmentBuilder FromRedistributable(RedistributablePythonVersion version)
    {
        locators.Add(new InstalledPythonLocator(version));
        return this;
    }

    internal PythonEnvironmentOptions ToOptions() =>
        new(locators.ToArray(), home, virtualEnvironmentPath, ensureVirtualEnvironment, requirementsPath);
}

internal sealed record PythonEnvironmentOptions(
    IReadOnlyList<PythonLocator> Locators,
    string? Home,
    string? VirtualEnvironmentPath,
    bool EnsureVirtualEnvironment,
    string? RequirementsPath);
