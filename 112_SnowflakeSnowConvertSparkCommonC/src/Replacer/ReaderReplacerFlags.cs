/*
 * Carries the state flags a reader replacement works with. Five flags start true, and the rest
 * start false or null until a caller sets them.
 */
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

public class ReaderReplacerFlags
{
    public bool IsFormatParameterSupported { get; set; }
    public bool HasLoadFunction { get; set; } = true;
    public bool HasSpecialReaderReplacerSnowflakeFormat { get; set; }
    public bool IsFormatUndefined { get; set; } = true;
    public bool IsFormatParameterALiteral { get; set; } = true;
    public bool IsOptionParameterALiteral { get; set; } = true;
    public bool IsOptionParameterSupported { get; set; } = true;
    public bool HasSpecialReplacerOptionQuery { get; set; }
    public SclExpr? SpecialReplacerQuery { get; set; }

    public bool HasSpecialReplacerLoadWithNoParams { get; set; }
}
