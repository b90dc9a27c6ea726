/*
 * Turns rule-kind text into RuleKindEnum using case-sensitive Enum.Parse, and unrecognized names
 * throw ArgumentException.
 */
using Snowflake.SnowConvert.SnowMapGrammar.AST;

namespace Snowflake.SparkCommon.MappingLoader.Service;

public static class SMapLoaderUtils
{
    public static RuleKindEnum ToRuleKindEnum(string value)
    {
        return Enum.Parse<RuleKindEnum>(value);
    }
}
