/*
 * Attaches an above-node issue marker to each subquery that earlier analysis decorated as invalid,
 * and leaves the subquery itself unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

/// <summary>
/// Registered under the same five contract names as the correlated-subquery delegate.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]

/// <summary>
/// Replace invalid subqueries returning single constant values from a generic column
/// </summary>
public class InvalidSubqueryReplacer : SingleReplaceAstDelegate<SqlSubQuery, SqlSubQuery, ToSnowContext>
{
    protected override bool IsApplicable(SqlSubQuery node, ToSnowContext context)
    {
        return Decorations.GetDecorationIsInvalidSubquery(node, context.ItemInstance);
    }

    protected override SqlSubQuery NewNode(SqlSubQuery node, ToSnowContext ctx)
    {
        // No rewrite happens: the original node is returned, so the marker is the only change in
        // the output.
        var result = node;
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.GeneralInvalidSubquery, position: CommentPos.Above);
        return result;
    }
}
