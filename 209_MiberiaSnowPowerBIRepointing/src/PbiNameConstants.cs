/*
 * Central string constants shared across repointing: output folder and file names, Snowflake
 * parameter names, manual-review messages, JSON property keys for the data model schema, and the
 * names used in generated column-rename steps.
 */
namespace Miberia.Snow.PowerBIRepointing;

public class PbiNameConstants
{
    /// <summary>
    /// Folder and file names combined into output and temporary paths.
    /// </summary>
    public const string PowerBiPathName = "power_bi_repointing";
    public const string RepointingOutput = "repointing_output";
    public const string NoNameUnderscore = "_NO_NAME_";
    /// <summary>
    /// Names for the Snowflake connection parameters; DatabaseNamePrefix is a prefix, not a
    /// complete name.
    /// </summary>
    public const string SnowflakeServerLink = "SF_SERVER_LINK";
    public const string SnowflakeWarehouseName = "SF_WAREHOUSE_NAME";
    public const string SnowflakeRoleName = "SF_ROLE";
    public const string PowerBiSqlQueriesDirName = "power_bi_sql_queries";
    public const string TempDataDirName = "temp_data";
    public const string UnappliedChangesFileName = "UnappliedChanges";
    public const string DataModelSchemaFileName = "DataModelSchema";
    /// <summary>
    /// Messages attached to queries that need manual review.
    /// </summary>
    public const string ManuallyReviewColumnNamesMessage = "Examine column names manually to ensure they are compatible with the original version.";
    public const string ManuallyReviewUnsupportedQuery = "Examine query manually to ensure and change it to point to Snowflake.";
    public const string ManuallyReviewUnmodified = "No native database connector identified. Repointing is likely not needed. Please confirm.";
    public const string ManualReviewNonTables = "No native database connector identified. It could be a Power BI internal parameter specification. Please confirm.";
    public const string DatabaseName = "SF_DB_NAME";
    public const string DatabaseNamePrefix = "SF_DB_";
    public const string RepointedNotExecuted = "Repointing was not applied due to an unsupported pattern.";
    /// <summary>
    /// The unrecognized-token message embeds this same code as literal text, so a change here needs
    /// the message changed as well.
    /// </summary>
    public const string UnrecognizedTokenMarker = "SSC-EWI-0001";
    public const string ManuallyReviewUnrecognizedToken = "Migrated SQL contains unrecognized tokens (SSC-EWI-0001). Review and fix the query manually.";
    public const string ManuallyReviewMultipleConnections = "Query contains multiple database connections and cannot be automatically repointed. Review and refactor manually.";
    public const string PathConfigurationCannotBeNull = "Path configuration cannot be null.";
    public const string OutputPathCannotBeNullOrEmpty = "OutputPath cannot be null or empty.";
    /// <summary>
    /// Property names matched exactly against the model schema JSON when it is read and rewritten.
    /// </summary>
    public const string Model = "model";
    public const string Tables = "tables";
    public const string Expressions = "expressions";
    public const string Expression = "expression";
    public const string Name = "name";
    public const string IsHidden = "isHidden";
    public const string DateTableTemplatePrefix = "DateTableTemplate_";
    public const string LocalDateTablePrefix = "LocalDateTable_";
    public const string IsParameterQueryMarker = "IsParameterQuery=true";
    public const string NoName = "<NO NAME>";
    public const string Partitions = "partitions";
    public const string Source = "source";
    public const string Columns = "columns";
    public const string Type = "type";
    public const string CalculatedType = "calculated";
    public const string Queries = "queries";
    public const string QueryText = "text";
    public const string LastLoadedAsTableFormulaText = "lastLoadedAsTableFormulaText";
    public const string RootFormulaText = "RootFormulaText";
    public const string IncludesReferencedQueries = "IncludesReferencedQueries";
    public const string ReferencedQueriesFormulaText = "ReferencedQueriesFormulaText";
    public const string ConceptualSchemaSettings = "conceptualSchemaSettings";
    public const string Version = "version";
    public const string AzureSynapse = "AzureSynapse";
    public const string Transact = "Transact";
    /// <summary>
    /// RenameLookupExpression refers to RenameDict by literal text, so renaming RenameDictVariable
    /// requires changing that expression too.
    /// </summary>
    public const string RenameDictVariable = "RenameDict";
    public const string CurrentColumnsVariable = "CurrentColumns";
    public const string RenameListVariable = "RenameList";
    public const string RenamedTableVariable = "RenamedTable";
    /// <summary>
    /// For each column name, tries its lowercase form as a RenameDict key, then its lowercase
    /// trimmed form, and otherwise keeps the name. For example, ' Amount ' is tried as ' amount ',
    /// then as 'amount', and stays ' Amount ' if neither key exists.
    /// </summary>
    public const string RenameLookupExpression =
        "Record.FieldOrDefault(RenameDict, Text.Lower(_), Record.FieldOrDefault(RenameDict, Text.Lower(Text.Trim(_)), _))";
}
