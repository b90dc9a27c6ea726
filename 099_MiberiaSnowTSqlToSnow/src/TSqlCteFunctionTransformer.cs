using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Conform with base AST transformation to do a common table expression correctly
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCteFunctionTransformer : TSqlBaseTransformer<SqlCommonTableExpression, TSqlFunctionToSqlContext>
    {
        /// <summary>
        /// Override the default Transformation to set Query definition in the Common table expression
        /// </summary>
        protected override void Transform(SqlCommonTableExpression node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
        {
            // Held as IAst because the transform may replace the node with one of another type.
            IAst result = node;

            TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref result, ctx);

            var cteNode = result as SqlCommonTableExpression;

            // If the transform produced something other than a CTE, nothing is added to the
            // target, so the CTE is dropped.
            if (cteNode is not null)
            {
                var cteBuilder = new SqlCommonTableExpression.Builder(cteNode);
                target.AddCommonTableExpr<SqlCommonTableExpression, SqlCommonTableExpression.Builder>(cteBuilder);
            }
        }
    }
}
