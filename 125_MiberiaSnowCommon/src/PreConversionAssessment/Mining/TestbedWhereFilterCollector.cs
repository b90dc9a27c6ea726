using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Testbed collector for <c>WHERE</c> predicates: records row-filter conditions that bind a column to a literal.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedWhereFilterCollector : TestbedMiningCollectorBase<SqlWhereClause>
{
    private readonly ILocationService locationService;

    /// <summary>
    /// Initializes a new instance of the <see cref="TestbedWhereFilterCollector"/> class.
    /// </summary>
    [ImportingConstructor]
    public TestbedWhereFilterCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        ILocationService locationService)
        : base(store, migrationDataService)
    {
        this.locationService = locationService;
    }

    /// <inheritdoc />
    protected override void Visit(SqlWhereClause node, PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }

        var condition = node.Condition;
        // A missing condition or a WHERE outside a row-filter owner, such as one in an
        // unqualifying statement, is skipped.
        if (condition == null || !IsRowFilter(node, ctx))
        {
            return;
        }

        var filter = CardinalityFilterBuilder.BuildFilter(condition, ctx, null, null, out var filterColumns, false);
        // Filters with no column-to-literal atom are dropped, so only literal row filters are
        // stored.
        if (!SqlWhereFilterPredicate.BindsLiteralColumnAtom(filter))
        {
            return;
        }

        SqlWhereFilterPredicate.AddWhereFilter(
            GetObjectRecord(ctx),
            locationService.GetNodeStartLine(node, ctx.CurrentFileLocator),
            NodePrinter.PrettyPrint(condition, null, ctx.CurrentFileLocator)?.Trim() ?? string.Empty,
            filterColumns,
            filter);
    }

    /// <summary>
    /// Whether <paramref name="node"/>'s enclosing nodes make its <c>WHERE</c> a row filter.
    /// </summary>
    private static bool IsRowFilter(SqlWhereClause node, PreConversionAssessmentContext ctx)
    {
        return SqlWhereFilterPredicate.IsRowFilterOwner(AncestorTypes(node, ctx));
    }

    /// <summary>The types of the enclosing nodes, excluding <paramref name="node"/> itself.</summary>
    private static IEnumerable<Type> AncestorTypes(SqlWhereClause node, PreConversionAssessmentContext ctx)
    {
        foreach (Compound parent in ctx.GetParents())
        {
            // The parent chain includes the clause itself, which would otherwise appear among its
            // own ancestor types.
            if (parent != node)
            {
                yield return parent.GetType();
            }
        }
    }
}
