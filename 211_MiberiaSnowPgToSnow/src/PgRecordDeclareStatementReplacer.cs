/*
 * Rewrites DECLARE statements for Pg, GP, Nz and RS sources when at least one item is classified
 * as something other than Decline. NewNode keeps only items not marked for removal. Surviving
 * items that count as comments but lack the comment-out marker are commented out. If no live item
 * remains, the whole statement is commented out. The removal and comment decorations it reads
 * include those set by RenderRecordDeclaration.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
/// <summary>
/// Handle record types, commenting out the whole declare statement
/// </summary>
public class PgRecordDeclareStatementReplacer : SingleReplaceAstDelegate<SqlDeclareStatement, SqlDeclareStatement, PgToSnowContext>
{
    protected override bool IsApplicable(SqlDeclareStatement node, PgToSnowContext context)
    {
        return node.Value.HasValue
                && node.Value.Value is SqlDeclarationItemList item 
                && item.List.Any(item => item.Item is { } compound && PgRecordUsageClassifier.ClassificationOf(compound, context) != PgRecordUsageKind.Decline);
    }

    protected override SqlDeclareStatement NewNode(SqlDeclareStatement node, PgToSnowContext ctx)
    {
        var all = ( (SqlDeclarationItemList)node.Value.Value).List;
        // Despite its name, the removed variable holds the surviving items. For example, with A
        // marked for removal, B commented and C plain, it holds B and C. anyKept is true because
        // of C, and only B gets commented out.
        var removed = all.Where(item => !IsRemoved(item, ctx.ItemInstance)).ToList();
        var anyKept = removed.Any(item => !IsKeptAsComment(item, ctx.ItemInstance));

        foreach (var item in removed)
        {
            // The marker check keeps an item that was already commented out from being commented
            // out again.
            if (IsKeptAsComment(item, ctx.ItemInstance) && !Decorations.HasCommentOutMarker(item, ctx.ItemInstance))
            {
                Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, item);
                Decorations.SetHasCommentOutMarker(item, ctx.ItemInstance);
            }
        }

        // When every surviving item is a comment, or every item was removed, the whole declare is
        // commented out so that no empty live DECLARE remains.
        if (!anyKept)
        {
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node);
            Decorations.SetHasCommentOutMarker(node, ctx.ItemInstance);
        }

        // The item list is rebuilt from the survivors, so removed items disappear. The statement
        // is returned even when it has been commented out.
        var body = ( (SqlDeclarationItemList)node.Value.Value).Copy(list: Sequence.Create(removed), trackerTokenSource: ctx);
        return node.Copy(value: body, trackerTokenSource: ctx);
    }

    private static bool IsRemoved(SqlDeclarationItemWithSemiColon item, IDecorable instance)
        => Decorations.GetShouldNodeBeRemoved(item, instance)
        || (item.Item is ICompound compound && Decorations.GetShouldNodeBeRemoved(compound, instance));

    private static bool IsKeptAsComment(SqlDeclarationItemWithSemiColon item, IDecorable instance)
        => (Decorations.HasCommentOutMarker(item, instance) || Decorations.IsCommented(item, instance))
            || (item.Item is ICompound compound && (Decorations.HasCommentOutMarker(compound, instance) || Decorations.IsCommented(compound, instance)));
}
