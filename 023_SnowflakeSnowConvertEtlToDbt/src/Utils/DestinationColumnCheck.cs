/*
 * Carries one destination column's source and target type, length, precision, scale and code page
 * for error-output fit checks.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public sealed record DestinationColumnCheck(
    string DestinationName,
    string SourceType,
    int SourceLength,
    int SourcePrecision,
    int SourceScale,
    string SourceCodePage,
    string TargetType,
    int TargetLength,
    int TargetPrecision,
    int TargetScale,
    string TargetCodePage);
