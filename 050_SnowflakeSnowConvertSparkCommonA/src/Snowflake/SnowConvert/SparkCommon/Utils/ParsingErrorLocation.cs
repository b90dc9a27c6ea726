/*
 * Immutable position of a parse error: the token text with its line and column, all set in the
 * constructor.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

namespace Snowflake.SnowConvert.SparkCommon.Utils;

public class ParsingErrorLocation : IParsingErrorLocation
{
    public ParsingErrorLocation(string token, int line, int column)
    {
        Token = token;
        Line = line;
        Column = column;
    }

    public string Token { get; }
    public int Line { get; }
    public int Column { get; }
}
