/*
 * Format is 0 and the default; None is 4, not 0.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment
{
    public enum ReaderWriterFormatType
    {
        Format,
        Load,
        Save,
        Specific,
        None,
        Option,
    }
}
