/*
 * Names the eight punctuation marks, parentheses through dot, that a Punctuator token can carry.
 */
namespace Snowflake.SnowConvert.SsisExpr.AST
{

    public enum Punctuator
    {
        Lpar,
        Rpar,
        Eql,
        Comma,
        Question,
        Colon,
        Exclamation,
        Dot
    }
}
