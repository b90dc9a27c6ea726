/*
 * When a cursor is set from a SELECT inside a stored procedure scope, records that cursor's output
 * shape on the procedure symbol. The shape holds the SELECT's projection names, an order that can
 * be replayed if one is found, and whether a private order column is materialized. The cursor is
 * recorded under its simple-qualified name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Transact.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlOutputCursorColumnsLoader : SearchAstDelegate<TSqlSetCursor, TSqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override void Visit(TSqlSetCursor node, TSqlSymbolLoaderContext ctx)
    {
        // Only assignments whose first alternative holds a SqlSelect carry a shape; any other
        // cursor source is ignored.
        if (!node.Expr.HasValue1 || node.Expr.Value1 is not SqlSelect select)
            return;

        // Outside a stored procedure scope As returns null and nothing is recorded.
        var storedProcedure = ctx.SymbolTableLoader.CurrentScope.As<TSqlProcedureSymbol>();
        if (storedProcedure is null)
            return;

        var projectionNames = TSqlOutputCursorShape.GetProjectionNames(select);
        // The bool result is not checked, so replayableOrder is passed on as the method left it,
        // whether or not an order was found.
        TSqlOutputCursorShape.TryGetReplayableOrder(select, out var replayableOrder);
        storedProcedure.SetOutputCursorShape(
            node.CursorName.GetName(NameFormat.SimpleQualified),
            projectionNames,
            replayableOrder,
            TSqlOutputCursorShape.MaterializesPrivateOrderColumn(select, node, storedProcedure.HasSimpleName));
    }
}
