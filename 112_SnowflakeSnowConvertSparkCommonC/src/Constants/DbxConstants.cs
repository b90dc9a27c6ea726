namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants
{
    /// <summary>
    /// Every line of the SQL below starts with --, so the inserted cell runs nothing until it is
    /// edited.
    /// </summary>
    public static class DbxConstants
    {
        /// <summary>
        /// This content will ALWAYS uncomment, by default, lines, so it is recommended to revise these lines and afterward put -- to comment the uncomment lines.
        /// </summary>
        public const string SqlConfigurationCellContent = @"-- To configure the connection in vNext notebook, uncomment the following code and update the values accordingly.
--     use role <ROLE>;
--     use database <DATABASE>;
--     USE SCHEMA <SCHEMA>;
--     USE WAREHOUSE <WAREHOUSE>;";
    }
}
