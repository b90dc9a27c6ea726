namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// String constants naming Source Qualifier transformation attributes used by the converter.
/// Attribute names are space-separated (e.g. <c>Sql Query</c>, <c>Pre SQL</c>); the
/// suffixes name the override / pre / post SQL entries.
/// </summary>
public static class InfPcSourceQualifierConstants
{
    /// <summary>Table Attribute carrying the override SQL.</summary>
    public const string SqlQueryAttribute          = "Sql Query";

    /// <summary>Table Attribute carrying a user-defined join.</summary>
    public const string UserDefinedJoinAttribute   = "User Defined Join";

    /// <summary>Table Attribute carrying a source filter expression.</summary>
    public const string SourceFilterAttribute      = "Source Filter";

    /// <summary>Table Attribute flag for SELECT DISTINCT.</summary>
    public const string SelectDistinctAttribute    = "Select Distinct";

    /// <summary>Table Attribute carrying the number of sorted ports.</summary>
    public const string NumberOfSortedPortsAttribute = "Number Of Sorted Ports";

    /// <summary>Table Attribute carrying the pre-load SQL hook.</summary>
    public const string PreSqlAttribute            = "Pre SQL";

    /// <summary>Table Attribute carrying the post-load SQL hook.</summary>
    public const string PostSqlAttribute           = "Post SQL";

    /// <summary>SQL override suffix convention.</summary>
    public const string SqlOverrideSuffix          = "_sql_override";

    /// <summary>Pre-SQL hook suffix convention.</summary>
    public const string PreSqlSuffix               = "_pre_sql";

    /// <summary>Post-SQL hook suffix convention.</summary>
    public const string PostSqlSuffix              = "_post_sql";
}
