using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Testbed collector for view bodies: finds the arms of <c>UNION</c> set operations in views
/// and records each arm's tables, select items, and row-source condition line.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedViewUnionArmCollector : TestbedMiningCollectorBase<SqlSelectBody>
{
    private readonly IColumnOriginResolver originResolver;
    private readonly ILocationService locationService;

    /// <summary>
    /// Initializes a new instance of the <see cref="TestbedViewUnionArmCollector"/> class.
    /// </summary>
    [ImportingConstructor]
    public TestbedViewUnionArmCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IColumnOriginResolver originResolver,
        ILocationService locationService)
        : base(store, migrationDataService)
    {
        this.originResolver = originResolver;
        this.locationService = locationService;
    }

    /// <inheritdoc />
    protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // Only SELECT bodies that are UNION arms inside a view are recorded.
        if (!ctx.IsMineableObjectScope || !IsViewSetOperationArm(node, ctx))
        {
            return;
        }

        // Select items in lineage terms: column refs resolved to their base (Table, Column) identity,
        // literal values read structurally.
        var select = node.Columns.Select(item => ItemOf(item, ctx)).ToList();

        var tables = new List<string>();
        // Becomes false if any FROM element is not a resolved plain table; the arm is still
        // recorded, flagged so consumers can tell the table list is partial.
        bool tablesClean = true;
        if (node.FromClause is { } from)
        {
            foreach (var element in from.Tables)
            {
                // Non-short-circuit &= so every element is still visited and all resolvable tables
                // are collected even after one fails.
                tablesClean &= CollectTables(element, ctx, tables);
            }
        }

        // Line of the arm's WHERE — the row-source condition.
        int? conditionLine = node.WhereClause is { } where
            ? locationService.GetNodeStartLine(where, ctx.CurrentFileLocator)
            : null;

        GetObjectRecord(ctx).UnionArms.Add(new ViewUnionArmRecord(
            locationService.GetNodeStartLine(node, ctx.CurrentFileLocator),
            locationService.GetNodeEndLine(node, ctx.CurrentFileLocator),
            tables,
            select,
            conditionLine,
            tablesClean));
    }

    /// <summary>
    /// Whether <paramref name="node"/> is an arm of a <c>UNION</c> set operation inside a view:
    /// a <see cref="SqlSetOperation"/> whose parts are all <c>UNION</c> parts, or a <c>UNION</c>
    /// <see cref="SqlSetOperationPart"/>, enclosed by a <see cref="SqlCreateView"/>.
    /// </summary>
    private static bool IsViewSetOperationArm(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // Set once a UNION operation or part is passed; reaching the view without one means a
        // plain view body, not an arm.
        bool deeperArm = false;
        foreach (Compound parent in ctx.GetParents())
        {
            switch (parent)
            {
                case SqlSelectBody:
                    // The walk starts at the node itself; any other SELECT body on the way out
                    // means this arm is nested in a subquery.
                    if (parent == node)
                    {
                        continue;
                    }

                    return false;

                case SqlSetOperation setOperation:
                    // A set operation mixing UNION with any other operator disqualifies every arm
                    // beneath it.
                    if (setOperation.Parts.All(part =>
                        part is SqlSetOperationPart { Operator: SqlUnion }))
                    {
                        deeperArm = true;
                        continue;
                    }

                    return false;

                case SqlSetOperationPart { Operator: SqlUnion }:
                    deeperArm = true;
                    continue;

                case SqlCreateView:
                    return deeperArm; // boundary: a view with no set operation is not an arm

                case SqlViewQuery:
                case SqlSelect:
                    // The enclosing view-query nodes between a compound view and its SELECT arm bodies.
                    continue;

                // Any other enclosing node, such as a CTE or expression, means this is not a
                // top-level view arm.
                default:
                    return false;
            }
        }

        // Also reached when no view encloses the node, as with a UNION in a procedure.
        return false;
    }

    /// <summary>
    /// Flattens a row-source element (<c>FROM</c>/<c>JOIN</c> tree) to its named tables. Returns false
    /// when a row source is not a plain resolved table (derived table, unresolved name), in which case
    /// the collected list is incomplete and the classifier must not trust it.
    /// </summary>
    private static bool CollectTables(SqlFromElement element, PreConversionAssessmentContext ctx, List<string> tables)
    {
        switch (element)
        {
            case SqlJoinedTable joined:
                bool clean = CollectTables(joined.TableReference, ctx, tables);
                // A join without a second reference contributes only its first side.
                if (joined.Join.TableReference2.HasValue)
                {
                    clean &= CollectTables(joined.Join.TableReference2.Value, ctx, tables);
                }

                return clean;

            case SqlTableOrQueryFactor { TableOrQuery: { } name }:
                string qualified = ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol>(name)?.GetQualifiedName();
                if (!string.IsNullOrEmpty(qualified))
                {
                    tables.Add(qualified);
                    return true;
                }

                // An unresolved name is left out of the list and marks it incomplete.
                return false;

            default:
                return false;
        }
    }

    /// <summary>
    /// Lineage classification of one select item: a literal carries its value, a column reference carries
    /// its base (Table, Column) identity, anything else neither.
    /// </summary>
    private ViewUnionArmItem ItemOf(SqlExpr item, PreConversionAssessmentContext ctx)
    {
        // Aliased items are classified by their underlying expression; the alias name is ignored.
        var expression = item is ISqlColumnAlias alias ? alias.GetExpression() : item;

        // Literals are checked before column resolution, so a constant item never carries a table
        // identity.
        if (MiningResolution.TryReadPredicateLiteral(expression, out string value))
        {
            return new ViewUnionArmItem(value, null, null);
        }

        var column = MiningResolution.ResolveNamedColumnOperand(expression, ctx.SymbolResolver);
        if (column != null)
        {
            var origin = originResolver.ResolveBaseColumnIdentity(column);
            // A column whose base origin has no table is reported like a computed item, with all
            // fields null.
            if (!string.IsNullOrEmpty(origin.Table))
            {
                return new ViewUnionArmItem(null, origin.Table, origin.Column);
            }
        }

        return new ViewUnionArmItem(null, null, null);
    }
}
