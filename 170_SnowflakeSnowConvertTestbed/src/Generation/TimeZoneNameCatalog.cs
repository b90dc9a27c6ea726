using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The time-zone names a time-zone name column draws from. Snowflake and most sources take IANA names; SQL Server
/// and Sybase take the Windows names their AT TIME ZONE accepts, so a run of those dialects draws the Windows
/// spelling of the same zones. The lists are fixed, so every machine draws the same values.
/// </summary>
public static class TimeZoneNameCatalog
{
    /// <summary>The semantic classes that mark a column holding a time-zone name.</summary>
    private static readonly HashSet<string> ZoneClasses = new(StringComparer.OrdinalIgnoreCase)
    {
        "timezone",
        "time_zone",
        "timezone_name",
    };

    /// <summary>Zones as IANA names, each paired in order with <see cref="WindowsNames"/>.</summary>
    private static readonly string[] IanaNames =
    [
        "UTC",
        "America/New_York",
        "America/Chicago",
        "America/Denver",
        "America/Los_Angeles",
        "America/Sao_Paulo",
        "Europe/London",
        "Europe/Berlin",
        "Europe/Paris",
        "Europe/Madrid",
        "Asia/Tokyo",
        "Asia/Kolkata",
        "Asia/Shanghai",
        "Asia/Singapore",
        "Australia/Sydney",
        "Pacific/Auckland",
    ];

    private static readonly string[] WindowsNames =
    [
        "UTC",
        "Eastern Standard Time",
        "Central Standard Time",
        "Mountain Standard Time",
        "Pacific Standard Time",
        "E. South America Standard Time",
        "GMT Standard Time",
        "W. Europe Standard Time",
        "Romance Standard Time",
        "Romance Standard Time",
        "Tokyo Standard Time",
        "India Standard Time",
        "China Standard Time",
        "Singapore Standard Time",
        "AUS Eastern Standard Time",
        "New Zealand Standard Time",
    ];

    /// <summary>Whether the semantic class marks a time-zone name column.</summary>
    internal static bool IsZoneClass(string? semanticClass)
        => semanticClass is not null && ZoneClasses.Contains(semanticClass);

    /// <summary>
    /// The names a demand draws from: none unless the demand is a string column of a time-zone class; the Windows
    /// names for SQL Server and Sybase, else the IANA names; names longer than the column are left out.
    /// </summary>
    public static IReadOnlyList<string> NamesFor(ValueDemand demand)
    {
        if (demand.Kind != ValueKind.String || !IsZoneClass(demand.SemanticHint))
        {
            return [];
        }

        IEnumerable<string> names = demand.SourceDialect is SourceDialect.SqlServer or SourceDialect.Sybase
            ? WindowsNames.Distinct(StringComparer.Ordinal)
            : IanaNames;
        return [.. names.Where(name => demand.MaxLength is not { } width || name.Length <= width)];
    }
}
