using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Observes temp defining queries: a SELECT ... INTO #temp FROM &lt;base&gt; WHERE ...
/// Captures the base table, target temp table, cursor columns, and filter predicate.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedTempDefiningQueryCollector : TestbedMiningCollectorBase<SqlSelectBody>
{
    [ImportingConstructor]
    public TestbedTempDefiningQueryCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService)
        : base(store, migrationDataService)
    {
    }

    /// <inheritdoc />
    protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // Only in object scope (procedures, functions, etc.) — not standalone DML
        if (!ctx.IsMineableObjectScope || node.IntoClause == null || node.WhereClause?.Condition == null)
        {
            return;
        }

        // Check if any target is a table-materializing symbol.
        if (HasTableMaterializingTarget(node, ctx))
        {
            // The condition is registered as an operand root so the operand names collected
            // beneath it can later be read through GetOperandNames during exit.
            ctx.RegisterOperandRoot(node.WhereClause.Condition);
        }
    }

    /// <inheritdoc />
    protected sealed override void ExitNode(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // Unlike enter, exit does not require a WHERE clause, so an unfiltered SELECT INTO still
        // records its base table with a null filter and no cursor columns.
        if (!ctx.IsMineableObjectScope || node.IntoClause == null)
        {
            return;
        }

        foreach (SqlArgumentBase arg in node.IntoClause.Arguments)
        {
            if (arg is not SqlArgument sqlArg || !sqlArg.HasName)
            {
                continue;
            }

            ISqlName targetName = sqlArg.GetName();
            // Targets that do not resolve to a DDL symbol are skipped silently. Each resolved
            // target adds its own record, so several INTO targets add several records.
            IDdlSymbol? temp = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(targetName);
            if (temp == null)
            {
                continue;
            }

            // Found a temp target; now resolve the FROM base table
            this.RecordTempDefiningQuery(node, targetName, temp, ctx);
        }
    }

    /// <summary>
    /// Checks if any INTO clause target is a table-materializing symbol.
    /// </summary>
    private static bool HasTableMaterializingTarget(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        foreach (SqlArgumentBase arg in node.IntoClause!.Arguments)
        {
            if (arg is not SqlArgument sqlArg || !sqlArg.HasName)
            {
                continue;
            }

            ISqlName targetName = sqlArg.GetName();
            IDdlSymbol? temp = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(targetName);
            if (temp != null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Records the temp defining query with base table, target temp, and filter.
    /// </summary>
    private void RecordTempDefiningQuery(
        SqlSelectBody node,
        ISqlName targetName,
        IDdlSymbol tempSymbol,
        PreConversionAssessmentContext ctx)
    {
        // Resolve FROM base table
        if (node.FromClause?.SingleTableSource is not ISqlSingleTableReference tableRef)
        {
            return;
        }

        IDdlSymbol? baseSymbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(tableRef.GetBaseTableName());
        if (baseSymbol == null)
        {
            return;
        }

        string baseTable = MiningResolution.GetQualifiedName(baseSymbol);
        if (baseSymbol is IViewSymbol baseView)
        {
            // FROM <view> resolves to the view's base table when one can be found.
            string? resolvedBase = MiningResolution.TryResolveViewBaseTable(baseView);
            // If the view's base table cannot be found, the view's own qualified name is kept as
            // the base.
            if (resolvedBase != null)
            {
                baseTable = resolvedBase;
            }
        }

        string targetTemp = MiningResolution.GetQualifiedName(tempSymbol);
        // A record needs both names. An empty qualified name on either side drops the query.
        if (string.IsNullOrEmpty(baseTable) || string.IsNullOrEmpty(targetTemp))
        {
            return;
        }

        // Build sentinel-filter AST and cursor columns
        PredicateNode? filter = null;
        IReadOnlyList<ResolvedColumnRef> cursorColumns = System.Array.Empty<ResolvedColumnRef>();

        if (node.WhereClause?.Condition is SqlExpr whereCondition)
        {
            // The "select_into" tag and the unquoted target name label the filter. cursorColumns
            // is filled only on this path and otherwise stays empty.
            filter = CardinalityFilterBuilder.BuildFilterFromNames(
                whereCondition,
                ctx.GetOperandNames(whereCondition),
                ctx,
                targetName.GetName(NameFormat.SimpleQualified),
                "select_into",
                out cursorColumns);
        }

        // Queries are appended without deduplication, so a revisited node would add a duplicate
        // entry.
        var record = this.GetObjectRecord(ctx);
        record.TempDefiningQueries.Add(new TempDefiningQueryRecord(
            TempTable: targetTemp,
            BaseTable: baseTable,
            Filter: filter,
            FilterColumns: cursorColumns));
    }
}
