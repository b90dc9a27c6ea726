using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using CSnakes.Runtime;
using CSnakes.Runtime.Locators;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Python;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

// ReSharper disable once CheckNamespace
namespace Snowflake.SnowConvert.Jobs.Extensions;

/// <summary>
/// Extension methods for registering SnowConvert services in the dependency injection container.
/// </summary>
[ExcludeFromCodeCoverage]
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// When set, SCAI uses the Python executable at this path instead of the CSnakes redistributable.
    /// Optional <see cref="PythonVersionEnvVar"/> sets the major.minor prefix (default 3.12).
    /// </summary>
    public const string PythonPathEnvVar = "SCAI_PYTHON_PATH";

    /// <summary>
    /// Optional override for <see cref="PythonPathEnvVar"/> mode (e.g. 3.11, 3.10). Defaults to 3.12.
    /// </summary>
    public const string PythonVersionEnvVar = "SCAI_PYTHON_VERSION";

    /// <summary>
    /// The redistributable version and DefaultPythonVersion should stay in step, as both name
    /// Python 3.12.
    /// </summary>
    internal const RedistributablePythonVersion RedistributablePython = RedistributablePythonVersion.Python3_12;
    private const string DefaultPythonVersion = "3.12";
    private const string PythonVenvSubdirectory = "python/venv";
    internal const string PythonSourceSubdirectory = "python";

    /// <summary>
    /// Adds a shared Python environment using the bundled Python sources and virtual environment.
    /// Services resolve <see cref="IPythonEnvironment"/> via DI (e.g. receive it in their constructor)
    /// rather than holding a process-wide singleton.
    /// </summary>
    /// <param name="services">The service collection to update.</param>
    /// <param name="applicationRoot">
    /// Optional root directory for resolving the bundled Python sources.
    /// When omitted, <see cref="AppContext.BaseDirectory"/> is used.
    /// </param>
    /// <param name="venvPath">
    /// Optional path for the Python virtual environment. When omitted, the venv is stored
    /// in the SCAI configuration directory under python/venv so that it is shared across
    /// assemblies.
    /// </param>
    public static IServiceCollection AddSharedPythonEnvironment(
        this IServiceCollection services,
        string? applicationRoot = null,
        string? venvPath = null)
    {
        // The trailing separator is trimmed so the combined path has no doubled separator.
        var pythonPath = Path.Combine(
            applicationRoot ?? AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar),
            PythonSourceSubdirectory);

        // Only register Python if the directory exists. This avoids startup
        // failures in environments where Python is not needed.
        if (!Directory.Exists(pythonPath))
        {
            System.Diagnostics.Trace.TraceWarning(
                "[AddSharedPythonEnvironment] Bundled Python sources not found at " +
                $"'{pythonPath}'. Python environment will not be registered. " +
                "Services requiring IPythonEnvironment will fail at resolution time.");
            // Returning without registering means a missing Python directory surfaces only when
            // IPythonEnvironment is first resolved.
            return services;
        }

        var resolvedVenvPath = venvPath ?? GetDefaultUserVenvPath();

        var pythonEnv = services.WithPython().WithHome(pythonPath);

        // The environment-variable locator is added only when the path variable is set; the
        // redistributable is always registered as well.
        if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable(PythonPathEnvVar)))
        {
            var pythonVersion = Environment.GetEnvironmentVariable(PythonVersionEnvVar) ?? DefaultPythonVersion;
            pythonEnv.FromEnvironmentVariable(PythonPathEnvVar, pythonVersion);
        }

        pythonEnv.FromRedistributable(RedistributablePython)
            .WithVirtualEnvironment(resolvedVenvPath)
            .WithPipInstaller("requirements.txt");

        // This must run after the CSnakes registration above, since it takes the last
        // IPythonEnvironment descriptor and replaces it.
        SetUpPythonUnderVenvSetupLock(services, resolvedVenvPath);

        return services;
    }

    /// <summary>
    /// Re-registers the <see cref="IPythonEnvironment"/> singleton that CSnakes just registered so
    /// that its factory runs inside a cross-process lock on <paramref name="venvPath"/>.
    /// </summary>
    /// <remarks>
    /// Wrapping the factory keeps every interaction with the shared virtual environment
    /// serialized across processes.
    /// </remarks>
    internal static void SetUpPythonUnderVenvSetupLock(IServiceCollection services, string venvPath)
    {
        // Last is used so the descriptor just added by CSnakes is wrapped even if an earlier one
        // exists; it throws if none is registered.
        var pythonDescriptor = services.Last(descriptor =>
            descriptor.ServiceType == typeof(IPythonEnvironment));

        var createEnvironment = pythonDescriptor.ImplementationFactory
            ?? throw new InvalidOperationException(
                "CSnakes registered IPythonEnvironment without a factory, so it cannot be set up " +
                "under the venv setup lock.");

        // The original descriptor is removed so the container resolves only the locked wrapper.
        services.Remove(pythonDescriptor);
        services.AddSingleton<IPythonEnvironment>(serviceProvider =>
        {
            var logger = serviceProvider.GetService<ILogger<IPythonEnvironment>>() ?? new NullLogger<IPythonEnvironment>();
            // The factory is synchronous, so the async lock is waited on here; it is held until
            // the environment is created and released on dispose.
            using var setupLock = VenvSetupLock.AcquireAsync(venvPath, VenvSetupLock.DefaultTimeout, logger)
                .GetAwaiter().GetResult();

            // The pip check and deletion run under the lock so another process cannot be creating
            // or using the venv while it is removed.
            if (!DeleteVenvIfPipMissing(venvPath))
            {
                throw new InvalidOperationException(
                    $"Could not remove the virtual environment at '{venvPath}', which is missing pip. " +
                    "Delete the venv folder or fix its permissions, then retry.");
            }

            // The CSnakes factory recreates the venv with pip when it was deleted above.
            return (IPythonEnvironment)createEnvironment(serviceProvider);
        });
    }

    /// <summary>
    /// Returns the default venv path in the user configuration directory.
    /// Used when no explicit venv path is provided.
    /// </summary>
    internal static string GetDefaultUserVenvPath()
    {
        var configDir = EnvironmentUtils.GetScaiConfigDirectory();
        return Path.Combine(configDir, PythonVenvSubdirectory);
    }

    /// <summary>
    /// Deletes a virtual environment that has no pip so it can be recreated with pip
    /// included. Returns <c>true</c> when the venv is missing or already contains pip, and
    /// <c>false</c> when it had to be deleted but the attempt failed.
    /// </summary>
    internal static bool DeleteVenvIfPipMissing(string venvPath)
    {
        return DeleteVenvIfPipMissing(venvPath, System.Runtime.InteropServices.RuntimeInformation
            .IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows));
    }

    internal static bool DeleteVenvIfPipMissing(string venvPath, bool isWindows)
    {
        // A missing venv needs no action; CSnakes will create it.
        if (!Directory.Exists(venvPath))
        {
            return true;
        }

        if (VenvHasPipExecutable(venvPath, isWindows))
        {
            return true;
        }

        // Delete any venv whose pip is missing so it can be recreated with pip.
        System.Diagnostics.Trace.TraceWarning(
            $"[AddSharedPythonEnvironment] Existing virtual environment at '{venvPath}' is missing pip. " +
            "Deleting it so it will be recreated from scratch.");

        // A failed delete is reported as false instead of throwing, and the caller turns it into
        // an error with recovery advice.
        try
        {
            Directory.Delete(venvPath, recursive: true);
            return true;
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceWarning(
                $"[AddSharedPythonEnvironment] Failed to delete venv at '{venvPath}': {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Whether the venv contains a pip launcher in its scripts directory:
    /// <c>Scripts\pip.exe</c> on Windows, otherwise <c>pip</c> or <c>pip3</c> under
    /// <c>bin</c>.
    /// </summary>
    internal static bool VenvHasPipExecutable(string venvPath, bool isWindows)
    {
        // The platform is passed in rather than detected here, so both layouts can be checked on
        // any OS.
        if (isWindows)
        {
            return File.Exists(Path.Combine(venvPath, "Scripts", "pip.exe"));
        }

        var binDirectory = Path.Combine(venvPath, "bin");
        return File.Exists(Path.Combine(binDirectory, "pip")) ||
               File.Exists(Path.Combine(binDirectory, "pip3"));
    }
}
