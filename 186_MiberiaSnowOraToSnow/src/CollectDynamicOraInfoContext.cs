/*
 * Replaces an embedded expression in dynamically built SQL with a numbered marker, appends the
 * marker to the concatenated text and maps it back to the original node, so the expression can be
 * found and restored later.
 */
using Miberia.Snow.Common;
using System.Text.Json;
using Zenletia.Common.Tools;
using Miberia.Snow.AnsiToSnow;
using Zenletia.Common.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.OraToSnow
{
    public class CollectDynamicOraInfoContext : CollectDynamicSqlInfoContext
    {
        public CollectDynamicOraInfoContext()
        {

        }
        public override void AddInterpolatedExpression(Miberia.AnsiSql.AST.SqlCompound originalNode)
        {
            // The post-increment uses the counter's current value and then advances it, so
            // successive calls produce distinct markers.
            var expressionID = $"StartSnowExpression{InterpolatedExpressionsCounter++}EndSnowExpression";
            ConcatenatedSqlBuilder.Append(expressionID);
            InterpolatedExpressions.Add(expressionID, originalNode);

            if (Context is IEwiProcessorContext ewiProcessorContext)
            {
                Miberia.Snow.Common.Decorations.SetDecorationInterpolatedExpression(originalNode, expressionID, ewiProcessorContext.ItemInstance);
            }
        }
    }
}
