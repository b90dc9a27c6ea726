using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Shared ingestion for an integer key already reduced to a calendar date. The derived date itself is never a
/// lineage join key, but its base column is: a table filtered by a cast date expression needs a downstream predecessor
/// on that column exactly as it does for a literal or variable predicate. Resolution is intentionally column-only.
/// </summary>
public abstract class TestbedDateKeyCollector<TNode> : TestbedMiningCollectorBase<TNode>
    where TNode : class, IAst
{
    private readonly IColumnOriginResolver originResolver;

    protected TestbedDateKeyCollector(
        ITestbedMiningStore store, IMigrationDataService migrationDataService,
        IColumnOriginResolver originResolver) : base(store, migrationDataService)
    {
        this.originResolver = originResolver;
    }

    protected void AddDateKeyColumn(PreConversionAssessmentContext ctx, IColumnSymbol column)
    {
        MiningObjectRecord record = GetObjectRecord(ctx);
        // Temporary-table columns are traced through the record's own temp origins to their base
        // table and column.
        ColumnOrigin origin = originResolver.ResolveBaseTableAndColumn(column, record.TempColumnOrigins);
        string table = origin.Table;
        // A column whose base table cannot be traced is dropped, since only a real table can be a
        // lineage key.
        if (table is { Length: > 0 })
            record.DateKeyColumns.Add(new DateKeyColumnRef(origin.Table, origin.Column));
    }
}
