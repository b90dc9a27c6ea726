/*
 * Replaces a plain name in an embedded SQL statement with an indexed binding when the binding
 * manager reports it as a binding that may be bound. Outside an embedded-statement context,
 * nothing is replaced.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdSingleAccessBindingReplacer : TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Highest; }
    }

    protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
    {
        if (context is T12EmbeddedStatementContext ctx)
        {
            // The OR-assignment keeps the flag set: once any name checked in the statement reports
            // missing dependencies, it stays true. This runs during the applicability check, even
            // for names that end up not replaced.
            ctx.StatementHasMissingDependencies |= TdBindingManager.Instance.HasMissingDependencies(node, ctx.ItemInstance);
            return !TdBindingManager.Instance.MustNotBeBinded(node, ctx.ItemInstance)
                && TdBindingManager.Instance.IsBinding(node, context.ItemInstance);
        }

        else { return false; }
    }

    protected override SqlExpr NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx)
    {
        SqlExpr newNode = node;
        if (ctx is T12EmbeddedStatementContext ctxx)
        {
            newNode = BindingTransformer.Instance.CreateAddIndexedBinding(node.Name.Text, ctxx, TdBindingManager.Instance, node, ctx.ItemInstance);
        }
        // If the context is not an embedded-statement context, the original node is returned
        // unchanged.
        return newNode;
    }
}
