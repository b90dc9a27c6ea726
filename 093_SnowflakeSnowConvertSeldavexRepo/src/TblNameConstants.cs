namespace Snowflake.SnowConvert.SeldavexRepointing;

/// <summary>
/// Seldavex XML element, attribute and value names. Comparisons against these are exact and
/// case-sensitive.
/// </summary>
public static class TblNameConstants
{
    /// <summary>
    /// Seldavex authentication value for an embedded username and password.
    /// </summary>
    internal const string UsernamePasswordAuthenticationValue = "Username Password";

    /// <summary>
    /// Seldavex connection <c>dbname</c> attribute.
    /// </summary>
    internal const string DbNameAttribute = "dbname";

    /// <summary>
    /// Seldavex connection attribute carrying extra ODBC connection string parameters.
    /// </summary>
    internal const string OdbcConnectStringExtrasAttribute = "odbc-connect-string-extras";

    /// <summary>
    /// Seldavex connection attribute names.
    /// </summary>
    internal const string WarehouseAttribute = "warehouse";
    internal const string WorkgroupAuthModeAttribute = "workgroup-auth-mode";
    internal const string OdbcNativeProtocolAttribute = "odbc-native-protocol";

    /// <summary>
    /// Constant file name used for embedded SQL.
    /// </summary>
    internal const string DummyFileName = "dummy.sql";

    /// <summary>
    /// Seldavex <c>relation</c> element name.
    /// </summary>
    public const string RelationElementName = "relation";

    /// <summary>
    /// Seldavex <c>type</c> attribute naming the kind of a <c>relation</c>.
    /// </summary>
    internal const string TypeAttributeName = "type";

    /// <summary>
    /// <c>relation type="..."</c> value for inline custom SQL.
    /// </summary>
    internal const string TextRelationType = "text";

    /// <summary>
    /// <c>relation type="..."</c> value for a stored procedure call.
    /// </summary>
    internal const string StoredProcRelationType = "stored-proc";

    /// <summary>
    /// Seldavex <c>stored-proc</c> attribute on a relation.
    /// </summary>
    internal const string StoredProcAttributeName = "stored-proc";

    /// <summary>
    /// Pending-work message reported for SQL Server stored-procedure relations, which are
    /// not converted.
    /// </summary>
    public const string StoredProcUnsupportedPendingWorkMessage =
        "Seldavex SQL Server stored procedures have no Snowflake equivalent. The stored-proc relation was not converted. Review the data source manually.";

    /// <summary>
    /// Seldavex relation <c>table</c> attribute.
    /// </summary>
    internal const string TableAttributeName = "table";

    /// <summary>
    /// Seldavex relation table value for inline custom SQL.
    /// </summary>
    internal const string CustomSqlQueryString = "\"Custom SQL Query\"";

    /// <summary>
    /// Seldavex <c>collation</c> element and <c>charset</c> attribute.
    /// </summary>
    internal const string CollationElementName = "collation";
    internal const string CharsetAttributeName = "charset";

    /// <summary>
    /// Seldavex metadata-record element names.
    /// </summary>
    internal const string RemoteTypeElementName = "remote-type";
    internal const string LocalTypeElementName = "local-type";
    internal const string MetadataRecordElementName = "metadata-record";

    /// <summary>
    /// Remote-type ordinals for Oracle NUMBER and Snowflake NUMERIC.
    /// </summary>
    internal const string OracleNumberRemoteTypeOrdinal = "3";
    /// <summary>
    /// The remote-type ordinal changes from 3 to 131 when an Oracle NUMBER column is mapped to
    /// Snowflake NUMERIC.
    /// </summary>
    internal const string SnowflakeNumericRemoteTypeOrdinal = "131";

    /// <summary>
    /// Seldavex <c>local-type</c> value for integers.
    /// </summary>
    internal const string IntegerLocalTypeValue = "integer";

    /// <summary>
    /// Seldavex <c>calculation</c> element: a calculated field, with its <c>formula</c>
    /// attribute.
    /// </summary>
    internal const string CalculationElementName = "calculation";
    internal const string FormulaAttributeName = "formula";

    /// <summary>
    /// Seldavex <c>primary-dialect</c> element name.
    /// </summary>
    internal const string PrimaryDialectElementName = "primary-dialect";

    /// <summary>
    /// Seldavex <c>schema</c> attribute value identifying an extract connection.
    /// </summary>
    internal const string ExtractSchemaValue = "Extract";

    /// <summary>
    /// Seldavex <c>dbname</c> file extensions that identify an extract on disk.
    /// </summary>
    internal const string TdeExtension = ".tde";
    /// <summary>
    /// Matched against the end of dbname ignoring case, so ".HYPER" also identifies an extract.
    /// </summary>
    internal const string HyperExtension = ".hyper";

    /// <summary>
    /// Pending-work message shown when a connection cannot be repointed because its
    /// pattern is not yet supported by the repointing logic.
    /// </summary>
    public const string UnsupportedPendingWorkMessage =
        "The connection was not repointed. Pattern is not supported. Please, double-check the information manually.";

    /// <summary>
    /// Pending-work message shown when a connection is left untouched because it is not
    /// applicable for repointing or has been excluded for other reasons.
    /// </summary>
    public const string UnmodifiedPendingWorkMessage =
        "This connection is not applicable for repointing or has been excluded for other reasons.";


    /// <summary>
    /// These are static readonly rather than const, so they are not baked in at compile time and
    /// cannot be used where a constant is required.
    /// </summary>
    internal static readonly string NameConnectionElement = "named-connection";
    internal static readonly string CaptionAttribute = "caption";
    internal static readonly string NameAttribute = "name";
    internal static readonly string OracleStringName = "oracle";
    internal static readonly string SqlServerStringName = "sqlserver";
    /// <summary>
    /// Replacement prefix used by every source-name rewrite.
    /// </summary>
    internal static readonly string SnowflakeStringName = "snowflake";
    internal static readonly string ConnectionStringName = "connection";
    internal static readonly string AuthenticationAttribute = "authentication";
    internal static readonly string ClassAttribute = "class";
    internal static readonly string OneTimeSqlAttribute = "one-time-sql";
    internal static readonly string PortAttribute = "port";
    internal static readonly string SchemaAttribute = "schema";
    internal static readonly string ServerAttribute = "server";
    internal static readonly string ServiceAttribute = "service";
    internal static readonly string SslCertAttribute = "sslcert";
    internal static readonly string SslModeAttribute = "sslmode";
    internal static readonly string UsernameAttribute = "username";
}
