/*
 * Removes a value accessor applied to a FOR XML subquery. It matches a direct invocation that the
 * matcher classifies as a self value accessor over a subquery. The subquery body must carry a
 * non-empty FOR XML element clause. The match is replaced by the invocation's primary value
 * expression.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlXmlValueOnForXmlSubqueryReplacer : TSqlSingleReplaceAstDelegate<SqlDirectInvocation, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// The high priority places this replacer ahead of lower-priority delegates for the same node
    /// type.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)100;

    protected override bool IsApplicable(SqlDirectInvocation node, TSqlToSnowContext ctx)
    {
        // All three conditions must hold. A subquery with no FOR XML element clause, or with an
        // empty one, is left as it is.
        return TSqlForXmlStringAggMatcher.IsSelfValueAccessor(node)
            && TSqlForXmlStringAggMatcher.TryGetSubqueryBody(node.ValueExpressionPrimary, out var body)
            && !string.IsNullOrEmpty(TSqlDecorations.GetElementForXMLClause(body, ctx.ItemInstance));
    }

    protected override SqlExpr NewNode(SqlDirectInvocation node, TSqlToSnowContext ctx)
    {
        // Only the accessor call is dropped; the subquery expression itself is kept as the result.
        return node.ValueExpressionPrimary;
    }
}
