namespace Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;

/// <summary>
/// Coarse Snowflake load-error family for on-screen <c>migrate</c> progress.
/// Failures that don't match a known signature land in <see cref="Other"/>.
/// </summary>
public enum SourceLoadFailureCategory
{
    /// <summary>No category — used for success/progress events.</summary>
    None,

    /// <summary>Target column is NOT NULL and the source value was NULL.</summary>
    NotNullViolation,

    /// <summary>Value longer than the target's declared max length (truncation/overflow).</summary>
    Truncation,

    /// <summary>Invalid cast/conversion of the loaded value into the target type.</summary>
    TypeConversion,

    /// <summary>Foreign-key / referential-integrity constraint violation.</summary>
    ForeignKeyViolation,

    /// <summary>Primary-key / unique-constraint violation.</summary>
    DuplicateKey,

    /// <summary>Index key-length limit breached.</summary>
    IndexKeyLimit,

    /// <summary>Row exceeded the maximum row size.</summary>
    RowSizeLimit,

    /// <summary>Row-level CSV parse failure.</summary>
    CsvParse,

    /// <summary>Load error that matched no known category.</summary>
    Other
}
