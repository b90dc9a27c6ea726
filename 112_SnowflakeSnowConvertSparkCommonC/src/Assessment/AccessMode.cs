/*
 * Read and Write modes; READ and WRITE are aliases with identical values.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment
{
    public enum AccessMode
    {
        Read,
        Write,
        READ = Read,
        WRITE = Write
    }
}
