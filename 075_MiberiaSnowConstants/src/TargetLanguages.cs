namespace Miberia.Snow.Constants;

/// <summary>
/// Target languages; None is zero, so it is the enum's default value.
/// </summary>
public enum TargetLanguages
{
    None,
    SnowScript,
    JavaScript,
    Python,
    SQL,
    // Members of another version of this enum that 120's conversion builders name (BTEQ target
    // StoredProcedure; the Spark/Snowpark targets of ConversionParameterHelpers), appended by E3.
    StoredProcedure,
    Spark,
    SparkSql,
    Pandas,
    // The Java runtime of a package that 186's FORALL collection-method replacer names (another version); no setting selects it.
    snowflake_java
}
