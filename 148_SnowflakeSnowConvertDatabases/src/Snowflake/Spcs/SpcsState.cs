/*
 * Lists the job state strings that SPCS reports and sorts a state into healthy or not.
 */
namespace Snowflake.SnowConvert.Databases.Snowflake.Spcs
{
    /// <summary>
    /// Represents the statuses that a job can report from SPCS.
    /// Reference: https://docs.snowflake.com/en/developer-guide/snowflake-rest-api/reference/job
    /// </summary>
    public static class SpcsState
    {
        public const string Pending = "PENDING";
        public const string Running = "RUNNING";
        public const string Failed = "FAILED";
        public const string Succeeded = "SUCCEEDED";
        public const string Done = "DONE";
        public const string Suspending = "SUSPENDING";
        public const string Suspended = "SUSPENDED";
        public const string Deleting = "DELETING";
        public const string Deleted = "DELETED";
        public const string Cancelled = "CANCELLED";
        public const string InternalError = "INTERNAL_ERROR";
        public const string Unknown = "UNKNOWN";

        public static bool IsJobHealthy(string spcsState)
        {
            // Matching is case-sensitive, so only PENDING, RUNNING, DONE and UNKNOWN return true.
            // Values such as "running", null, SUCCEEDED and FAILED all return false.
            return spcsState is Pending or Running or Done or Unknown;
        }
    }
}
