/*
 * Sends a CALL whose first argument is a string concatenation to
 * ExecuteInmediateUtils.TranformConcatenation. IsApplicable looks only at the argument's shape and
 * never at the routine name, so any call with a concatenated first argument qualifies. It stores
 * the concatenation in a CallWithConcatenationContextStruct for Transform. This complements
 * TdCallTransformer, which takes the literal-argument case.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCallWithConcatenationTransformer : TdBaseTransformAstDelegate<SqlCall, T12ToJsTransformerContext, CallWithConcatenationContextStruct>
    {
        private readonly ExecuteInmediateUtils ExecuteInmediateUtils;

        public override PriorityLevel SCPriority { get { return PriorityLevel.Higher; } }

        [ImportingConstructorAttribute]
        public TdCallWithConcatenationTransformer([ImportAttribute(AllowDefault = true)] ExecuteInmediateUtils executeInmediateUtils)
        {
            ExecuteInmediateUtils = executeInmediateUtils;
        }

        protected override bool IsApplicable(SqlCall delegator, T12ToJsTransformerContext context, out CallWithConcatenationContextStruct localCtx)
        {
            localCtx = new CallWithConcatenationContextStruct();

            SqlConcatenation concatenation = null;
            // A missing RoutineInvocation or argument list makes the lifted comparison null, which
            // counts as false, and so does a count of 0. Element 0 is therefore read only when it
            // exists.
            if (delegator.RoutineInvocation?.ArgumentList.Value?.Arguments.Count > 0)
            {
                // A first argument that is not a SqlArgument, or whose expression is anything but
                // a SqlConcatenation (a plain literal, say), leaves concatenation null.
                concatenation = (delegator.RoutineInvocation.ArgumentList.Value.Arguments[0] as SqlArgument)?.Expr as SqlConcatenation;
                localCtx.Concatenation = concatenation;
            }

            return concatenation != null;
        }

        protected override void Transform(SqlCall node, IBuilderSlot target, T12ToJsTransformerContext ctx, ref CallWithConcatenationContextStruct localCtx)
        {
            ExecuteInmediateUtils.TranformConcatenation(node, target, ctx, localCtx.Concatenation);
        }
    }

    /// <summary>
    /// Carries the concatenation found by IsApplicable over to Transform.
    /// </summary>
    public struct CallWithConcatenationContextStruct
    {
        public SqlConcatenation Concatenation { get; set; }
    }
}
