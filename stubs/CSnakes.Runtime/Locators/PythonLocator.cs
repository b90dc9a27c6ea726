// Replaces part of the CSnakes.Runtime package (not served by any registry): finding a CPython
// installation (interpreter, shared libpython, prefix) to embed. The original's redistributable
// locator downloads CPython; this one only looks for installed interpreters.
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace CSnakes.Runtime.Locators;

/// <summary>An installed CPython that can be embedded.</summary>
internal sealed record PythonLocation(
    string PythonBinaryPath,
    string LibPythonPath,
    string Prefix,
    string ExecPrefix,
    Version Version);

internal abstract class PythonLocator
{
    /// <summary>
    /// The Python this locator stands for, or null when it does not apply (for example its
    /// environment variable is unset). Throws when it applies but what it points to is unusable.
    /// </summary>
    public abstract PythonLocation? Locate(ILogger? logger);

    /// <summary>
    /// Asks the interpreter at <paramref name="pythonBinaryPath"/> where it lives and where its
    /// shared library is. Returns null with a reason when it cannot run or cannot be embedded.
    /// </summary>
    protected static PythonLocation? Probe(string pythonBinaryPath, out string failure)
    {
        const string script =
            "import json, sys, sysconfig\n" +
            "v = sysconfig.get_config_var\n" +
            "print(json.dumps({'prefix': sys.base_prefix, 'exec_prefix': sys.base_exec_prefix, " +
            "'version': '%d.%d.%d' % sys.version_info[:3], 'executable': sys.executable, " +
            "'libdir': v('LIBDIR'), 'ldlibrary': v('LDLIBRARY'), 'instsoname': v('INSTSONAME'), " +
            "'multiarch': v('MULTIARCH'), 'framework_prefix': v('PYTHONFRAMEWORKPREFIX')}))\n";

        string output;
        try
        {
            var startInfo = new ProcessStartInfo(pythonBinaryPath)
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            startInfo.ArgumentList.Add("-I");
            startInfo.ArgumentList.Add("-c");
            startInfo.ArgumentList.Add(script);
            using var process = Process.Start(startInfo)!;
            var stdout = process.StandardOutput.ReadToEndAsync();
            var stderr = process.StandardError.ReadToEndAsync();
            if (!process.WaitForExit(30_000))
            {
                process.Kill(entireProcessTree: true);
                failure = $"'{pythonBinaryPath}' did not answer within 30 seconds.";
                return null;
            }

            if (process.ExitCode != 0)
            {
                failure = $"'{pythonBinaryPath}' exited with code {process.ExitCode}: {stderr.Result.Trim()}";
                return null;
            }

            output = stdout.Result;
        }
        catch (Exception ex) when (ex is System.ComponentModel.Win32Exception or InvalidOperationException)
        {
            failure = $"'{pythonBinaryPath}' could not be started: {ex.Message}";
            return null;
        }

        using var json = JsonDocument.Parse(output);
        var root = json.RootElement;
        string? Read(string name) =>
            root.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

        var prefix = Read("prefix")!;
        var execPrefix = Read("exec_prefix") ?? prefix;
        var version = Version.Parse(Read("version")!);
        var executable = Read("executable");
        var libraryPath = FindLibPython(
            prefix, version, Read("libdir"), Read("ldlibrary"), Read("instsoname"), Read("multiarch"), Read("framework_prefix"));
        if (libraryPath is null)
        {
            failure = $"Python {version} at '{prefix}' has no shared libpython (it was built without " +
                      "--enable-shared), so it cannot be embedded.";
            return null;
        }

        failure = string.Empty;
        return new PythonLocation(
            string.IsNullOrEmpty(executable) ? pythonBinaryPath : executable,
            libraryPath,
            prefix,
            execPrefix,
            version);
    }

