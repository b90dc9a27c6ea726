/*
 * SSIS result-set kinds: none, single row, rowset, or XML.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Enums;

public enum SsisResultSetType
{
    None,
    SingleRow,
    Rowset,
    Xml,
}
