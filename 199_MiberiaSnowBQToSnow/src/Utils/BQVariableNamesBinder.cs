/*
 * Rewrites variable references for output. A name decorated as a session variable reference
 * becomes $name. A name the binding manager reports as a binding, and not as one that must stay
 * unbound, becomes :name. Any other name is returned unchanged.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow.Utils;

public static class BQVariableNamesBinder
{
    public static SqlSingleNameExpr BindVariableName(SqlSingleNameExpr singleNameExpr, BQToSnowContext context)
    {
        var emit = SqlEmit.Instance;
        var variableName = singleNameExpr.GetName(NameFormat.SimpleQualified);

        // The dollar check comes first, so a name that meets both conditions gets the $ prefix.
        if (RequiresDollarBinding(singleNameExpr, context))
            return emit.SingleNameExpr($"${variableName}");

        if (RequiresColonBinding(singleNameExpr, context))
            return emit.SingleNameExpr($":{variableName}");

        return singleNameExpr;
    }

    /// <summary>
    /// True exactly when BindVariableName would return a new prefixed name instead of the original.
    /// </summary>
    public static bool RequiresBinding(SqlSingleNameExpr singleNameExpr, BQToSnowContext context)
    {
        return RequiresColonBinding(singleNameExpr, context) ||
            RequiresDollarBinding(singleNameExpr, context);
    }

    private static bool RequiresColonBinding(SqlSingleNameExpr singleNameExpr, BQToSnowContext context)
    {
        var bindingManager = BQBindingManager.Instance;

        return bindingManager.IsBinding(singleNameExpr, context.ItemInstance) &&
            !bindingManager.MustNotBeBinded(singleNameExpr, context.ItemInstance);
    }

    private static bool RequiresDollarBinding(SqlSingleNameExpr singleNameExpr, BQToSnowContext context)
    {
        return BQDecorations.GetDecorationIsSessionVariableReference(singleNameExpr, context.ItemInstance);
    }
}
