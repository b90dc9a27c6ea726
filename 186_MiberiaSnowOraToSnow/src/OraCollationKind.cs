namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Classifies the way Oracle session <c>NLS_COMP</c>/<c>NLS_SORT</c> values
/// are projected onto Snowflake session parameters.
/// </summary>
internal enum OraCollationKind
{
    /// <summary>The value is exactly Oracle's documented binary default.</summary>
    Strip,

    /// <summary>The value has a documented Snowflake collation equivalent.</summary>
    Mapped,

    /// <summary>The value is Oracle-specific or not directly represented.</summary>
    Unsupported,
}
