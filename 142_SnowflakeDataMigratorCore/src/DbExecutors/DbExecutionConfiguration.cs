/*
 * Holds executor settings that cannot change after construction: a 60-second command timeout and
 * multi-statement counting turned off unless the constructor arguments say otherwise.
 */
namespace Snowflake.DataMigrator.Core.DbExecutors
{
    public class DbExecutionConfiguration : IDbExecutionConfiguration
    {
        public const int DefaultTimeoutSeconds = 60;

        public DbExecutionConfiguration(int defaultCommandTimeoutSeconds = DefaultTimeoutSeconds, bool enableMultiStatementCount = false)
        {
            DefaultCommandTimeoutSeconds = defaultCommandTimeoutSeconds;
            EnableMultiStatementCount = enableMultiStatementCount;
        }

        public int DefaultCommandTimeoutSeconds { get; }

        public bool EnableMultiStatementCount { get; }
    }
}
