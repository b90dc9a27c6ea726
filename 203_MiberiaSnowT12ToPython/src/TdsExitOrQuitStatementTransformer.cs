/*
 * Translates an exit or quit command into a call to quit_application on the helper module. A
 * literal exit code is passed directly as an argument. Any other argument is handed to the
 * status-code keyword node, which fills the argument slot through a builder. With no argument, a
 * call without arguments is placed into a sequence target if there is one, and otherwise into a
 * single-statement slot.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsExitOrQuitStatementTransformer : TdBaseTransformAstDelegate<TdsExitOrQuit, T12ToPythonContext>
    {
        protected override void Transform(TdsExitOrQuit node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var copyNodeComments = CommentUtils.CopyNodeComments(node);
            // Only one of these casts is expected to succeed. The later branches check the
            // sequence form for null and use the slot form otherwise.
            var sequenceTarget = target as ISequenceBuilder<PyStat>;
            var slotTarget = target as IBuilderSlot<PyStat>;
            string helperName = ctx.SnowConvertHelperModuleName;
            string functionName = "quit_application";
            if (node.Argument.HasValue)
            {
                // A literal code is emitted from its raw text as a plain access expression, so 3
                // becomes quit_application(3). This path does not attach the copied comments.
                if (node.Argument.Value.Arguments.Value is TdsLiteral literal)
                {
                    var pythonFunctionWithLiteral = CreatePythonFunctionWithLiteral(literal, helperName, functionName);
                    target.Add(pythonFunctionWithLiteral);
                    return;
                }
                var expressionBuilder = Utilities.CreateFunctionCallBuilder(slotTarget, helperName, functionName, out var arguments);
                // Any non-literal argument is cast to the status-code keyword type, and any other
                // argument type throws InvalidCastException here. PyDefaults.DefaultExpression is
                // what the keyword writes into the slot.
                var simpleArgumentBuilder = arguments.AddWithFactory(PySimpleArgument.Factory);
                ((TdsStatusCodeKeyWord)node.Argument.Value.Arguments.Value).SetTarget(simpleArgumentBuilder.GetExprSlot(), PyDefaults.DefaultExpression, ctx);

                // The builder call is added only to a sequence target. With a plain slot, the
                // expression builder was already created over slotTarget.
                if (sequenceTarget is not null)
                    sequenceTarget.AddWithBuilder(expressionBuilder);
            }
            else
            {
                var pythonFunction = Utilities.CreateFunctionCall(helperName, functionName).AddOriginalComments(copyNodeComments);
                if (sequenceTarget is not null)
                    sequenceTarget.Add(pythonFunction);
                else
                    slotTarget.Value = pythonFunction;
            }
           
        }

        /// <summary>
        /// The literal text is used as an identifier-style access rather than a parsed number, so
        /// the source spelling is kept as written.
        /// </summary>
        private PyStat CreatePythonFunctionWithLiteral(TdsLiteral literal, string helperName, string functionName)
        {
            var value = PyEmit.Instance.SingleAccess(literal.Text);
            return Utilities.CreateFunctionCall(helperName, functionName, [value]);

        }
    }
}
