/*
 * Rewrites equality comparisons against columns of the foreign-key system table, but only when the
 * catalog mapper can map the compared column. IsApplicable requires the foreign-key table
 * decoration, a readable name on the left side and a successful mapping. NewNode then turns the
 * right side into an upper-cased literal with its first and last characters removed.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlSystemTablesForeignKeyColumnReplacer(
    [Import(AllowDefault = true)] ISystemCatalogMapper systemCatalogMapper)
        : TSqlSingleReplaceAstDelegate<SqlEql, SqlEql, TSqlToSnowContext>
{
    /// <summary>
    /// This can be null because the import allows a default, so IsApplicable checks it before
    /// calling TryToMapColumn.
    /// </summary>
    internal readonly ISystemCatalogMapper SystemCatalogMapper = systemCatalogMapper;

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
        => TSqlDecorations.IsSysTableForeignKeys(node, ctx.ItemInstance)
        && node.Left.GetExpr().TryGetName(NameFormat.NoEscape, out var id)
        && SystemCatalogMapper is not null
        && SystemCatalogMapper
                .TryToMapColumn(
                    ctx.SymbolResolver.GetSymbol<IColumnSymbol>(id).Parent as IDdlSymbol,
                    id,
                    out var _,
                    out var _);

    protected override SqlEql NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // A function call on the right side is kept as it is. Otherwise the text of the last token
        // loses its first and last characters and is upper-cased, so a token text 'fk' becomes FK.
        // The text must have at least two characters.
        var rightExpr = node.Right is SqlFunctionExpr
            ? node.Right
            : Sql.LiteralExpr(Sql.Literal(node.Right.GetExpr().GetEnd().Text.Remove(
                startIndex: 0,
                count: 1).Remove(
                startIndex: node.Right.GetExpr().GetEnd().Text.Remove(startIndex: 0, count: 1).Length - 1,
                count: 1).ToUpperInvariant()));

        return node.Copy(left: default, alias: default, right: rightExpr, ctx);
    }
}
