/*
 * Immutable record describing one column by its name, path, type and per-kind type flags.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// ConvertedTo defaults to null when omitted.
/// </summary>
public sealed record TestbedJsonColumn(
    string Name,
    string Path,
    string Type,
    bool IsInteger,
    bool IsNumber,
    bool IsString,
    bool IsDate,
    bool IsDatetime,
    bool IsBoolean,
    bool IsBinary,
    int? Precision,
    int? Scale,
    bool AsJson,
    TestbedJsonConversion? ConvertedTo = null);
