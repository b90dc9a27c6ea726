/*
 * These are fixed folder names for the ETL conversion output layout; as const strings they are
 * compiled into every caller.
 */
namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Constants;

public static class EtlOutputDirectoryNames
{
    public const string EtlFolder = "ETL";
    public const string InstrumentationRootFolderName = "etl_instrumentation";
    public const string InstrumentationSourceFilesFolderName = "source";
    public const string InstrumentationConfigFilesFolderName = "configuration";
    public const string SharedObjects = "shared_objects";
}
