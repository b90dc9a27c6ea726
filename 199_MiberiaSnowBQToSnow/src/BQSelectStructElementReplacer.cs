/*
 * Turns a qualified name `left.right` into a Snowflake semi-structured access on `left`. This
 * happens when the whole name resolves to a struct symbol, or when the type of the left part
 * resolves to STRUCT or ARRAY. The right part is reduced to its simple name, which drops any
 * qualifier. The struct-location, referenced-item and referenced-item-data-type decorations are
 * copied from the old node to the new one, so they stay available after the replacement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Handler to process properties from objects of type "<code>STRUCT</code>".
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQSelectStructElementReplacer : SingleReplaceAstDelegate<SqlQualifiedNameExpr, SfSemiStructuredAccessExpression, BQToSnowContext>
{
    protected override bool IsApplicable(SqlQualifiedNameExpr node, BQToSnowContext context)
    {
        // A null resolved type simply fails the STRUCT/ARRAY test through the null-conditional,
        // leaving the symbol lookup to decide.
        var curr = ResolverLeftExprType(node, context);

        return context.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.StructSymbol>(node.GetName(NameFormat.Qualified)) != null
            || (curr?.Value == SqlType.Struct || curr?.Value == SqlType.Array);
    }

    /// <summary>
    /// Only node.Left is typed, with each key looked up through the context's symbol resolver.
    /// </summary>
    private static Miberia.AnsiSql.SymbolTable.SqlSymbolType? ResolverLeftExprType(SqlQualifiedNameExpr node, BQToSnowContext context)
    {
        return Miberia.BQ.SymbolTable.BQTypeSolver.Instance.GetType(
            node.Left, key => context.SymbolResolver.GetSymbol(key));
    }

    protected override SfSemiStructuredAccessExpression NewNode(SqlQualifiedNameExpr node, BQToSnowContext ctx)
    {
        // Remove qualifier reference (aliasing cases).
        SfSemiStructuredAccessExpression result = Sf.SemiStructuredAccessExpression(node.Left, Sql.SimpleName(Sql.Ident(node.Right.GetName(NameFormat.Simple))));

        // Preserving Decorations.
        TryPreserveReferencedItemDecorations(node, ctx, result);

        return result;
    }

    private void TryPreserveReferencedItemDecorations(SqlQualifiedNameExpr node, BQToSnowContext ctx, SqlExpr result)
    {
        Decorations.SetDecorationStructLocation(result, Decorations.GetDecorationStructLocation(node, ctx.ItemInstance), ctx.ItemInstance);
        Decorations.SetDecorationReferencedItem(result, Decorations.GetDecorationReferencedItem(node, ctx.ItemInstance), ctx.ItemInstance);
        Decorations.SetDecorationReferencedItemDataType(result, Decorations.GetDecorationReferencedItemDataType(node, ctx.ItemInstance), ctx.ItemInstance);
    }
}
