/*
 * None is 0 and the default; Unknown is a separate value, 3.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

public enum NotebookType
{
    None,
    Dbx,
    Jupyter,
    Unknown,
    DbcArchive,
    Ipynb,
}