    private static string? FindLibPython(
        string prefix, Version version, string? libDir, string? ldLibrary, string? instSoName, string? multiarch, string? frameworkPrefix)
    {
        var candidates = new List<string>();
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            candidates.Add(Path.Combine(prefix, $"python{version.Major}{version.Minor}.dll"));
        }
        else
        {
            foreach (var name in new[] { instSoName, ldLibrary })
            {
                if (string.IsNullOrEmpty(name) || name.EndsWith(".a", StringComparison.Ordinal))
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(libDir))
                {
                    candidates.Add(Path.Combine(libDir, name));
                    if (!string.IsNullOrEmpty(multiarch))
                    {
                        candidates.Add(Path.Combine(libDir, multiarch, name));
                    }
                }

                if (!string.IsNullOrEmpty(frameworkPrefix))
                {
                    candidates.Add(Path.Combine(frameworkPrefix, name));
                }

                candidates.Add(Path.Combine(prefix, "lib", name));
            }
        }

        return candidates.FirstOrDefault(File.Exists);
    }

    /// <summary>Full paths of the executables with one of these names on PATH, in PATH order.</summary>
    protected static IEnumerable<string> FindOnPath(IEnumerable<string> names)
    {
        var directories = (Environment.GetEnvironmentVariable("PATH") ?? string.Empty)
            .Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries);
        var suffix = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? ".exe" : string.Empty;
        foreach (var name in names)
        {
            foreach (var directory in directories)
            {
                var candidate = Path.Combine(directory, name + suffix);
                if (File.Exists(candidate))
                {
                    yield return candidate;
                }
            }
        }
    }

    /// <summary>The interpreter inside an installation or virtual-environment folder, if any.</summary>
    protected static string? FindInterpreterInFolder(string folder, Version? version)
    {
        var names = new List<string>();
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            names.Add("python.exe");
            names.Add(Path.Combine("Scripts", "python.exe"));
        }
        else
        {
            if (version is not null)
            {
                names.Add(Path.Combine("bin", $"python{version.Major}.{version.Minor}"));
            }

            names.Add(Path.Combine("bin", "python3"));
            names.Add(Path.Combine("bin", "python"));
        }

        return names.Select(name => Path.Combine(folder, name)).FirstOrDefault(File.Exists);
    }
}

/// <summary>
/// Stands in for the original's downloaded CPython: looks for an installed interpreter of the
/// requested version on PATH, then for the python3 on PATH of any version.
/// </summary>
internal sealed class InstalledPythonLocator : PythonLocator
{
    private readonly Version requested;

    public InstalledPythonLocator(RedistributablePythonVersion version)
    {
        requested = version.ToVersion();
    }

    public override PythonLocation? Locate(ILogger? logger)
    {
        var failures = new List<string>();
        PythonLocation? fallback = null;
        var seen = new HashSet<string>(StringComparer.Ordinal);
        var names = new[] { $"python{requested.Major}.{requested.Minor}", "python3", "python" };
        foreach (var candidate in FindOnPath(names))
        {
            if (!seen.Add(candidate))
            {
                continue;
            }

            var location = Probe(candidate, out var failure);
            if (location is null)
            {
                failures.Add(failure);
                continue;
            }

            if (location.Version.Major == requested.Major && location.Version.Minor == requested.Minor)
            {
                return location;
            }

            // An interpreter of another minor version is kept as a fallback and later used with a
            // warning. CSnakes' redistributable locator supplies exactly the requested version.
            fallback ??= location;
        }

        if (fallback is not null)
        {
            logger?.LogWarning(
                "Python {Requested} is not installed and cannot be downloaded here; using the installed Python {Found} at {Prefix}.",
                $"{requested.Major}.{requested.Minor}", fallback.Version, fallback.Prefix);
            return fallback;
        }

        throw new InvalidOperationException(
            $"No usable Python {requested.Major}.{requested.Minor} was found. This build cannot download the CPython " +
            "redistributable; install CPython 3 with its shared library (libpython) and put it on PATH, " +
            "or point the application at an installed Python." +
            (failures.Count > 0 ? " Interpreters tried: " + string.Join(" ", failures) : " No python3 was found on PATH."));
    }
}

/// <summary>
/// Uses the Python named by an environment variable: the path of a Python executable, or of an
/// installation (or virtual-environment) folder that holds one.
/// </summary>
internal sealed class EnvironmentVariableLocator : PythonLocator
{
    private readonly string variable;
    private readonly Version? version;

    public EnvironmentVariableLocator(string variable, string version)
    {
        this.variable = variable;
        this.version = Version.TryParse(version, out var parsed) ? parsed : null;
    }

    public override PythonLocation? Locate(ILogger? logger)
    {
        var value = Environment.GetEnvironmentVariable(variable);
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        var interpreter = Directory.Exists(value) ? FindInterpreterInFolder(value, version) : value;
        if (interpreter is null || !File.Exists(interpreter))
        {
            throw new InvalidOperationException(
                $"The environment variable {variable} is set to '{value}', but no Python interpreter was found there.");
        }

        var location = Probe(interpreter, out var failure)
            ?? throw new InvalidOperationException(
                $"The Python named by the environment variable {variable} cannot be used: {failure}");

        if (version is not null && (location.Version.Major != version.Major || location.Version.Minor != version.Minor))
        {
            logger?.LogWarning(
                "{Variable} names Python {Found}, not the expected {Expected}; using it anyway.",
                variable, location.Version, version);
        }

        return location;
    }
}
