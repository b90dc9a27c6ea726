namespace Snowflake.SnowConvert.InfPc.AST;

/// <summary>
/// String constants for Informatica PowerCenter transformation type names.
/// These must match the strings stored in the TransformType attribute of TRANSFORMATION elements.
/// </summary>
public static class InfPcTransformationTypeNames
{
    /// <summary>
    /// Lookups are matched by the full "Lookup Procedure" text, not "Lookup", so comparisons
    /// against the TransformType attribute must use this constant.
    /// </summary>
    public const string Lookup = "Lookup Procedure";
    public const string Router = "Router";
    public const string Filter = "Filter";
    public const string Aggregator = "Aggregator";
    public const string Joiner = "Joiner";
    public const string CustomTransformation = "Custom Transformation";
    public const string Sorter = "Sorter";
    public const string Union = "Union Transformation";
    /// <summary>
    /// Union and Source/Target names carry a suffix word; matching on the short name alone would
    /// miss these elements.
    /// </summary>
    public const string Normalizer = "Normalizer";
    public const string Source = "Source Definition";
    public const string Target = "Target Definition";
    public const string Mapplet = "Mapplet";
    public const string Expression = "Expression";
    public const string SourceQualifier = "Source Qualifier";
    public const string UpdateStrategy = "Update Strategy";
    public const string OutputTransformation = "Output Transformation";
    public const string InputTransformation = "Input Transformation";
    public const string Rank = "Rank";
    /// <summary>
    /// The sequence generator is stored as plain "Sequence", which differs from its constant name.
    /// </summary>
    public const string SequenceGenerator = "Sequence";
    public const string StoredProcedure = "Stored Procedure";

    // Attribute names used within transformation field elements
    public const string FilterConditionAttribute = "Filter Condition";

    /// <summary>
    /// These values are compared as exact strings, so the casing of "XML PARSER" must be kept as
    /// is.
    /// </summary>
    public const string JavaTransformation = "Java Transformation";
    public const string XmlParser = "XML PARSER";

    // SQL Transform (Informatica Enterprise section)
    public const string SqlTransform = "SQL Transform";
    /// FIELDDEPENDENCY DEPENDENTFIELD value identifying the NOTNULL "fake output port"
    /// an SQL Transform emits per active output group; must be skipped from generated SELECT lists.
    public const string NotNullFieldValue = "NOTNULL";
    /// Transformation attribute name for an SQL Transform's custom SQL statement.
    public const string SqlQueryAttribute = "Sql Query";

    // Joiner and lookup attribute names. Note: some are attributes on a
    // TRANSFORMATION element; JoinConditionPrefix is the prefix of per-pair CONFIGREFERENCE names.
    public const string UserDefinedJoinAttribute = "User Defined Join";
    public const string LookupTableNameAttribute = "Lookup table name";
    public const string LookupConditionAttribute = "Lookup condition";
    public const string LookupSqlOverrideAttribute = "Lookup Sql Override";
    /// <summary>
    /// Used as a prefix rather than a full name because each join pair gets its own CONFIGREFERENCE
    /// entry.
    /// </summary>
    public const string JoinConditionPrefix = "Join Condition";
    public const string JoinTypeAttribute = "Join Type";

    // Source-qualifier-specific attribute names
    public const string SourceFilterAttribute = "Source Filter";
}
