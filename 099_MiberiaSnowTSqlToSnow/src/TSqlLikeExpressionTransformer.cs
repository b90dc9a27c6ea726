/*
 * Passes each LIKE expression that reaches this JavaScript transformer to TSqlLikeHelperGenerator,
 * which writes the output into the target slot.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlLikeExpressionTransformer : TSqlBaseTransformer<SqlLikeExpression, TSqlToJSContext>
    {
        protected override void Transform(SqlLikeExpression node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            // No IsApplicable override appears here, so this class adds no filtering.
            TSqlLikeHelperGenerator.Instance.TransformLikeExpression(node, target, ctx);
        }
    }
}
