/*
 * Distinguishes integer, real-number and string literals.
 */
namespace Snowflake.SnowConvert.SsisExpr.AST
{

    public enum LiteralKind
    {
        Number,
        RealNumber,
        String
    }
}
