/*
 * Holds SMA job statuses as string constants rather than an enum, each written in upper case with
 * underscores between words, such as IN_PROGRESS.
 */
namespace Snowflake.SnowConvertDesktop.Common.Models
{
    /// <summary>
    /// Defines the possible statuses for SMA jobs
    /// </summary>
    public static class SmaJobStatus
    {
        public const string Pending = "PENDING";
        public const string InProgress = "IN_PROGRESS";
        public const string Finished = "FINISHED";
        public const string Failed = "FAILED";
        public const string Cancelled = "CANCELLED";
        public const string Disconnected = "DISCONNECTED";
    }
}
