namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>File format of a source log.</summary>
public enum LogFormat
{
    /// <summary>
    /// Text is 0 and therefore the default format when none is set.
    /// </summary>
    Text,
    Csv,
}
