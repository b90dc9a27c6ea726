/*
 * Names the three literal kinds: Number, RealNumber and String.
 */
namespace Snowflake.SnowConvert.InfExpr.AST
{
    public enum LiteralKind
    {
        Number,
        RealNumber,
        String
    }
}
