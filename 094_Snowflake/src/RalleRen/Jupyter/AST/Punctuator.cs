/*
 * Punctuation kinds: quote, two brackets, single and double percent.
 */
namespace Snowflake.SnowConvert.Jupyter.AST;

public enum Punctuator
{
    Quote,
    LBracket,
    RBracket,
    Percentage,
    DoublePercentage
}
