using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Testbed collector for <c>SELECT</c> bodies (<c>SELECT … INTO</c>, variable assignments, cursor queries): records
/// variable writes and variable–column bindings, classifying each bound column's type.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedVariableFlowCollector : TestbedMiningCollectorBase<SqlSelectBody>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TestbedVariableFlowCollector"/> class.
    /// </summary>
    [ImportingConstructor]
    public TestbedVariableFlowCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService) : base(store, migrationDataService)
    {
    }

    /// <inheritdoc />
    protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // Bodies outside a mineable object are ignored, so nothing is recorded for them.
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }

        // SELECT INTO is handled first and exclusively; a body with an INTO clause is never
        // treated as a cursor query or an assignment source.
        if (node.IntoClause != null)
        {
            BindSelectInto(node, ctx);
            return;
        }

        // A cursor query body captures its projection shape by ordinal for loop-fetch binding; cursor
        // loops carry no persisted variable writes (the loop variable is a runtime row, not a column bind).
        if (TryCaptureCursorProjections(node, ctx))
        {
            return;
        }

        BindAssignmentValue(node, ctx);
    }

    /// <summary>
    /// Registers a cursor query body's projected columns (in projection order) on the innermost enclosing
    /// cursor declaration, keyed by cursor name, for subsequent loop-fetch variable binding.
    /// </summary>
    private bool TryCaptureCursorProjections(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // Walks outward to the nearest cursor declaration; a nested SELECT body in between means
        // this is a subquery, not the cursor's own query.
        SqlCursorDeclare cursor = null;

        foreach (Compound parent in ctx.GetParents())
        {
            // The parent chain includes the node itself, which must be skipped or the
            // SqlSelectBody check below would always stop the walk.
            if (parent == node)
            {
                continue;
            }

            if (parent is SqlSelectBody)
            {
                return false;
            }

            if (parent is SqlCursorDeclare declare)
            {
                cursor = declare;
                break;
            }
        }

        if (cursor == null)
        {
            return false;
        }

        string cursorName = cursor.CursorName?.GetName(NameFormat.FullyQualified);

        // An unnamed cursor still counts as captured, so the assignment path is skipped, but no
        // projections are registered.
        if (!string.IsNullOrEmpty(cursorName))
        {
            // One entry per projected column in order, including null where a column does not
            // resolve, so ordinals stay aligned with the fetch targets.
            var projections = node.Columns
                .Select(column => MiningResolution.ResolveDefaultedColumnOperand(column, ctx.SymbolResolver))
                .ToList();

            ctx.RegisterCursorProjections(cursorName, projections);
        }

        return true;
    }

    private void BindSelectInto(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        var variables = node.IntoClause.Arguments.ToList();
        var columns = node.Columns.ToList();
        // Variables and columns pair up by position; extra items on the longer side are dropped.
        // For example, 3 INTO targets and 2 columns bind only the first 2.
        int count = Math.Min(variables.Count, columns.Count);

        for (int index = 0; index < count; index++)
        {
            // Unnamed targets are skipped without shifting the pairing, so later variables keep
            // their own column index.
            if (variables[index] is not SqlArgument argument || !argument.HasName)
            {
                continue;
            }

            var name = argument.GetName();

            // A DDL-resolved INTO target is a table, not a procedure variable — skip it.
            if (ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(name) != null)
            {
                continue;
            }

            string variableName = name.GetName(NameFormat.FullyQualified);

            if (string.IsNullOrEmpty(variableName))
            {
                continue;
            }

            // The write is recorded even when the column below does not resolve, so a variable can
            // show a write with no binding.
            RecordVariableWrite(ctx, variableName);

            var column = MiningResolution.ResolveDefaultedColumnOperand(columns[index], ctx.SymbolResolver);

            if (column != null)
            {
                AddBinding(ctx, variableName, column, "select_into");
            }
        }
    }

    private void BindAssignmentValue(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        ISqlVariableAssignment assignment = null;

        // Finds the nearest enclosing assignment; reaching another SELECT body first means this
        // body is nested and is not the assignment's direct value.
        foreach (Compound parent in ctx.GetParents())
        {
            if (parent == node)
            {
                continue;
            }

            if (parent is SqlSelectBody)
            {
                return;
            }

            if (parent is ISqlVariableAssignment found)
            {
                assignment = found;
                break;
            }
        }

        if (assignment == null)
        {
            return;
        }

        var names = assignment.GetAssignedVariableNames().ToList();

        // Only single-variable assignments are bound; with several targets the single-column
        // pairing below would be ambiguous.
        if (names.Count != 1)
        {
            return;
        }

        string variableName = names[0]?.GetName(NameFormat.FullyQualified);

        if (string.IsNullOrEmpty(variableName))
        {
            return;
        }

        // Only the first projection is considered; a body with no columns gives null and resolves
        // to no binding.
        var projection = node.Columns.FirstOrDefault();

        // A SELECT @v = agg(col) FROM … assignment is not a single-column bind — it is recorded as an
        // aggregate assignment, not a plain VariableBinding.
        if (projection != null && CardinalityFilterBuilder.TryResolveAggregate(projection, out _))
        {
            RecordAggregateAssignment(variableName, node, ctx);
            return;
        }

        var column = MiningResolution.ResolveDefaultedColumnOperand(projection, ctx.SymbolResolver);

        if (column != null)
        {
            AddBinding(ctx, variableName, column, "assignment");
        }
    }

    /// <summary>
    /// Captures a <c>SELECT @v = COUNT(…) FROM … WHERE …</c> assignment's counted set:
    /// the variable's identity and filter are recorded, but NO <c>VariableBinding</c> is added.
    /// </summary>
    private void RecordAggregateAssignment(string variableName, SqlSelectBody body, PreConversionAssessmentContext ctx)
    {
        var record = GetObjectRecord(ctx);

        // When the counted set cannot be resolved, nothing is recorded, neither an aggregate
        // assignment nor a fallback binding.
        if (!CardinalityFilterBuilder.ResolveCountedSet(
            body,
            record,
            ctx,
            viaVariable: null,
            source: "assignment",
            out string countedTable,
            out var filter,
            out var filterColumns))
        {
            return;
        }

        record.AggregateAssignments.Add(new AggregateAssignmentRecord(
            MiningResolution.NormalizeVariableName(variableName),
            countedTable,
            filter,
            filterColumns));
    }

    private void AddBinding(PreConversionAssessmentContext ctx, string variableName, Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol column, string source)
    {
        var record = GetObjectRecord(ctx);
        var type = column.Type;
        // Category, precision and scale come from the type mapping; a null column type still
        // produces a record, with a null type text.
        var classification = MiningResolution.ClassifyType(type, ctx.Mappings);

        record.VariableBindings.Add(new VariableBindingRecord(
            variableName,
            MiningResolution.GetQualifiedDeclaringTableName(column),
            MiningResolution.GetDeclaringColumnName(column, ctx.SymbolResolver),
            type?.ToString(),
            source,
            classification.Category,
            classification.Precision,
            classification.Scale));
    }
}
