/*
 * Carries where converted output goes, which input it came from, and an optional consolidated
 * package name.
 */
namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;

public record EtlConversionOutputSettings(
    string OutputPath,
    string InputFileName,
    string InputPath,
    bool UseFileNameAsSubfolder = false
)
{
    public string? ConsolidatedProjectPackageName { get; init; }
}
