/*
 * Kinds of SSIS script text parts: literal, variable, newline, timestamp, conditional.
 */
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public enum SsisScriptTextPartKind
{
    Literal,
    Variable,
    NewLine,
    Timestamp,
    Conditional
}
