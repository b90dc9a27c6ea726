using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Cli.Commands.Doctor;

/// <summary>
/// The install checks for scai doctor. They run before scai's project, profile and Snowflake
/// wiring is built, so they are file system checks only and work on a machine that has no scai
/// project yet.
/// </summary>
public static class InstallDoctorChecks
{
    /// <summary>
    /// The minimum scai version file the AIM plugin keeps in its root.
    /// </summary>
    public const string MinScaiVersionFileName = "min-scai-version";

    /// <summary>The check id for the bundled Python sources check.</summary>
    public const string BundledPythonId = "install.python.sources";

    /// <summary>The check id for the assessment Python environment check.</summary>
    public const string VenvId = "install.python.venv";

    /// <summary>The check id for the AIM plugin version gate check.</summary>
    public const string PluginVersionId = "install.plugin.version";

    /// <summary>The minimum Code Unit Registry version file the AIM plugin keeps in its root.</summary>
    public const string MinCurVersionFileName = "min-cur-version";

    /// <summary>The check id for the AIM plugin Code Unit Registry gate check.</summary>
    public const string PluginCurId = "install.plugin.cur";

    /// <summary>The dependency manifest that names the Code Unit Registry library this scai is built on.</summary>
    internal const string SqlProcessorDepsFileName = "Snowflake.SnowConvertDesktop.Sql.deps.json";

    /// <summary>The dependency manifest of the running scai, beside its libraries.</summary>
    internal const string CliDepsFileName = "scai.deps.json";

    /// <summary>The folder under the application root that holds the bundled SQL processor.</summary>
    internal const string SqlProcessorDirName = "sql";

    /// <summary>The manifest key prefix for the Code Unit Registry library, followed by its version.</summary>
    internal const string CurLibraryPrefix = "Snowflake.SnowConvert.CodeUnitRegistry/";

    /// <summary>Checks the bundled Python sources that free assessment uses.</summary>
    /// <param name="applicationRoot">The folder that holds the scai binaries.</param>
    public static DoctorFinding BundledPython(string applicationRoot)
    {
        // The python folder is only checked for existence; its contents are not inspected, so an
        // empty folder passes.
        var pythonPath = Path.Combine(applicationRoot, "python");

        return Directory.Exists(pythonPath)
            ? new DoctorFinding(BundledPythonId, DoctorSeverity.Pass,
                "Bundled Python sources are present.", pythonPath)
            : new DoctorFinding(BundledPythonId, DoctorSeverity.Fail,
                "Bundled Python sources are missing. scai assessment report cannot run. " +
                "Reinstall scai.", pythonPath);
    }

    /// <summary>
    /// Checks whether the assessment Python environment is built. It only checks, it never
    /// creates the environment, so doctor stays read only and works with no network.
    /// </summary>
    /// <param name="venvPath">The expected assessment environment folder.</param>
    public static DoctorFinding AssessmentVenv(string venvPath)
    {
        // A missing environment is only a warning because the first assessment report builds it
        // when the network allows.
        if (!Directory.Exists(venvPath))
        {
            return new DoctorFinding(VenvId, DoctorSeverity.Warn,
                "Assessment Python env is not created yet. The first scai assessment report downloads " +
                "Python and runs pip. A machine with no network fails that step (ASM0028).",
                venvPath);
        }

        // Windows venvs put pip under Scripts as pip.exe, POSIX venvs under bin as pip or pip3, so
        // the layout is chosen by the running OS.
        return VenvHasPip(venvPath, OperatingSystem.IsWindows())
            ? new DoctorFinding(VenvId, DoctorSeverity.Pass,
                "Assessment Python env has pip.", venvPath)
            : new DoctorFinding(VenvId, DoctorSeverity.Fail,
                "Assessment Python env exists but pip is missing. scai assessment report fails with ASM0028. " +
                "Delete this folder so the next report can recreate it, or repair pip.",
                venvPath);
    }

