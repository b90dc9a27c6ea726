/*
 * Plugs JavaScript into the shared precedence verifier. It gives the framework the precedence of
 * an expression node, the precedence and associativity of each operator, and a way to wrap an
 * expression in a nested node. Operators map onto the same Precedence values the expression nodes
 * report, so operand and operator levels can be compared directly.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    public class JSPrecedenceVerifier : PrecedenceVerifier<JSExpr, JSOperator>
    {
        protected override void GetPrecedence(JSExpr expr, out int precedence)
        {
            // The enum value is cast to byte, so levels are compared on their low eight bits.
            precedence = (byte)expr.Precedence;
        }

        // Added (the framework's verifier asks each language for its operators): the precedence of
        // the node JSEmit builds with each operator (JSMult ... JSOr, JSCond, JSAssign, unary and
        // access nodes); false for operators that put no constraint on their operands.
        protected override bool GetPrecedence(JSOperator op, out int precedence, out bool rightToLeft)
        {
            // Left-to-right is the default; only unary, conditional and assignment-level operators
            // switch it.
            rightToLeft = false;
            Precedence p;
            switch (op.Kind)
            {
                // Member access and indexing bind tightest, at the primary level.
                case Operator.Dot: case Operator.Lindex: p = Precedence.Primary; break;
                case Operator.Not: case Operator.BitNot: case Operator.Negative: case Operator.Positive:
                case Operator.Inc: case Operator.Dec:
                    p = Precedence.Unary; rightToLeft = true; break;
                case Operator.Multiply: case Operator.Divide: case Operator.Modulus: p = Precedence.Multiplicative; break;
                case Operator.Plus: case Operator.Minus: p = Precedence.Additive; break;
                case Operator.Leftshift: case Operator.Rightshift: case Operator.Rightushift: p = Precedence.Shift; break;
                case Operator.GreatherThan: case Operator.GtEquals: case Operator.LessThan: case Operator.LtEquals:
                case Operator.InstanceOf: case Operator.In:
                    p = Precedence.Relational; break;
                case Operator.EqualsOp: case Operator.NotEquals: case Operator.ExactEquals: case Operator.NotExactEquals:
                    p = Precedence.Equality; break;
                // The bitwise operators map onto the LogicalAnd, LogicalXor and LogicalOr levels,
                // while the short-circuit && and || use the Conditional levels.
                case Operator.BitAnd: p = Precedence.LogicalAnd; break;
                case Operator.BitXor: p = Precedence.LogicalXor; break;
                case Operator.BitOr: p = Precedence.LogicalOr; break;
                case Operator.And: p = Precedence.ConditionalAnd; break;
                case Operator.Or: p = Precedence.ConditionalOr; break;
                // Right-to-left, so `a ? b : c ? d : e` groups as `a ? b : (c ? d : e)`.
                case Operator.Conditional: p = Precedence.Conditional; rightToLeft = true; break;
                case Operator.Assign: case Operator.PlusAssign: case Operator.MinusAssign: case Operator.MultAssign:
                case Operator.DivAssign: case Operator.ModAssign: case Operator.BAndAssign: case Operator.BOrAssign:
                case Operator.BXorAssign: case Operator.LShiftAssign: case Operator.RShiftAssign: case Operator.RUShiftAssign:
                // Spread is placed at assignment level and shares its right-to-left grouping.
                case Operator.Spread:
                    p = Precedence.Assignment; rightToLeft = true; break;
                case Operator.Comma: p = Precedence.MultipleEvaluation; break;
                // Any other operator returns false with precedence 0, so it places no constraint
                // on its operands.
                default: precedence = 0; return false;
            }
            precedence = (byte)p;
            return true;
        }

        protected override JSExpr Nest(JSExpr expr)
        {
            // Wraps the expression in the nested node built by JSEmit.Instance.Nested.
            return JSEmit.Instance.Nested(expr);
        }
    }
}
