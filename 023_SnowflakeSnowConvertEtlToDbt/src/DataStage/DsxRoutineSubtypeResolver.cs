using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Resolves the canonical <c>Subtype</c> string for a routine record based on the
/// (RoutineType, Readonly) property pair it carries. Keeps the RoutineType × Readonly
/// taxonomy in one place so the mapping is auditable.
/// </summary>
public static class DsxRoutineSubtypeResolver
{
    /// <summary>RoutineType=0, Readonly=0 — user-written BASIC routine.</summary>
    public const string CustomBasicRoutineSubtype = "CustomBasic";

    /// <summary>RoutineType=6, Readonly=0 — user-defined external routine.</summary>
    public const string CustomExternalRoutineSubtype = "CustomExternal";

    /// <summary>RoutineType=1, Readonly=1 — built-in hook routine.</summary>
    public const string BuiltInHookRoutineSubtype = "BuiltInHook";

    /// <summary>RoutineType=1, Readonly=0 — user-written hook routine.</summary>
    public const string CustomHookRoutineSubtype = "CustomHook";

    /// <summary>RoutineType=0, Readonly=1 — built-in BASIC routine.</summary>
    public const string BuiltInBasicRoutineSubtype = "BuiltInBasic";

    /// <summary>Sentinel for any RoutineType/Readonly pair outside the five kinds above.</summary>
    public const string UnrecognizedRoutineSubtype = "UnrecognizedRoutine";

    /// <summary>Returns the canonical Subtype string for a routine record. Returns <see cref="UnrecognizedRoutineSubtype"/> when the (RoutineType, Readonly) pair is not in the known taxonomy.</summary>
    public static string Resolve(DsxRecord record)
    {
        // Both properties are compared as raw strings, so a value like "00" or " 0" falls through
        // to the unrecognized subtype.
        string? routineType = record.Property("RoutineType");
        string? readOnly = record.Property("Readonly");
        // Only five pairs are mapped: (0,0), (0,1), (1,0), (1,1) and (6,0). A missing RoutineType
        // or Readonly, or RoutineType 6 with Readonly 1, yields UnrecognizedRoutineSubtype.
        return routineType switch
        {
            "0" => readOnly switch
            {
                "0" => CustomBasicRoutineSubtype,
                "1" => BuiltInBasicRoutineSubtype,
                _ => UnrecognizedRoutineSubtype,
            },
            "6" => readOnly == "0"
                ? CustomExternalRoutineSubtype
                : UnrecognizedRoutineSubtype,
            "1" => readOnly switch
            {
                "1" => BuiltInHookRoutineSubtype,
                "0" => CustomHookRoutineSubtype,
                _ => UnrecognizedRoutineSubtype,
            },
            _ => UnrecognizedRoutineSubtype,
        };
    }
}
