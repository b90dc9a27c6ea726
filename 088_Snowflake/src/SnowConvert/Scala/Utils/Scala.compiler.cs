namespace Snowflake.SnowConvert.Scala.Utils;

/// <summary>
/// Parsing error codes.
/// </summary>
public static class ParsingErrorCodes
{
    /// <summary>
    /// Error code for parsing recovery of declaration separator.
    /// </summary>
    public const int ParsingRecoveryErrorForDeclSeparator = 1000;

    /// <summary>
    /// Error code for parsing recovery of a single new line expected.
    /// </summary>
    public const int ParsingRecoveryErrorForSingleNewLineExpected = 1001;
}
