/*
 * Emits a JavaScript call for a SQL function expression, at high priority, when the context's
 * function dependency graph marks that function as KeepTarget. A symbol key built from the
 * expression is used for the graph lookup, and TSqlCallHelperGenerator writes the call into the
 * target.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlFunctionCallTransformer : TSqlBaseTransformer<SqlFunctionExpr, TSqlToJSContext>
    {
        public override PriorityLevel SCPriority { get { return PriorityLevel.High; } }
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToJSContext context)
        {
            ISymbolKey symbolKey = SqlSymbolKeyFactory.Instance.CreateKey(node);

            FunctionDependenciesGraph graph = context.FunctionDependenciesGraph;
            // With no dependency graph on the context, this transformer never applies.
            if (graph == null)
                return false;

            FunctionTargetTransformation pattern = graph.GetPattern(symbolKey);

            // Any other pattern returned by the graph means the transformer does not apply.
            if(pattern == FunctionTargetTransformation.KeepTarget)
            {
                return true;
            }
            return false;
        }

        protected override void Transform(SqlFunctionExpr node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            TSqlCallHelperGenerator.Instance.TransformFunctionCall(
                node,
                target,
                ctx);
        }
    }
}
