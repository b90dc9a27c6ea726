using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Rewrites a JSON_ARRAY call nested inside an enclosing call that
    /// <see cref="TSqlJsonArrayArgumentGate.IsConvertible"/> accepts, as long
    /// as it cannot reach the new value of a JSON_MODIFY
    /// (<see cref="TSqlJsonArrayArgumentGate.MayReachJsonModifyNewValue"/>).
    /// The array is built with
    /// <see cref="TSqlJsonArrayFunctionReplacerBase.BuildArray"/>.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlNestedJsonArrayFunctionReplacer : TSqlJsonArrayFunctionReplacerBase
    {
        /// <summary>
        /// Runs at Higher priority so nested arrays are claimed before any lower-priority
        /// JSON_ARRAY rule.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Higher;

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // With no enclosing call found, the array is not nested and this rule does not apply.
            var parent = TSqlJsonArrayArgumentGate.FindEnclosingCall(context);
            // Arrays that may flow into a JSON_MODIFY new value are excluded even when the
            // enclosing call is convertible.
            return parent != null
                   && TSqlJsonArrayArgumentGate.IsConvertible(parent, context)
                   && !TSqlJsonArrayArgumentGate.MayReachJsonModifyNewValue(context);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            return BuildArray(node, ctx);
        }
    }
}