    /// <summary>
    /// Checks the scai version against the minimum version the AIM plugin needs. The plugin
    /// names the minimum on its min-scai-version file. A development scai, whose version parts
    /// are all zero, is skipped.
    /// </summary>
    /// <param name="scaiVersion">The running scai version, the same value scai --version prints.</param>
    /// <param name="pluginRoot">
    /// The resolved plugin root. Nothing to check means the command is run outside the plugin.
    /// </param>
    public static DoctorFinding PluginVersion(string scaiVersion, string? pluginRoot)
    {
        // With no plugin root there is no minimum to compare against, so the gate reports Info
        // rather than failing.
        if (string.IsNullOrWhiteSpace(pluginRoot))
        {
            return new DoctorFinding(PluginVersionId, DoctorSeverity.Info,
                "No AIM plugin root. Plugin version gate skipped.", Detail: null);
        }

        var minVersionPath = Path.Combine(pluginRoot, MinScaiVersionFileName);
        if (!File.Exists(minVersionPath))
        {
            return new DoctorFinding(PluginVersionId, DoctorSeverity.Warn,
                "Plugin root has no min-scai-version file. Version gate skipped.", minVersionPath);
        }

        string minimumText;
        try
        {
            // Trim drops the trailing newline an editor usually leaves, which would otherwise end
            // the digit run anyway but keeps the message text clean.
            minimumText = File.ReadAllText(minVersionPath).Trim();
        }
        catch (Exception ex)
        {
            return new DoctorFinding(PluginVersionId, DoctorSeverity.Fail,
                "Could not read the plugin minimum scai version.", ex.Message);
        }

        // A file holding no digits at all, such as "latest", fails here before the installed
        // version is parsed, so the message blames the plugin file.
        if (string.IsNullOrWhiteSpace(minimumText) || !TryParseCore(minimumText, out _))
        {
            return new DoctorFinding(PluginVersionId, DoctorSeverity.Fail,
                "Plugin min-scai-version is empty or not a version.", minVersionPath);
        }

        // The minimum is parsed again here only to get its parts; it already parsed above, so a
        // failure at this point comes from scaiVersion.
        if (!TryParseCore(scaiVersion, out var installed) || !TryParseCore(minimumText, out var required))
        {
            return new DoctorFinding(PluginVersionId, DoctorSeverity.Fail,
                $"scai version '{scaiVersion}' cannot be compared to plugin minimum {minimumText}.", minVersionPath);
        }

        // The dev check runs before the comparison, since an all-zero version such as 0.0.0 would
        // be older than every real minimum.
        if (IsDevelopmentBuild(installed))
        {
            return new DoctorFinding(PluginVersionId, DoctorSeverity.Info,
                "scai " + scaiVersion + " is a development build (dev channel). Plugin version gate skipped.",
                minVersionPath);
        }

        if (Compare(installed, required) < 0)
        {
            return new DoctorFinding(PluginVersionId, DoctorSeverity.Fail,
                $"scai {scaiVersion} is older than the plugin minimum {minimumText}. Update scai before AIM runs.",
                minVersionPath);
        }

        return new DoctorFinding(PluginVersionId, DoctorSeverity.Pass,
            $"scai {scaiVersion} meets plugin minimum {minimumText}.", minVersionPath);
    }

