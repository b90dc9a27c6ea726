namespace Snowflake.SnowConvert.Core;

/// <summary>
/// Centralized place for cross-library constants.
/// </summary>
public static class ScConstants
{
    /// <summary>
    /// Wire-string values of the release channels.
    /// </summary>
    public static class ChannelNames
    {
        /// <summary>
        /// These must stay lowercase because TryParse lowers its input before matching against
        /// them.
        /// </summary>
        public const string Dev = "dev";
        public const string Preview = "preview";
        public const string Stable = "stable";
    }
}
