/*
 * Handles SqlFunctionExpr nodes selected by the key "EXTRACT", at high priority. It appends to the
 * target slot the exec-into expression that TdExecHelperGenerator builds from the node and
 * context, so the function's arguments are not translated one by one here.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdExtractExpressionTransformer : TdBaseTransformAstDelegate<SqlFunctionExpr, T12ToJsTransformerContext>
    {
        protected override object SelectionKey => "EXTRACT";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void Transform(SqlFunctionExpr node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            TargetUtils.Add(target, TdExecHelperGenerator.Instance.GetExecInto(node, ctx));
        }
    }
}
