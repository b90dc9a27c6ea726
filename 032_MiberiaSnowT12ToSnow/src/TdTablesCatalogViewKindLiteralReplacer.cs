/*
 * Rewrites literals that TdDecorations marks as table-kind comparison literals inside catalog view
 * definitions, and builds each new literal with TdTablesCatalogViewDefinition.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Substitutes table-type comparison literals (`'V'`, `'T'`, ...) referencing the
/// TD-only <c>TableKind</c> alias inside catalog view definitions.
/// </summary>
[System.ComponentModel.Composition.Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdTablesCatalogViewKindLiteralReplacer : TdSingleReplaceAstDelegate<SqlLiteralExpr, SqlLiteralExpr, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlLiteralExpr node, T12ToSnowReplacerContext context)
    {
        // The check depends only on the literal and the current item instance.
        return TdDecorations.IsTablesCatalogViewKindLiteral(node, context.ItemInstance);
    }

    protected override SqlLiteralExpr NewNode(SqlLiteralExpr node, T12ToSnowReplacerContext ctx)
    {
        // Receives the whole context, not just the node, to build the substitute literal.
        return TdTablesCatalogViewDefinition.BuildViewTableTypeLiteral(node, ctx);
    }
}
