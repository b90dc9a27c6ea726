namespace Snowflake.SnowConvertDesktop.Common.Models
{
    /// <summary>
    /// Defines the possible statuses for a SMA code process step
    /// </summary>
    public enum SmaCodeProcessStepStatus
    {
        /// <summary>
        /// The numbers are set explicitly, so reordering the members does not change any stored or
        /// serialized value.
        /// </summary>
        NotStarted = 0,
        InProgress = 1,
        Completed = 2,
        Failed = 3
    }

    /// <summary>
    /// Defines the standard titles for SMA code process steps
    /// </summary>
    public static class SmaCodeProcessStepTitle
    {
        /// <summary>
        /// Titles are plain display text, so matching against them depends on exact case and
        /// spacing.
        /// </summary>
        public const string OverallProgress = "Overall progress";
        public const string LoadingSourceCode = "Loading Source Code";
        public const string AnalyzingSourceCode = "Analyzing Source Code";
        public const string WritingResults = "Writing Results";
    }
}
