/*
 * Converts a script binary operation into the matching Python comparison or boolean expression.
 * The target must be a single expression slot, from which a builder for the chosen operator is
 * taken. That builder's left and right slots then receive the converted operands, each operand
 * setting its own target recursively with the context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using Operator = Miberia.T12Data.Script.Ast.Operator;

namespace Miberia.Snow.T12ToPython
{
    [Export(ExtensionName.ScriptToPython, typeof(IExtensibleAstDelegate))]
    public class TdsBinaryOperationTransformer : TdBaseTransformAstDelegate<TdsBinaryOperation, T12ToPythonContext>
    {
        protected override void Transform(TdsBinaryOperation node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // Only an expression slot can hold the result; any other target gets no output.
            if (target is not IBuilderSlot<PyExpr> exprBuilderSlot)
            {
                return;
            }

            // Both stay null when the operator is not one of the cases below, so the operands are
            // then never converted.
            IBuilderSlot<PyExpr> leftSlot = default;
            IBuilderSlot<PyExpr> rightSlot = default;

            // Each case asks the slot for a builder of one Python node kind and keeps its two
            // operand slots, e.g. NonEquals produces a PyDistinct node and LtEquals a
            // PyLessThanOrEqual.
            switch (node.Operator.Kind)
            {
                case Operator.And:
                    var andBuilder = exprBuilderSlot.GetBuilder(PyBinAnd.Factory);
                    leftSlot = andBuilder.GetLeftSlot();
                    rightSlot = andBuilder.GetRightSlot();
                    break;
                case Operator.Equals:
                    var eqBuilder = exprBuilderSlot.GetBuilder(PyEq.Factory);
                    leftSlot = eqBuilder.GetLeftSlot();
                    rightSlot = eqBuilder.GetRightSlot();
                    break;
                case Operator.NonEquals:
                    var distinctBuilder = exprBuilderSlot.GetBuilder(PyDistinct.Factory);
                    leftSlot = distinctBuilder.GetLeftSlot();
                    rightSlot = distinctBuilder.GetRightSlot();
                    break;
                case Operator.Or:
                    var orBuilder = exprBuilderSlot.GetBuilder(PyBinOr.Factory);
                    leftSlot = orBuilder.GetLeftSlot();
                    rightSlot = orBuilder.GetRightSlot();
                    break;
                case Operator.GreaterThan:
                    var gtBuilder = exprBuilderSlot.GetBuilder(PyGreaterThan.Factory);
                    leftSlot = gtBuilder.GetLeftSlot();
                    rightSlot = gtBuilder.GetRightSlot();
                    break;
                case Operator.GtEquals:
                    var geqBuilder = exprBuilderSlot.GetBuilder(PyGreaterThanOrEqual.Factory);
                    leftSlot = geqBuilder.GetLeftSlot();
                    rightSlot = geqBuilder.GetRightSlot();
                    break;
                case Operator.LessThan:
                    var ltBuilder = exprBuilderSlot.GetBuilder(PyLessThan.Factory);
                    leftSlot = ltBuilder.GetLeftSlot();
                    rightSlot = ltBuilder.GetRightSlot();
                    break;
                case Operator.LtEquals:
                    var leqBuilder = exprBuilderSlot.GetBuilder(PyLessThanOrEqual.Factory);
                    leftSlot = leqBuilder.GetLeftSlot();
                    rightSlot = leqBuilder.GetRightSlot();
                    break;
            }

            // A null left operand is skipped, leaving the left slot as the builder created it;
            // PyDefaults.DefaultExpression is handed to SetTarget along with the slot.
            if (leftSlot != null)
            {
                node.Left?.SetTarget(leftSlot, PyDefaults.DefaultExpression, ctx);
            }
            // Same handling for the right operand, converted after the left one.
            if (rightSlot != null)
            {
                node.Right?.SetTarget(rightSlot, PyDefaults.DefaultExpression, ctx);
            }
        }
    }
}
