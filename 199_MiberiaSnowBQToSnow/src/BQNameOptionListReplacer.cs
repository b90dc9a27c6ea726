/*
 * Turns a BQNameOption into a column name paired with a COMMENT clause built from the option's
 * first value, and marks the original node as migrated in the assessment. Children are skipped
 * before the base hook runs, so the option's subtree is not visited separately.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.BQ.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQNameOptionListReplacer : SingleReplaceAstDelegate<BQNameOption, SfColumnNameComment, BQToSnowContext>
{
    protected override void BeforeChildren(BQNameOption node, BQToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    protected override SfColumnNameComment NewNode(BQNameOption node, BQToSnowContext ctx)
    {
        // The first option must be a SqlNameExprValue, otherwise this cast throws.
        var optionValue = ((SqlNameExprValue)node.ViewOptions.OptionsList.First).Value;
        // The null-conditional stops the whole chain on a null value, so the description becomes
        // null.
        var sanitizedDescription = optionValue.Value?.GetValue().RemoveMultipleQuotes();

        var commentClause = Sf.CommentClause(Sql.LiteralExpr(sanitizedDescription));

        var newNode = Sf.ColumnNameComment(node.Name, commentClause);
        AssessmentExtensions.MarkTransformation(ctx.OriginalNode, ctx, AssessmentStatus.Migrated);

        return newNode;
    }
}
