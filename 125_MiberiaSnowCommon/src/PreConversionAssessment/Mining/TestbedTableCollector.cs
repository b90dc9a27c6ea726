/*
 * Builds a testbed table record for each CREATE TABLE whose code-unit id and table symbol both
 * resolve. On enter, the record is stored under the code-unit id and a computed-table scope is
 * opened on the context with the names of the computed columns. The builder then captures values.
 * On exit, the stored table is replaced with one carrying the computed values. EndComputedTable
 * runs for the node in every case.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Exported under the same contract string as the other collectors, as an AST delegate.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedTableCollector
    : BaseAssessmentVisitor<SqlCreateTable, PreConversionAssessmentContext>
{
    private readonly ITestbedMiningStore store;
    private readonly TestbedTableRecordBuilder recordBuilder;
    private readonly IComputedColumnValueBuilder computedValueBuilder;

    [ImportingConstructor]
    public TestbedTableCollector(
        ITestbedMiningStore store,
        TestbedTableRecordBuilder recordBuilder,
        IComputedColumnValueBuilder computedValueBuilder)
    {
        this.store = store;
        this.recordBuilder = recordBuilder;
        this.computedValueBuilder = computedValueBuilder;
    }

    /// <inheritdoc />
    protected sealed override void EnterNodeLogic(SqlCreateTable node, PreConversionAssessmentContext ctx)
    {
        string codeUnitId = AssessmentDecorations.GetCodeUnitId(node, ctx.ItemInstance);
        // Nodes with no code-unit id get no record and no computed-table scope.
        if (string.IsNullOrEmpty(codeUnitId))
        {
            return;
        }

        ITableSymbol symbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(codeUnitId);
        // Nodes whose table symbol does not resolve get no record and no computed-table scope.
        if (symbol == null)
        {
            return;
        }

        TestbedTable table = this.recordBuilder.Build(symbol, codeUnitId, ctx.Mappings, ctx.SymbolResolver);
        // Keyed by code-unit id; ExitNodeLogic reads the Table back through the same key.
        this.store.GetOrAdd(codeUnitId).Table = table;

        // Only columns whose IsComputed is exactly true are listed; a null counts as not computed.
        ctx.BeginComputedTable(
            node,
            codeUnitId,
            table.Columns.Where(static column => column.IsComputed == true).Select(static column => column.Name));
        // Runs after the computed-table scope for this node has been opened on the context.
        this.computedValueBuilder.CaptureValues(table, symbol, ctx);
    }

    /// <inheritdoc />
    protected sealed override void ExitNodeLogic(SqlCreateTable node, PreConversionAssessmentContext ctx)
    {
        // The finally block ends the scope on every path, including both early returns below.
        try
        {
            string key = AssessmentDecorations.GetCodeUnitId(node, ctx.ItemInstance);
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // GetOrAdd can create an empty record here when nothing was stored on enter; that
            // record is left without a Table.
            var record = this.store.GetOrAdd(key);
            if (record.Table is not { } table)
            {
                return;
            }

            // The stored table is replaced by the result of WithComputedValues.
            record.Table = this.computedValueBuilder.WithComputedValues(table, ctx);
        }
        finally
        {
            ctx.EndComputedTable(node);
        }
    }
}
