namespace Miberia.Snow.Common;

/// <summary>
/// Responsible for normalizing interval unit names from various dialect representations
/// into a consistent internal naming format.
/// </summary>
/// <remarks>
/// Helps map abbreviations, pluralized forms, and context-sensitive aliases into
/// standardized interval unit definitions (e.g., Year, Month, Hour, Second) and ensures
/// predictable parsing across different SQL syntaxes such as Oracle, Snow or PostgreSQL.
/// </remarks>
public class SqlIntervalUnitAliasMapper
{
    /// <summary>
    /// Defines common interval unit aliases shared across dialects.
    /// </summary>
    /// <remarks>
    /// Contains abbreviations, synonyms, and plural forms for interval-related time units,
    /// providing consistent mapping for SQL interval literal parsing.
    /// </remarks>
    protected Dictionary<string, string> GeneralIntervalAliases { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        // This is a collection of general known aliases.
        // Millenniums
        { "mil", "Millennium" },
        { "millennia", "Millennium" },
        { "mils", "Millennium" },
        { "millenniums", "Millennium" },

        // Century
        { "c", "Century" },
        { "cent", "Century" },
        { "centuries", "Century" },

        // Decade
        { "dec", "Decade" },
        { "decs", "Decade" },
        { "decades", "Decade" },

        // Year
        { "y", "Year" },
        { "yr", "Year" },
        { "yrs", "Year" },
        { "years", "Year" },

        // Quarter
        { "q", "Quarter" },
        { "qtr", "Quarter" },
        { "qtrs", "Quarter" },
        { "quarters", "Quarter" },

        // Month
        { "mon", "Month" },
        { "mons", "Month" },
        { "months", "Month" },

        // Week
        { "w", "Week" },
        { "wk", "Week" },
        { "wks", "Week" },
        { "weeks", "Week" },

        // Day
        { "d", "Day" },
        { "days", "Day" },

        // Hour
        { "h", "Hour" },
        { "hr", "Hour" },
        { "hrs", "Hour" },
        { "hours", "Hour" },

        // Minute
        { "min", "Minute" },
        { "mins", "Minute" },
        { "minutes", "Minute" },

        // Second
        { "s", "Second" },
        { "sec", "Second" },
        { "secs", "Second" },
        { "seconds", "Second" },

        // Millisecond
        { "ms", "Millisecond" },
        { "msec", "Millisecond" },
        { "msecs", "Millisecond" },
        { "msecond", "Millisecond" },
        { "mseconds", "Millisecond" },
        { "milliseconds", "Millisecond" },

        // Microsecond
        { "us", "Microsecond" },
        { "usec", "Microsecond" },
        { "usecs", "Microsecond" },
        { "usecond", "Microsecond" },
        { "useconds", "Microsecond" },
        { "microseconds", "Microsecond" }
    };

    /// <summary>
    /// Represents a collection of contextual mappings from specific aliases used in the representation
    /// of time intervals to their standardized counterparts.
    /// </summary>
    /// <remarks>
    /// The <see cref="DayToSecondContextAliases"/> dictionary provides mappings for ambiguous aliases, typically
    /// used to associate shorthand notations (e.g., 'M') with their full standardized form within
    /// days-to-seconds time intervals. Keys are case-insensitive and the dictionary is used
    /// to normalize interval representations for domain-specific processing and mathematical computations.
    /// </remarks>
    protected Dictionary<string, string> DayToSecondContextAliases { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        // Alias within day-to-second units context
        { "m", "Minute" }
    };

    /// <summary>
    /// Represents a collection of contextual mappings from specific aliases used in the representation
    /// of time intervals to their standardized counterparts.
    /// </summary>
    /// <remarks>
    /// The <see cref="YearToMonthContextAliases"/> dictionary provides mappings for ambiguous aliases, typically
    /// used to associate shorthand notations (e.g., 'M') with their full standardized form within
    /// year-month intervals. Keys are case-insensitive and the dictionary is used
    /// to normalize interval representations for domain-specific processing and mathematical computations.
    /// </remarks>
    protected Dictionary<string, string> YearToMonthContextAliases { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        // Alias within year-to-month units context
        { "m", "Month" }
    };

    /// <summary>
    /// Maps a given interval unit to its corresponding standardized interval unit.
    /// </summary>
    /// <param name="unit">The interval unit to map.</param>
    /// <param name="dayToSecondContext">
    /// Indicates whether the mapping should be done within the context of days to seconds.
    /// </param>
    /// <returns>The mapped interval unit name.</returns>
    public string MapIntervalUnit(string unit, bool dayToSecondContext)
    {
        // Check for general interval Aliases
        if (GeneralIntervalAliases.TryGetValue(unit, out var alias))
        {
            // General aliases take precedence, so the context only affects names such as 'm' that
            // have no general alias.
            return alias;
        }

        // 'm' is ambiguous: it means Minute in day-to-second context and Month otherwise; names
        // with no alias are returned unchanged.
        var contextualMapping = dayToSecondContext ? DayToSecondContextAliases : YearToMonthContextAliases;
        return contextualMapping.GetValueOrDefault(unit, unit);
    }
}
