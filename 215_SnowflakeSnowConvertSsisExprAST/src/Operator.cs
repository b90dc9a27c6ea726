/*
 * Names the fourteen operators. Values follow declaration order from zero, so inserting a member
 * shifts all later ones.
 */
namespace Snowflake.SnowConvert.SsisExpr.AST
{

    public enum Operator
    {
        Plus,
        Minus,
        Multiply,
        Divide,
        And,
        Or,
        GreaterThan,
        LessThan,
        GreaterEqualThan,
        LessEqualThan,
        Equals,
        NotEqualTo,
        Assign,
        Modulus
    }
}
