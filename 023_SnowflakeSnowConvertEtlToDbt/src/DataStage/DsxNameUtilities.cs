namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
///   Normalization helpers shared across DataStage dbt projection profiles
///   (xfm model name, etl pipeline stage name, star dbt-project name).
///   DataStage allows whitespace inside stage names; dbt names are unquoted
///   SQL-like identifiers; fold whitespace runs into a single underscore.
/// </summary>
public static class DsxNameUtilities
{
    /// <summary>
    ///   Formats a DataStage job name as a valid Snowflake stored-procedure
    ///   name — trims whitespace, replaces inner whitespace runs with a single
    ///   underscore. Shared by the star project container emit
    ///   (<c>CREATE OR REPLACE PROCEDURE …</c>) and the star-context procedure
    ///   bootstrap so the CALL and the definition always agree.
    /// </summary>
    public static string FormatJobProcedureName(string jobName)
        => SsisNameUtilities.ReplaceWhiteSpacesWithUnderscores(jobName.Trim());
}
