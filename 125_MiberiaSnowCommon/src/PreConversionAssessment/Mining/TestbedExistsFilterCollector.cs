using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Records the predicate a correlated EXISTS filters its own table by, built with the shared filter builder so it
/// matches filters built elsewhere. Anchored on the EXISTS's own inner SELECT body while it is on the walk stack.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedExistsFilterCollector : TestbedMiningCollectorBase<SqlSelectBody>
{
    [ImportingConstructor]
    public TestbedExistsFilterCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService)
        : base(store, migrationDataService) { }

    protected sealed override void EnterNodeLogic(SqlSelectBody node,
                                                  PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope) return;
        SqlExistsPredicate? exists = FindEnclosingExists(node, ctx);
        if (exists == null) return;
        // Only a single base-table source is anchored; joins or derived sources give no gate
        // filter.
        if (node.FromClause?.SingleTableSource is not ISqlSingleTableReference tableReference) return;

        var table = ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(
            tableReference.GetBaseTableName());
        if (table == null) return;
        string tableName = MiningResolution.GetQualifiedName(table);
        if (string.IsNullOrEmpty(tableName)) return;

        // The base-table columns the predicate reads are stored with the gate.
        var predicate = CardinalityFilterBuilder.BuildFilter(
            node.WhereClause?.Condition, ctx, null, null, out var columns);
        // The whole EXISTS is printed, not just this body, so the record shows the gate as
        // written.
        string statement = NodePrinter.PrettyPrint(exists, locator: ctx.CurrentFileLocator);
        GetObjectRecord(ctx).ExistsGates.Add(
            new ExistsGateRecord(statement, tableName, predicate, columns));
    }

    // A nested SELECT body between this body and the EXISTS owns its own WHERE, so this body is not the gate's.
    private static SqlExistsPredicate? FindEnclosingExists(SqlSelectBody node,
        PreConversionAssessmentContext ctx)
    {
        // Walks outward from the nearest ancestor; the first SELECT body or EXISTS met decides the
        // result.
        foreach (Zenletia.Common.AST.Compound parent in ctx.GetParents())
        {
            // The node itself may appear among the parents and must not end the search.
            if (ReferenceEquals(parent, node)) continue;
            if (parent is SqlSelectBody) return null;
            if (parent is SqlExistsPredicate exists) return exists;
        }

        return null;
    }
}
