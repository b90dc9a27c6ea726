/*
 * Names two notebook kinds, Databricks and Jupyter, with None for neither.
 */
namespace Snowflake.SnowConvert.Json;

public enum NotebookType
{
    Databricks, Jupyter, None
}
