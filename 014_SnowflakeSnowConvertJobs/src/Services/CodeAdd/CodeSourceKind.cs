/*
 * Kinds of source code that code-add handles: SQL, ETL and Power BI.
 */
namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

public enum CodeSourceKind
{
    Sql,
    Etl,
    PowerBi
}
