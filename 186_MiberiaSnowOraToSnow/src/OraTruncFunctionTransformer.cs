/*
 * Handles function expressions selected by the key "TRUNC" in the Ora->Js pass. Each one is
 * replaced with the first element that OraExecHelperGenerator builds for the node, and the
 * interpolated-expression decoration is saved. It always reports success.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraTruncFunctionTransformer : OraBaseTransformAstDelegate<SqlFunctionExpr, OraToJsContext>
    {
        /// <summary>
        /// Only this key ties the delegate to TRUNC; the Transform body itself does not check the
        /// function name.
        /// </summary>
        protected override object SelectionKey => "TRUNC";

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

        protected override bool Transform(SqlFunctionExpr node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            result = OraExecHelperGenerator.Instance.GetExecFirstElement(node, context);
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }
}
