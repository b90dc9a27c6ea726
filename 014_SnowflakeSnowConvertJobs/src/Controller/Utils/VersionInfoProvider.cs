using System.Diagnostics;
using System.Reflection;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Model;

namespace Snowflake.SnowConvert.Jobs.Controller.Utils;

public class VersionInfoProvider : IVersionInfoProvider
{
    private static readonly Lazy<string> AppVersion = new(() =>
    {
        var informationalVersion = Assembly.GetExecutingAssembly()
            .GetCustomAttribute<AssemblyInformationalVersionAttribute>()
            ?.InformationalVersion
            ?? Assembly.GetExecutingAssembly().GetName().Version?.ToString()
            ?? "Unknown";
        // Drops build metadata after "+". For example, "1.4.0+abc123" becomes "1.4.0".
        return AppendChannelName(informationalVersion.Split('+')[0]);
    });

    /// <summary>
    /// Teradata is used only to select the shared Sql artifact folder; every SQL dialect resolves
    /// to the same DLL.
    /// </summary>
    private static readonly Lazy<string> SqlConversionCoreVersion = new(() =>
        GetVersionForCodeProcessor(IsolatedCodeProcessorType.Teradata, "Miberia.Snow.CodeProcessor.dll"));

    private static readonly Lazy<string> PythonConversionCoreVersion = new(() =>
        GetVersionForCodeProcessor(IsolatedCodeProcessorType.Python, "Snowflake.SnowConvert.PythonSnow.CodeProcessor.dll"));

    private static readonly Lazy<string> GenericScannerVersion = new(() =>
        ReadDllVersion(DynamicPathCalculator.GetAbsolutePathForFile("Miberia.GenericScanner.Assessment.dll")) ?? UnknownVersion);

    /// <summary>
    /// Empty, so AppendChannelName returns the version unchanged.
    /// </summary>
    private const string Channel = "";
    private const string UnknownVersion = "Unknown";
    private const string ZeroVersion = "0.0.0.0";

    /// <summary>
    /// Get version information for all library components
    /// </summary>
    /// <returns><see cref="AppVersionInfo"/> with the version of all different libraries</returns>
    public AppVersionInfo GetVersionInfo()
    {
        var versionInfo = new AppVersionInfo(
            AppVersion.Value,
            SqlConversionCoreVersion.Value,
            GenericScannerVersion.Value);
        // Exposed as runtime side info for the error report / metrics; AppVersionInfo's string
        // constructor is owned by another repo, so the Python version rides along
        // when its properties allow it, without coupling this repo to an exact upstream build.
        SetOptionalProperty(versionInfo, "PythonConversionCoreVersion", PythonConversionCoreVersion.Value);
        return versionInfo;
    }

    private static string AppendChannelName(string versionString)
    {
        // With a non-empty Channel, the result is the version followed by "-" and the channel name.
        return string.IsNullOrEmpty(Channel) ? versionString : $"{versionString}-{Channel}";
    }

    private static string GetVersionForCodeProcessor(IsolatedCodeProcessorType isolatedCodeProcessorType, string dllFileName)
    {
        var dllPath = DynamicPathCalculator.GetAbsolutePathForFile(isolatedCodeProcessorType, dllFileName);
        return ReadDllVersion(dllPath) ?? UnknownVersion;
    }

    /// <summary>
    /// Version metadata stamped by the build ($(Version) plus git-height patch).
    /// ProductVersion is the richest stamp (carries the SCU commit suffix); FileVersion is the
    /// fallback. Returns null when the file is missing or carries no real stamp.
    /// </summary>
    private static string? ReadDllVersion(string? dllPath)
    {
        if (dllPath == null)
            return null;

        // Reads the file's version resource without loading the assembly into this process.
        var info = FileVersionInfo.GetVersionInfo(dllPath);
        return NormalizeVersion(info.ProductVersion) ?? NormalizeVersion(info.FileVersion);
    }

    private static string? NormalizeVersion(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
            return null;

        // ProductVersion may carry a +<commit> suffix; only the version part before it is kept.
        var version = raw.Split('+')[0].Trim();
        return string.IsNullOrEmpty(version) || version == ZeroVersion ? null : version;
    }

    /// <summary>
    /// Sets a writable property when the target exposes it; silently skipped otherwise (keeps the
    /// upstream-owned AppVersionInfo contract weakly coupled to this repo's needs).
    /// </summary>
    private static void SetOptionalProperty(object target, string propertyName, string? value)
    {
        // Looked up by name through reflection; a property that is missing or read-only leaves the
        // value unset with no error.
        var property = target.GetType().GetProperty(propertyName);
        if (property is { CanWrite: true })
            property.SetValue(target, value);
    }
}
