namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

/// <summary>
/// Defines a parsing error location.
/// </summary>
public interface IParsingErrorLocation
{
    /// <summary>
    /// Gets the token of the parsing error.
    /// </summary>
    string Token { get; }

    /// <summary>
    /// Gets the line of the parsing error.
    /// </summary>
    int Line { get; }

    /// <summary>
    /// Gets the column of the parsing error.
    /// </summary>
    int Column { get; }
}
