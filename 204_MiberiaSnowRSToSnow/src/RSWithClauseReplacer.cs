/*
 * Replaces a standalone RS statement holding a WITH clause with the several statements the
 * WITH-clause helper produces, wrapping each back as an RS statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSWithClauseReplacer
    : MultiReplaceAstDelegate<RSStat, RSStat, RSToSnowContext>
{
    private readonly IRSWithClauseHelper WithClauseHelper;
    private static RSEmit RS => RSEmit.Instance;

    [ImportingConstructor]
    public RSWithClauseReplacer([Import(AllowDefault = false)] IRSWithClauseHelper withClauseHelper)
    {
        WithClauseHelper = withClauseHelper;
    }

    /// <summary>
    /// The decoration check on the context's item instance decides which statements are rewritten.
    /// </summary>
    protected override bool IsApplicable(RSStat node, RSToSnowContext context)
        => RSDecorations.ShouldTransformWithClause(node, context.ItemInstance);

    protected override RSStat[] NewNodes(RSStat node, RSToSnowContext ctx)
    {
        // The cast throws if an applicable statement does not wrap a WITH.
        var stmt = (SqlWithCte)node.Stat;
        // Every produced compound (creates, main statement, drops) is cast to a SQL statement
        // before wrapping, keeping the helper's order.
        return WithClauseHelper.TransformWithClause(stmt, ctx)
            .Select(stat => RS.Stat((ISqlStatement)stat))
            .ToArray();
    }
}