    /// <summary>
    /// Checks the Code Unit Registry version this scai is built on against the minimum the AIM
    /// plugin shares on its min-cur-version file. A registry too old to read the units the
    /// plugin records fails this gate before AIM runs.
    /// </summary>
    /// <param name="applicationRoot">The folder that holds the scai binaries and dependency manifests.</param>
    /// <param name="pluginRoot">
    /// The resolved plugin root. Nothing to check means the command is run outside the plugin.
    /// </param>
    public static DoctorFinding PluginCurVersion(string applicationRoot, string? pluginRoot)
    {
        if (string.IsNullOrWhiteSpace(pluginRoot))
        {
            return new DoctorFinding(PluginCurId, DoctorSeverity.Info,
                "No AIM plugin root. Code Unit Registry gate skipped.", Detail: null);
        }

        var minVersionPath = Path.Combine(pluginRoot, MinCurVersionFileName);
        if (!File.Exists(minVersionPath))
        {
            // Unlike the scai gate, a missing min-cur-version file is Info, not Warn, because the
            // plugin is allowed to name no registry minimum.
            return new DoctorFinding(PluginCurId, DoctorSeverity.Info,
                "Plugin names no minimum Code Unit Registry version.", minVersionPath);
        }

        string minimumText;
        try
        {
            minimumText = File.ReadAllText(minVersionPath).Trim();
        }
        catch (Exception ex)
        {
            return new DoctorFinding(PluginCurId, DoctorSeverity.Fail,
                "Could not read the plugin minimum Code Unit Registry version.", ex.Message);
        }

        // TryParseCore also rejects empty or whitespace text, so no separate empty check is needed
        // here.
        if (!TryParseCore(minimumText, out var required))
        {
            return new DoctorFinding(PluginCurId, DoctorSeverity.Fail,
                "Plugin min-cur-version is empty or not a version.", minVersionPath);
        }

        var (bundled, bundlePath) = BundledCurVersion(applicationRoot);
        // No manifest naming the registry means the gate cannot decide, so it warns and skips
        // instead of failing the install.
        if (bundled == null)
        {
            return new DoctorFinding(PluginCurId, DoctorSeverity.Warn,
                $"Could not read the Code Unit Registry version this scai is built on (no deps.json " +
                $"naming {CurLibraryPrefix.TrimEnd('/')} under {applicationRoot}). " +
                "Code Unit Registry gate skipped.", applicationRoot);
        }

        // The text is rebuilt from parsed parts, so a manifest entry like 1.4.0-beta is reported
        // as 1.4.0.
        var bundledText = string.Join('.', bundled);
        if (Compare(bundled, required) < 0)
        {
            return new DoctorFinding(PluginCurId, DoctorSeverity.Fail,
                $"scai is built on Code Unit Registry {bundledText}; this plugin needs {minimumText} or " +
                "newer, because an older registry cannot read the units it records " +
                "(such as source.platform = apacheHop). Install a scai built on " +
                $"Code Unit Registry {minimumText} or newer.", bundlePath);
        }

        return new DoctorFinding(PluginCurId, DoctorSeverity.Pass,
            $"scai is built on Code Unit Registry {bundledText}; plugin minimum {minimumText}.",
            bundlePath);
    }

    /// <summary>
    /// Reads the Code Unit Registry version this scai is built on from its dependency manifests
    /// on disk: scai.deps.json beside the binary, and the bundled SQL processor's deps.json in the
    /// sql folder beside it or one folder up. The oldest version across the manifests is returned,
    /// with the full path of the manifest that names it.
    /// </summary>
    /// <param name="applicationRoot">The folder that holds the scai binaries and dependency manifests.</param>
    internal static (int[]? Version, string? Manifest) BundledCurVersion(string applicationRoot)
    {
        // The processor manifest is looked for both under the application root and one folder up,
        // to cover either install layout.
        string[] manifests =
        {
            Path.Combine(applicationRoot, CliDepsFileName),
            Path.Combine(applicationRoot, SqlProcessorDirName, SqlProcessorDepsFileName),
            Path.Combine(applicationRoot, "..", SqlProcessorDirName, SqlProcessorDepsFileName),
        };

        int[]? lowest = null;
        string? lowestPath = null;
        foreach (var manifest in manifests)
        {
            var version = CurVersionFromDeps(manifest);
            if (version is null) continue;

            // Keeping the lowest version means a gate passes only when every manifest found meets
            // the minimum; for 1.5.0 and 1.4.2 the result is 1.4.2.
            if (lowest is null || Compare(version, lowest) < 0)
            {
                lowest = version;
                // GetFullPath folds the ".." segment so the reported path points straight at the
                // manifest.
                lowestPath = Path.GetFullPath(manifest);
            }
        }

        return (lowest, lowestPath);
    }

