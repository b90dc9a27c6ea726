/*
 * Handles RETURNING clauses of UPDATE and DELETE statements that return exactly one rowid
 * expression into one named local variable, excluding BULK COLLECT targets. In that case the
 * registry records the variable as capturing a rowid of the statement's target table. The variable
 * name is also stored as a decoration on the parent statement. Any failed condition, or disabled
 * rowid conversion, leaves everything unchanged.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.OraToSnow;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRowIdDmlReturningCapturePreProcess : BaseSearchAstDelegate<OraReturningClause, OraPreprocessContext>
{
    private readonly OraConversionService conversionService;
    private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

    [ImportingConstructor]
    public OraRowIdDmlReturningCapturePreProcess(
        OraConversionService conversionService,
        RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
    {
        this.conversionService = conversionService;
        this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
    }

    protected override void Visit(OraReturningClause node, OraPreprocessContext ctx)
    {
        if (!this.conversionService.EnableRowIdConversion)
        {
            return;
        }
        // The clause must sit directly under an UPDATE or DELETE statement; single rowid
        // expression, single non-bulk output argument that is a plain name, and a resolvable
        // target table name are all required.
        if (!(ctx.Parent is ISqlStatement parentStatement)
            || !(parentStatement is OraUpdateStatement || parentStatement is OraDeleteStatement)
            || node.ExprSequence.Count != 1
            || !OraRowIdTransformationUtils.IsRowIdExpr(node.ExprSequence.First)
            || node.RetuningIntoClause is OraPlBulkCollectIntoClause
            || node.RetuningIntoClause.Arguments.Count != 1
            || !(node.RetuningIntoClause.Arguments.First is SqlArgument outputArgument)
            || !(outputArgument.Expr is SqlSingleNameExpr outputExpr)
            || !OraRowIdTransformationUtils.TryGetUpdateOrDeleteTargetTableName(parentStatement, out var targetTableName))
        {
            return;
        }

        // The output name must resolve as a local variable symbol; other symbols or an unresolved
        // name stop here.
        var outputSymbol = ctx.SymbolResolver?.GetSymbol<ILocalVariableSymbol>(outputExpr);
        if (outputSymbol is null)
        {
            return;
        }

        // The table symbol may be null if resolution fails, and is passed on unchanged.
        var tableSymbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(targetTableName);
        this.rowIdLocatorTablesRegistry.FlagRowIdInsertCapture(outputSymbol, tableSymbol);
        // The decoration is attached to the UPDATE or DELETE statement, not to the RETURNING
        // clause.
        OraDecorations.SetRowIdInsertCaptureVariable(parentStatement, ctx.ItemInstance, outputExpr.GetName());
    }
}
