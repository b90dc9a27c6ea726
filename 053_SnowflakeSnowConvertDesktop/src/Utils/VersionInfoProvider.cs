/*
 * Builds an AppVersionInfo from the executing assembly version and the file versions of a scanner
 * DLL in the base directory and the Python processor DLL found through DynamicPathCalculator. Each
 * value is computed once on first use through Lazy and becomes Unknown when no version is found.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Model;

namespace Snowflake.SnowConvertDesktop.Utils;

public class VersionInfoProvider : IVersionInfoProvider
{
    private const string Channel = "";
    private const string UnknownVersion = "Unknown";

    private static readonly Lazy<string> AppVersion =
        new(() => AppendChannelName(Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? UnknownVersion));

    private static readonly Lazy<string> PythonConversionCoreVersion = new(() =>
        GetVersionForCodeProcessor(IsolatedCodeProcessorType.Python, "Snowflake.SnowConvert.PythonSnow.CodeProcessor.dll"));

    private static readonly Lazy<string> GenericScannerVersion = new(() => {
        var path = DynamicPathCalculator.GetAbsolutePathForFile("Miberia.GenericScanner.Assessment.dll");
        return ReadDllVersion(path) ?? UnknownVersion;
    });
    
    public AppVersionInfo GetVersionInfo(){
        // Two slots are passed as empty strings; the rest come from the cached Lazy values, so
        // repeated calls reuse the first results.
        return new AppVersionInfo(AppVersion.Value, string.Empty, GenericScannerVersion.Value, PythonConversionCoreVersion.Value, string.Empty);
    }

    private static string AppendChannelName(string versionString) {
        if (string.IsNullOrEmpty(Channel)) return versionString;
        return $"{versionString}-{Channel}";
    }

    private static string GetVersionForCodeProcessor(
        IsolatedCodeProcessorType isolatedCodeProcessorType,
        string dllFileName
    ) {
        var path = DynamicPathCalculator.GetAbsolutePathForFile(isolatedCodeProcessorType, dllFileName);
        var version = ReadDllVersion(path);
        return version ?? UnknownVersion;
    }

    /// <summary>
    /// A file that is not found gives a null path, which returns null here and becomes Unknown in
    /// the callers; FileVersion itself can also be null.
    /// </summary>
    private static string? ReadDllVersion(string? dllPath) {
        if (dllPath == null) return null;
        var file = FileVersionInfo.GetVersionInfo(dllPath);
        return file.FileVersion;
    }
}
