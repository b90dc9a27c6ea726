/*
 * Shared by collectors that record values compared against or written to columns.
 * AddClassifiedConstantPredicate turns a comparison into a ConstantPredicateRecord, taking the
 * value kind and operand trees from the classifier. AddClassifiedAssignment turns a write into an
 * AssignmentRecord, adding a source table and column when the copied-column tracer finds them. The
 * AddInsertAssignment overloads first resolve the INSERT target column by name and skip unresolved
 * ones. Rows go to the record GetObjectRecord returns for the current context.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// The value-side half of the column-level mining vocabulary: classifies a query's own
// values for predicate and assignment rows.
public abstract class TestbedValuePredicateCollectorBase<TNode> : TestbedMiningCollectorBase<TNode>
    where TNode : class, IAst
{
    private readonly IValueExpressionClassifier classifier;
    private readonly ICopiedColumnTracer copiedColumnTracer;

    protected TestbedValuePredicateCollectorBase(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier,
        ICopiedColumnTracer copiedColumnTracer)
        : base(store, migrationDataService)
    {
        this.classifier = classifier;
        this.copiedColumnTracer = copiedColumnTracer;
    }

    /// <summary>
    /// Exposes the private classifier's function test to derived collectors.
    /// </summary>
    protected bool IsFunctionValued(SqlExpr value) => classifier.IsFunctionValued(value);

    /// <summary>
    /// Adds one row per call. An empty valueExpressions list skips the join check and still records
    /// a row; the operands hold the subject first, so operands[1] is the first compared value.
    /// </summary>
    protected void AddClassifiedConstantPredicate(
        PreConversionAssessmentContext ctx,
        IColumnSymbol column,
        string @operator,
        IReadOnlyList<string> values,
        IReadOnlyList<SqlExpr> valueExpressions,
        SqlExpr? subject = null,
        LikePattern? like = null)
    {
        // Values that all name unresolved columns make a join predicate, never a constant.
        if (valueExpressions.Count > 0
            && valueExpressions.All(value => IsUnresolvedColumnReference(value, ctx)))
        {
            return;
        }

        // The operands include the subject, while the classification covers only the values.
        var operands = BuildPredicateOperands(ctx, subject, valueExpressions);
        var classified = classifier.Classify(valueExpressions, ctx);
        var valueKind = classified?.Kind;

        // An equality against the run date is recorded as a run-date lookup.
        if (IsRunDateLookup(ctx, @operator, subject, operands))
        {
            valueKind = "run_date";
        }

        // ValueKind may have been replaced by run_date while Value and DependsOn still come from
        // the classifier.
        GetObjectRecord(ctx).ConstantPredicates.Add(new ConstantPredicateRecord(
            DeclaringTable(column),
            MiningResolution.GetDeclaringColumnName(column, ctx.SymbolResolver),
            @operator,
            values)
        {
            ValueKind = valueKind,
            Value = classified?.Value,
            DependsOn = classified?.EmittedDependencies(),
            IsNoOp = IsNonConstrainingInequality(@operator, classified),
            Operands = operands,
            Like = like
        });
    }

    // A value that is a qualified name resolving to no column.
    private static bool IsUnresolvedColumnReference(SqlExpr value, PreConversionAssessmentContext ctx)
        => value?.GetExpr() is ISqlQualifiedName and ISqlName name &&
           MiningResolution.ResolveColumn(name, ctx.SymbolResolver) == null;

    /// <summary>
    /// Needs a subject and exactly one value, so a comparison with several values gives more than
    /// two operands and never qualifies.
    /// </summary>
    private static bool IsRunDateLookup(
        PreConversionAssessmentContext ctx,
        string @operator,
        SqlExpr? subject,
        IReadOnlyList<ValueNode>? operands)
        => subject != null && operands is { Count: 2 }
           && CardinalityComparison.Normalize(@operator) == "="
           && RunDateRecognizer.IsRunDate(ctx.Mappings, operands[1]);

    // The classifier's operand trees for the subject followed by the values; null when
    // there are none.
    private IReadOnlyList<ValueNode>? BuildPredicateOperands(
        PreConversionAssessmentContext ctx,
        SqlExpr? subject,
        IReadOnlyList<SqlExpr> valueExpressions)
    {
        var expressions = new List<SqlExpr>();
        if (subject != null)
        {
            expressions.Add(subject);
        }

        // Tolerates a null list even though the signature declares it non-nullable.
        if (valueExpressions != null)
        {
            expressions.AddRange(valueExpressions);
        }

        // Null rather than an empty list when there is neither a subject nor a value.
        return expressions.Count == 0 ? null : classifier.BuildOperands(expressions, ctx);
    }

    protected void AddClassifiedAssignment(
        PreConversionAssessmentContext ctx,
        IColumnSymbol column,
        string value,
        SqlExpr valueExpression)
    {
        // Tracing runs on the raw expression apart from classification, so a row can carry both a
        // source column and a value kind.
        var origin = copiedColumnTracer.Trace(valueExpression, ctx.SymbolResolver);
        var record = new AssignmentRecord(
            DeclaringTable(column),
            MiningResolution.GetDeclaringColumnName(column, ctx.SymbolResolver),
            value)
        {
            SourceTable = origin?.Table,
            SourceColumn = origin?.Column
        };
        var classified = classifier.Classify([valueExpression], ctx);
        // Three outcomes: an unclassified literal is marked literal, any other unclassified value
        // keeps no kind, and a classified value takes kind, expression and dependencies from the
        // classifier.
        if (classified == null && classifier.IsLiteral(valueExpression))
        {
            // The with expression copies the record, leaving the base record for the other
            // branches unchanged.
            GetObjectRecord(ctx).Assignments.Add(record with { ValueKind = "literal" });
        }
        else if (classified == null)
        {
            GetObjectRecord(ctx).Assignments.Add(record);
        }
        else
        {
            GetObjectRecord(ctx).Assignments.Add(record with
            {
                ValueKind = classified.Kind,
                ValueExpression = classified.Value,
                DependsOn = classified.EmittedDependencies()
            });
        }
    }

    /// <summary>
    /// Takes the simple column name from the INSERT column-list entry, then defers to the string
    /// overload.
    /// </summary>
    protected void AddInsertAssignment(
        PreConversionAssessmentContext ctx,
        ISqlName target,
        SqlExpr columnEntry,
        SqlExpr value)
        => AddInsertAssignment(ctx, target, MiningResolution.GetSimpleColumnName(columnEntry), value);

    protected void AddInsertAssignment(
        PreConversionAssessmentContext ctx,
        ISqlName target,
        string columnName,
        SqlExpr value)
    {
        // Unresolved target columns yield no row.
        var column = MiningResolution.ResolveInsertTargetColumn(target, columnName, ctx.SymbolResolver);
        if (column == null)
        {
            return;
        }

        AddClassifiedAssignment(ctx, column, MiningResolution.RenderValue(value, ctx), value);
    }

    /// <summary>
    /// Gives true or null, never false, so IsNoOp is set only for an &lt;&gt; comparison against a
    /// value the classifier marks as not pinnable.
    /// </summary>
    private static bool? IsNonConstrainingInequality(string @operator, ClassifiedValue? classified)
        => classified != null && !classified.IsPinnable && IsInequality(@operator) ? true : null;

    /// <summary>
    /// The operator is normalized first, so any spelling that normalizes to &lt;&gt; counts.
    /// </summary>
    private static bool IsInequality(string @operator)
        => CardinalityComparison.Normalize(@operator) == "<>";
}
