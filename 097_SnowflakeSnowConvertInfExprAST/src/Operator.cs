/*
 * Lists the sixteen InfExpr operators; here And comes before Or, while the node kinds list Or
 * first.
 */
namespace Snowflake.SnowConvert.InfExpr.AST
{
    public enum Operator
    {
        Plus,
        Minus,
        Multiply,
        Divide,
        Modulus,
        ConcatPipe,
        And,
        Or,
        GreaterThan,
        LessThan,
        GreaterEqualThan,
        LessEqualThan,
        Equals,
        NotEqualTo,
        Different,
        CaretNotEqualTo
    }
}
