/*
 * Finds the Rust child executable to launch. A path from the SCAI_RUST_CHILD variable wins and
 * must exist; otherwise DynamicPathCalculator searches from the base directory. Both failures
 * throw CodeProcessorException, naming the variable and the legacy engine option.
 */
using System.IO.Abstractions;
using Miberia.Common.Controller.Model;
using Snowflake.SnowConvert.Jobs.Controller.Utils;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

internal static class RustChildLocator
{
    private const string RustChildVariable = "SCAI_RUST_CHILD";

    private const string LegacyEngineOption = "--engine legacy";

    internal static string Locate()
    {
        return Locate(
            new FileSystem(),
            Environment.GetEnvironmentVariable(RustChildVariable),
            OperatingSystem.IsWindows(),
            AppDomain.CurrentDomain.BaseDirectory);
    }

    internal static string Locate(
        IFileSystem fileSystem,
        string? configuredPath,
        bool isWindows,
        string baseDirectory)
    {
        // Strips whitespace, then double quotes, so "  \"scrat\"  " becomes scrat; a value that
        // ends up empty counts as unset.
        var configured = configuredPath?.Trim().Trim('"');
        if (!string.IsNullOrEmpty(configured))
        {
            // Once the variable is set there is no fallback: a missing file throws instead of
            // trying the bundled child.
            if (!fileSystem.File.Exists(configured))
            {
                throw new CodeProcessorException(
                    $"{RustChildVariable} points to '{configured}', which does not exist. " +
                    $"Fix the path, or unset {RustChildVariable} to use the Rust engine's child that ships with scai, " +
                    $"or run with {LegacyEngineOption} to convert with the old engine.");
            }
            return configured;
        }

        // A null result from the bundled lookup is turned into the not-found exception.
        return DynamicPathCalculator.GetAbsolutePathForRustChild(
            fileSystem, isWindows, baseDirectory)
            ?? throw new CodeProcessorException(
                "The Rust engine's child executable (scrat) was not found next to scai. " +
                $"Set {RustChildVariable} to the full path of scrat, " +
                $"or run with {LegacyEngineOption} to convert with the old engine.");
    }
}
