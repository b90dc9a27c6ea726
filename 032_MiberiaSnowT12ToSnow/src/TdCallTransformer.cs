/*
 * Converts a CALL to the routine DBC.SYSEXECSQL into output built by the shared
 * ExecuteInmediateUtils helper, but only when the call's first argument is a literal. IsApplicable
 * checks the name and argument shape and stores the literal in a CallContextStruct. Transform
 * expects that local context to carry the literal, and passes its text on.
 */
using System;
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
    public class TdCallTransformer : TdBaseTransformAstDelegate<SqlCall, T12ToJsTransformerContext, CallContextStruct>
    {
        /// <summary>
        /// AllowDefault lets composition build this class even when no ExecuteInmediateUtils export
        /// is found; the constructor then receives the type's default.
        /// </summary>
        private readonly ExecuteInmediateUtils ExecuteInmediateUtils;

        public override PriorityLevel SCPriority { get { return PriorityLevel.Higher; } }

        [ImportingConstructorAttribute]
        public TdCallTransformer([ImportAttribute(AllowDefault = true)] ExecuteInmediateUtils executeInmediateUtils)
        {
            ExecuteInmediateUtils = executeInmediateUtils;
        }

        protected override bool IsApplicable(SqlCall delegator, T12ToJsTransformerContext context, out CallContextStruct localCtx)
        {
            localCtx = new CallContextStruct();

            // When the argument list is absent the null-conditional yields null, which is
            // treated as an empty list, so the transformer is not applicable.
            if (delegator.IsError || (delegator.RoutineInvocation.ArgumentList.Value?.Arguments.Count ?? 0) == 0)
                return false;

            // Compared below with an ordinal, case-insensitive match, so dbc.SysExecSql qualifies
            // as well.
            var functionName = delegator.RoutineInvocation.RoutineName.GetName();
            // Only the first argument is inspected. If it is not a SqlArgument, or its expression
            // is not a literal (a concatenation, say), ArgumentText stays null and the call is
            // rejected.
            localCtx.ArgumentText = (delegator.RoutineInvocation.ArgumentList.Value.Arguments[0] as SqlArgument)?.Expr as SqlLiteralExpr;

            bool result = functionName.Equals("DBC.SYSEXECSQL", StringComparison.OrdinalIgnoreCase);

            return localCtx.ArgumentText != null && result;

        }

        protected override void Transform(SqlCall node, IBuilderSlot target, T12ToJsTransformerContext ctx, ref CallContextStruct localCtx)
        {
            ExecuteInmediateUtils.TransformCallOrExecuteWithLiteralExpr(node, target, ctx, localCtx.ArgumentText.Literal.Text);
        }

    }

    /// <summary>
    /// Carries the literal first argument found by IsApplicable over to Transform.
    /// </summary>
    public struct CallContextStruct
    {
        public SqlLiteralExpr ArgumentText { get; set; }
    }
}
