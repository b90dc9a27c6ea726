    /*
     * Turns an isolated code processor type into the product name shown to users, using one switch
     * over the enum.
     */
    namespace Snowflake.SnowConvert.Jobs.Controller;

    public static class IsolatedCodeProcessorTypeExtensions
    {
        /// <summary>
        /// Extension method, called as type.ToFriendlyName(); it never throws for an unlisted
        /// member, because the discard arm returns the member's own name.
        /// </summary>
        public static string ToFriendlyName(this IsolatedCodeProcessorType type)
        {
            // Every listed dialect gets a "SnowConvert" prefix except Python, which maps to a
            // different product name; for example Db2 yields "SnowConvert IBM DB2", while Dummy,
            // which has no arm here, yields "Dummy".
            return type switch
            {
                IsolatedCodeProcessorType.Oracle => "SnowConvert Oracle",
                IsolatedCodeProcessorType.Teradata => "SnowConvert Teradata",
                IsolatedCodeProcessorType.SqlServer => "SnowConvert SQL Server",
                IsolatedCodeProcessorType.Redshift => "SnowConvert Amazon Redshift",
                IsolatedCodeProcessorType.BigQuery => "SnowConvert Google BigQuery",
                IsolatedCodeProcessorType.AzureSynapse => "SnowConvert Azure Synapse",
                IsolatedCodeProcessorType.Sybase => "SnowConvert Sybase",
                IsolatedCodeProcessorType.Greenplum => "SnowConvert Greenplum",
                IsolatedCodeProcessorType.Databricks => "SnowConvert Databricks",
                IsolatedCodeProcessorType.Spark => "SnowConvert Spark SQL",
                IsolatedCodeProcessorType.Postgresql => "SnowConvert Postgresql",
                IsolatedCodeProcessorType.Netezza => "SnowConvert Netezza",
                IsolatedCodeProcessorType.Vertica => "SnowConvert Vertica",
                IsolatedCodeProcessorType.Hive => "SnowConvert Hive",
                IsolatedCodeProcessorType.Db2 => "SnowConvert IBM DB2",
                IsolatedCodeProcessorType.Druid => "SnowConvert Apache Druid",
                IsolatedCodeProcessorType.Python => "Snowpark Migration Accelerator",
                _ => type.ToString(),
            };
        }
    }