    /// <summary>
    /// Finds the Code Unit Registry library version in one dependency manifest, returns null when
    /// the manifest is missing, holds no such library, or cannot be read.
    /// </summary>
    internal static int[]? CurVersionFromDeps(string depsPath)
    {
        if (!File.Exists(depsPath)) return null;

        try
        {
            using var document = JsonDocument.Parse(File.ReadAllText(depsPath));
            if (!document.RootElement.TryGetProperty("libraries", out var libraries)
                || libraries.ValueKind != JsonValueKind.Object)
            {
                return null;
            }

            foreach (var library in libraries.EnumerateObject())
            {
                // Ordinal StartsWith matches the exact library name followed by a slash, so a
                // differently named library that merely shares a prefix without the slash is
                // skipped.
                if (!library.Name.StartsWith(CurLibraryPrefix, StringComparison.Ordinal)) continue;

                // The first entry whose suffix parses wins; later entries for the same library are
                // not looked at.
                if (TryParseCore(library.Name.Substring(CurLibraryPrefix.Length), out var version))
                {
                    return version;
                }
            }
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException)
        {
            return null;
        }

        return null;
    }

    /// <summary>The assessment Python environment under the scai config folder. One environment for the machine.</summary>
    public static string DefaultVenvPath()
    {
        return Path.Combine(EnvironmentUtils.GetScaiConfigDirectory(), "python", "venv");
    }

    /// <summary>
    /// Resolves the plugin root. The --plugin-root override wins, then MIGRATION_PLUGIN_ROOT,
    /// then CLAUDE_PLUGIN_ROOT. Returns null when none is set.
    /// </summary>
    public static string? ResolvePluginRoot(string? explicitRoot)
    {
        // The explicit option wins over both environment variables; a whitespace-only value counts
        // as unset at every step.
        if (!string.IsNullOrWhiteSpace(explicitRoot)) return explicitRoot;

        var envRoot = Environment.GetEnvironmentVariable("MIGRATION_PLUGIN_ROOT");
        if (!string.IsNullOrWhiteSpace(envRoot)) return envRoot;

        var claudeRoot = Environment.GetEnvironmentVariable("CLAUDE_PLUGIN_ROOT");
        if (!string.IsNullOrWhiteSpace(claudeRoot)) return claudeRoot;

        return null;
    }

    internal static bool VenvHasPip(string venvPath, bool isWindows)
    {
        if (isWindows)
        {
            return File.Exists(Path.Combine(venvPath, "Scripts", "pip.exe"));
        }

        var binPath = Path.Combine(venvPath, "bin");
        return File.Exists(Path.Combine(binPath, "pip")) || File.Exists(Path.Combine(binPath, "pip3"));
    }

    /// <summary>A version with every part at zero comes from the dev build stamp.</summary>
    internal static bool IsDevelopmentBuild(int[] version)
    {
        // An empty array also counts as a development build, since All is true on no elements.
        return version.All(part => part == 0);
    }

    /// <summary>
    /// Reads the version out of text like 2.56.0 or scai 2.56.0.185. Each dotted run of digits is
    /// one part, the part a version label carries ahead of the digits is ignored, so staging-2.56.0
    /// reads as 2.56.0.
    /// </summary>
    internal static bool TryParseCore(string text, out int[] parts)
    {
        parts = Array.Empty<int>();
        if (string.IsNullOrWhiteSpace(text)) return false;

        var start = 0;
        while (start < text.Length && !char.IsDigit(text[start])) start++;
        if (start >= text.Length) return false;

        var end = start;
        while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.')) end++;

        // Trimming dots turns a run like "2.56." into "2.56".
        var core = text.Substring(start, end - start).Trim('.');
        if (core.Length == 0) return false;

        // RemoveEmptyEntries makes "2..56" read as 2.56 rather than failing.
        var pieces = core.Split('.', StringSplitOptions.RemoveEmptyEntries);
        var values = new int[pieces.Length];
        for (var i = 0; i < pieces.Length; i++)
        {
            // A part too large for int, such as 99999999999, fails the whole parse and leaves
            // parts empty.
            if (!int.TryParse(pieces[i], out values[i])) return false;
        }

        parts = values;
        return true;
    }

    internal static int Compare(int[] left, int[] right)
    {
        // Missing trailing parts count as zero, so 2.56 and 2.56.0 compare equal.
        var length = Math.Max(left.Length, right.Length);
        for (var i = 0; i < length; i++)
        {
            var l = i < left.Length ? left[i] : 0;
            var r = i < right.Length ? right[i] : 0;
            if (l != r) return l.CompareTo(r);
        }

        return 0;
    }
}
