/*
 * Rewrites a bare name into a reference to its alias target when the symbol resolver maps that
 * name to an IPgAliasForSymbol. IsApplicable and NewNode repeat the same resolver lookup on the
 * name's text. NewNode then asks the PgBindingManager singleton whether to wrap the reference as a
 * host parameter.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Common;


namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Replaces a SqlSingleNameExpr that resolves to an IPgAliasForSymbol with the
/// alias target reference. When the node is a registered binding, the reference
/// is emitted as a host parameter.
/// </summary>
[Export("Pg->Snow",typeof(IExtensibleAstDelegate))]
[Export("GP->Snow",typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow",typeof(IExtensibleAstDelegate))]
[Export("RS->Snow",typeof(IExtensibleAstDelegate))]
public class PgAliasParameterUsageReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, PgToSnowContext>
{
    public override PriorityLevel SCPriority =>
        PriorityLevel.Medium;

    protected override bool IsApplicable(SqlSingleNameExpr node, PgToSnowContext context)
    {
        // Any non-null alias symbol for the name qualifies; no other property of the symbol is
        // checked.
        return context.SymbolResolver.GetSymbol<IPgAliasForSymbol>(node.Name.Text) is not null;
    }

    protected override SqlExpr NewNode(SqlSingleNameExpr node, PgToSnowContext ctx)
    {
        IPgAliasForSymbol symbol = ctx.SymbolResolver.GetSymbol<IPgAliasForSymbol>(node.Name.Text);
        var bindingManager = PgBindingManager.Instance;
        SqlExpr replacement;
        var reference = NamelessParamaterHelper.GetReference(symbol.ReferenceSymbolName, ctx);

        // Binding status is looked up for this node and item instance, so the same alias name can
        // come out either wrapped or plain.
        if (bindingManager.IsBinding(node, ctx.ItemInstance))
        {
            replacement = Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)reference));
        }
        else
        {
            replacement = Sql.SingleNameExpr((SqlIdent)reference);
        }

        return replacement;
    }
}
