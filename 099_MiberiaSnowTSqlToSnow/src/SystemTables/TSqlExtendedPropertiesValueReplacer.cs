/*
 * Turns qualified references to an extended property value into references to the COMMENT column
 * of the described alias, and marks each one with an issue. It applies only inside a select body
 * decorated with both the source and the described alias. The join to the source is removed by the
 * join elimination replacer, which relies on the same decorations. BeforeChildren runs for every
 * qualified name visited, so parts of qualified names are never rewritten on their own.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlExtendedPropertiesValueReplacer
    : TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExpr, TSqlToSnowContext>
{
    private const string CommentColumn = "COMMENT";

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
    {
        // The nearest enclosing select body holds the alias decorations; without one, the
        // reference is not touched.
        var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        if (selectBody is null)
        {
            return false;
        }

        var sourceAlias = selectBody.GetExtendedPropertiesSourceAlias(ctx.ItemInstance);
        if (string.IsNullOrEmpty(sourceAlias)
            || string.IsNullOrEmpty(selectBody.GetExtendedPropertiesDescribedAlias(ctx.ItemInstance)))
        {
            return false;
        }

        // Whether the reference names the property value is decided against the source alias
        // alone.
        return ExtendedPropertiesAlias.IsPropertyValueReference(node, sourceAlias);
    }

    protected override SqlExpr NewNode(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
    {
        // The described alias is looked up again here; if it is empty, the reference is returned
        // unchanged.
        var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        var describedAlias = selectBody?.GetExtendedPropertiesDescribedAlias(ctx.ItemInstance);

        if (string.IsNullOrEmpty(describedAlias))
        {
            return node;
        }

        // The copy is built from the described alias and the COMMENT column name; for example,
        // with described alias T the reference ends up pointing at T's COMMENT column.
        var replacement = node.Copy(
            TSql.SingleNameExpr(Sql.Ident(describedAlias)),
            null,
            TSql.SingleNameExpr(Sql.Ident(CommentColumn)),
            ctx);

        EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.ExtendedPropertyValueTransformedToComment, Zenletia.Common.AST.CommentPos.Right);
        return replacement;
    }

    protected override void BeforeChildren(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
    {
        // Children are skipped unconditionally, even when IsApplicable returned false for this
        // node.
        ctx.Visitor.SkipChildren();
    }
}
