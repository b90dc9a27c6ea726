/*
 * Names the six punctuators: Lpar, Rpar, Eql, Comma, Dot and At.
 */
namespace Snowflake.SnowConvert.InfExpr.AST
{
    public enum Punctuator
    {
        Lpar,
        Rpar,
        Eql,
        Comma,
        Dot,
        At,
    }
}
