/*
 * Replaces qualified names inside embedded SQL statements with indexed bindings. The binding
 * manager decides which names are bound. Each replaced name gets a leading EWI on object name
 * casing that carries the original JavaScript-format name. Outside an embedded statement context
 * nothing is replaced.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdQualifiedNameBindingReplacer : TdSingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlExprName, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(SqlQualifiedNameExpr node, T12ToSnowReplacerContext context)
    {
        if (context is T12EmbeddedStatementContext embeddedStatementContext)
        {
            // Set as a side effect of the applicability check with |=, so one name with missing
            // dependencies keeps the flag true for the rest of the statement.
            embeddedStatementContext.StatementHasMissingDependencies |= 
                TdBindingManager.Instance.HasMissingDependencies(node, embeddedStatementContext.ItemInstance);

            bool mustNotBeBinded = TdBindingManager.Instance.MustNotBeBinded(node, embeddedStatementContext.ItemInstance);

            // Replaced only when the name is a binding and is not marked as one that must not be
            // bound.
            return !mustNotBeBinded && TdBindingManager.Instance.IsBinding(node, context.ItemInstance);
        }

        return false;
    }

    protected override SqlExprName NewNode(SqlQualifiedNameExpr node, T12ToSnowReplacerContext ctx)
    {
        // Stays the original node in a non-embedded context, which IsApplicable never lets
        // through.
        SqlExprName result = node;

        if (ctx is T12EmbeddedStatementContext embeddedStatementContext)
        {
            result = BindingTransformer.Instance.CreateAddIndexedBinding(node.GetName(NameFormat.Javascript), embeddedStatementContext, TdBindingManager.Instance);
        }

        AddCastEwi(result, ctx);
        return result;
    }

    private void AddCastEwi(SqlExprName result, T12ToSnowReplacerContext ctx)
    {
        // The EWI uses the original node's name, not the binding's, so the message still shows the
        // name as written; the cast relies on the original node being a qualified name expression.
        string name = ((SqlQualifiedNameExpr)ctx.OriginalNode).GetName(NameFormat.Javascript);

        const IssueName issueName = IssueName.ObjectNameCasingDiscovery;
        CommentPos pos = CommentPos.Leading;


        EwiProcessor.AddEwiDecoration(result, ctx, issueName, pos, name);
    }
}
