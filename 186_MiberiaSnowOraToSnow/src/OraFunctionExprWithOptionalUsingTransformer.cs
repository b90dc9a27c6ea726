/*
 * Converts a SqlFunctionExpr into the first element of the exec helper's result and saves an
 * interpolated-expression decoration for the node. The selection key "CHR" limits which function
 * calls reach this delegate. Transformed children are not used, because the helper takes the
 * original SQL node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using static Zenletia.JavaScript.AST.JSEmitExt;
using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.Snow.Common.NameManipulationUtils;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraFunctionExprWithOptionalUsingTransformer : OraBaseTransformAstDelegate<SqlFunctionExpr, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override object SelectionKey => "CHR";

        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
        protected override bool Transform(SqlFunctionExpr node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            result = OraExecHelperGenerator.Instance.GetExecFirstElement(node, context);
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }
}
