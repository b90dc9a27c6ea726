/*
 * Replaces each interpolated expression in dynamic Redshift SQL with a numbered placeholder token.
 * It appends that token to the concatenated SQL text and records which original node the token
 * stands for.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

public class CollectDynamicRSInfoContext : CollectDynamicSqlInfoContext
{
    public CollectDynamicRSInfoContext()
        : base()
    {
    }

    public override void AddInterpolatedExpression(SqlCompound originalNode)
    {
        // The counter is post-incremented, so the first expression becomes
        // StartSnowExpression0EndSnowExpression and each later one gets a distinct token that
        // serves as a unique dictionary key.
        var interpolationString = $"StartSnowExpression{InterpolatedExpressionsCounter++}EndSnowExpression";
        ConcatenatedSqlBuilder.Append(interpolationString);
        InterpolatedExpressions.Add(interpolationString, originalNode);
        if (Context is IEwiProcessorContext ewiProcessorContext)
        {
            Decorations.SetDecorationInterpolatedExpression(originalNode, interpolationString, ewiProcessorContext.ItemInstance);
        }
    }
}
