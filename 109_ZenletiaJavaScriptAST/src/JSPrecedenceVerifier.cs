using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    public class JSPrecedenceVerifier : PrecedenceVerifier<JSExpr, JSOperator>
    {
        protected override void GetPrecedence(JSExpr expr, out int precedence)
        {
            // The enum value is narrowed to a byte before widening to int, so only its low eight
            // bits set the rank the base verifier compares.
            precedence = (byte)expr.Precedence;
        }

        protected override JSExpr Nest(JSExpr expr)
        {
            return JSEmit.Instance.Nested(expr);
        }
    }
}
