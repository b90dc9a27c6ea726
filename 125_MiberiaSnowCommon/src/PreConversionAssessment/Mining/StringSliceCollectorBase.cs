/*
 * Gives string-slice collectors one helper that traces a column back to its base table and column,
 * using the object record's temporary-column origins, and appends the layout to that record's
 * string layouts. Subclasses supply the node type and call AddStringLayout once they hold a column
 * and a layout.
 */
#nullable enable

using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// Shared collection step of the string-slice miners: records a column's string layout against its base table and column.
public abstract class StringSliceCollectorBase<TNode> : TestbedMiningCollectorBase<TNode> where TNode : class, IAst
{
    private readonly IColumnOriginResolver originResolver;

    protected StringSliceCollectorBase(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IColumnOriginResolver originResolver)
        : base(store, migrationDataService) => this.originResolver = originResolver;

    protected void AddStringLayout(PreConversionAssessmentContext ctx, IColumnSymbol column, TestbedStringLayout layout)
    {
        var record = GetObjectRecord(ctx);
        var origin = originResolver.ResolveBaseTableAndColumn(column, record.TempColumnOrigins);
        // A layout is stored only when the resolver returns a non-empty table name; a column with
        // no resolvable base table adds nothing.
        if (origin.Table is { Length: > 0 })
        {
            record.StringLayouts.Add(new StringLayoutRef(origin.Table, origin.Column, layout));
        }
    }
}
