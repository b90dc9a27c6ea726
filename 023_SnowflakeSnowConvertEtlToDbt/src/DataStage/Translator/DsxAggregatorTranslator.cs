/*
 * Builds one grouped SELECT model from an aggregator stage. It selects from the incoming link,
 * projects and groups by the grouping keys, and adds one aliased aggregate per reduction. Each
 * measure is built from the inside out: the source column, an optional NULLIF on the missing-value
 * marker, the aggregate call, an optional DECIMAL cast, an optional COALESCE to 0, then the alias
 * and any line comments. Notes about the whole stage are attached above the finished query, which
 * is returned as a single intermediate model named through the context.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

/// <summary>
/// Translates DataStage Aggregator stages into dbt intermediate models as grouped queries.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxAggregatorTranslator : BaseGenericTransformationTranslator<DsxAggregatorTransformation>
{
    /// <summary>
    /// Emitted as a bare name expression, not a typed literal, as the COALESCE fallback for empty
    /// groups.
    /// </summary>
    private const string EmptyGroupValue = "0";
    private const string DecimalTypeName = "DECIMAL";

    protected override ITranslationResult[] Translate(
        DsxAggregatorTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // FROM is added before GROUP BY, so the clauses reach SelectBody in that order.
        var finalClauses = new List<SqlSelectBodyClause>();

        var fromClause = CreateFromClause(transformation, ctx);
        // TryCreate may return null, and the query is then built without a FROM clause.
        if (fromClause is not null)
        {
            finalClauses.Add(fromClause);
        }

        var groupBy = BuildGroupByClause(transformation);
        // With no grouping keys this is null, so the query aggregates the whole input into one
        // row.
        if (groupBy is not null)
        {
            finalClauses.Add(groupBy);
        }

        var modelBody = Sql.SelectBody(
            startOptions: null,
            columns: BuildProjection(transformation),
            selectBodyClauses: finalClauses.ToArray());

        var modelQuery = Sql.Select(modelBody);
        // Notes are attached to the finished SELECT, so they sit above the whole statement.
        modelQuery = ApplyStageNotes(modelQuery, transformation);

        return
        [
            new IntermediateQueryForDbt(
                SqlQueryAst: modelQuery,
                TransformationName: ctx.GetModelName(transformation),
                Transformation: transformation,
                Metadata: new DbtArtifactMetadata(
                    null, null, null, null, null, null, null, null, null, null, null, null,
                    false, null, null, null, true))
        ];
    }

    /// <summary>
    /// Keys come first, then reductions in their listed order; keys use the same quoting as the
    /// GROUP BY clause, so the projected names match the grouping expressions.
    /// </summary>
    private static SqlExpr[] BuildProjection(DsxAggregatorTransformation transformation)
    {
        var expressions = new List<SqlExpr>();

        foreach (var key in transformation.GroupingKeys)
        {
            expressions.Add(Sql.SingleNameExpr(QuoteIfNeeded(key)));
        }

        foreach (var reduction in transformation.Reductions)
        {
            expressions.Add(BuildMeasure(transformation, reduction));
        }

        return [.. expressions];
    }

    /// <summary>
    /// The cast is applied before the coalesce, so COALESCE wraps the cast result and the alias
    /// goes on the outermost expression. For example, a numeric Sum with a DecimalType that renders
    /// as 10,2 yields COALESCE(CAST(SUM(x) AS DECIMAL(10,2)), 0) AS out.
    /// </summary>
    private static SqlExpr BuildMeasure(DsxAggregatorTransformation transformation, DsxAggregatorReduction reduction)
    {
        var aggregate = BuildAggregate(reduction);

        if (reduction.DecimalType is not null)
        {
            // The precision text is inserted verbatim into a user-defined type name rather than
            // parsed into a typed DECIMAL.
            aggregate = Sql.CastSpecification(
                Sql.CastOperand(aggregate),
                Sql.CastTargetType(Sql.UserDefinedType(Sql.SimpleName($"{DecimalTypeName}({reduction.DecimalType})"))));
        }

        if (NeedsEmptyGroupCoercion(transformation, reduction))
        {
            aggregate = Sql.FunctionExpr(
                Sql.SingleNameExpr("COALESCE"),
                Sql.ArgumentList(new[]
                {
                    Sql.Argument(aggregate),
                    Sql.Argument(Sql.SingleNameExpr(EmptyGroupValue)),
                }));
        }

        return ApplyMeasureNotes(
            Sql.ExprAlias(aggregate, Sql.AsClause(Sql.SimpleName(QuoteIfNeeded(reduction.OutputColumnName)))),
            transformation,
            reduction);
    }

    private static SqlExpr BuildAggregate(DsxAggregatorReduction reduction)
    {
        // COUNT(*) counts every row of the group, so SourceColumnName and MissingValue are ignored
        // for this function.
        if (reduction.Function == DsxAggregateFunction.RecordCount)
        {
            // RecordCount takes no source column and emits no missing-value NULLIF.
            return Call("COUNT", Sql.SingleNameExpr("*"));
        }

        SqlExpr source = Sql.SingleNameExpr(QuoteIfNeeded(reduction.SourceColumnName));

        // A null MissingValue leaves the plain column as the argument.
        if (reduction.MissingValue is not null)
        {
            source = Call("NULLIF", source, MissingValueLiteral(reduction.MissingValue));
        }

        // MissingCount counts the rows that are null after the marker is nulled out, which is why
        // it is checked after the NULLIF is applied.
        if (reduction.Function == DsxAggregateFunction.MissingCount)
        {
            return Call("COUNT_IF", Sql.NullPredicate(source, Sql.NullPredicateIsNotNull()));
        }

        // Functions not matched by FunctionNameOf fall back to COUNT over the source, which counts
        // its non-null values after any NULLIF.
        return Call(FunctionNameOf(reduction.Function), source);
    }

    /// <summary>
    /// Text that parses as a number under the invariant culture becomes a number literal in
    /// normalized form; for example "1,000" is allowed by NumberStyles.Number and is emitted as
    /// 1000. Anything else becomes a string literal.
    /// </summary>
    private static SqlExpr MissingValueLiteral(string missingValue)
    {
        return decimal.TryParse(
            missingValue,
            NumberStyles.Number,
            CultureInfo.InvariantCulture,
            out var parsed)
            ? Sql.LiteralExpr(Sql.Literal(parsed.ToString(CultureInfo.InvariantCulture), LiteralKind.Number))
            : Sql.LiteralExpr(Sql.Literal(missingValue));
    }

    /// <summary>
    /// The default arm covers Count and any other enum value not listed.
    /// </summary>
    private static string FunctionNameOf(DsxAggregateFunction function) => function switch
    {
        DsxAggregateFunction.Sum => "SUM",
        DsxAggregateFunction.Max => "MAX",
        DsxAggregateFunction.Min => "MIN",
        DsxAggregateFunction.Mean => "AVG",
        _ => "COUNT",
    };

    /// <summary>
    /// Wraps each expression as an argument in the given order.
    /// </summary>
    private static SqlExpr Call(string functionName, params SqlExpr[] arguments)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(arguments.Select(argument => Sql.Argument(argument)).ToArray()));
    }

    /// <summary>
    /// Whether the NULL that SQL leaves for an empty group has to be coalesced to 0 to match what
    /// DataStage writes. A <see cref="DsxAggregatorTransformation.AllowNullOutput"/> stage and a
    /// non-numeric source column keep NULL.
    /// </summary>
    private static bool NeedsEmptyGroupCoercion(DsxAggregatorTransformation transformation, DsxAggregatorReduction reduction)
    {
        // Either condition ends the check before the function is looked at, so NULL is kept for
        // every function.
        if (transformation.AllowNullOutput || !reduction.SourceIsNumeric)
        {
            return false;
        }

        // Sum and Mean are always coalesced. Max and Min are coalesced only when cast to DECIMAL:
        // a numeric Max with DecimalType set gets COALESCE, while one without it stays NULL.
        return reduction.Function switch
        {
            DsxAggregateFunction.Sum or DsxAggregateFunction.Mean => true,
            DsxAggregateFunction.Max or DsxAggregateFunction.Min => reduction.DecimalType is not null,
            _ => false,
        };
    }

    /// <summary>
    /// Whether DataStage would write 0 for an empty group of this measure while this model leaves
    /// it NULL.
    /// </summary>
    private static bool EmptyGroupCoercionSuppressed(DsxAggregatorTransformation transformation, DsxAggregatorReduction reduction)
    {
        // True for Sum, Max, Min or Mean that were not coalesced: uncast numeric Max and Min, or
        // any of the four over a non-numeric source. For example, a numeric Max with no
        // DecimalType gives false from NeedsEmptyGroupCoercion and so true here.
        return !transformation.AllowNullOutput
            && !NeedsEmptyGroupCoercion(transformation, reduction)
            && reduction.Function is DsxAggregateFunction.Sum
                or DsxAggregateFunction.Max
                or DsxAggregateFunction.Min
                or DsxAggregateFunction.Mean;
    }

    private static SqlExpr ApplyMeasureNotes(
        SqlExpr measure,
        DsxAggregatorTransformation transformation,
        DsxAggregatorReduction reduction)
    {
        // The notes become line comments above the aliased measure; each string starts with a
        // space to separate it from the comment marker.
        var notes = new List<string>();

        if (reduction.MissingValue is not null)
        {
            notes.Add(
                $" The DataStage reduction treats \"{reduction.MissingValue}\" in {reduction.SourceColumnName} as"
                + " missing, so rows carrying it are excluded from this aggregate.");
        }

        if (EmptyGroupCoercionSuppressed(transformation, reduction))
        {
            notes.Add(
                " DataStage writes 0 for a group with no value here, which is not a value of the type"
                + $" this aggregate over {reduction.SourceColumnName} carries; this aggregate returns NULL"
                + " for such a group instead.");
        }

        // With no notes, the measure is returned unchanged.
        return notes.Count == 0
            ? measure
            : measure.ApplyToComments(above: builder =>
            {
                foreach (var note in notes)
                {
                    builder.Add(Sql.LineComment(note));
                }
            });
    }

    private static SqlSelect ApplyStageNotes(SqlSelect query, DsxAggregatorTransformation transformation)
    {
        var notes = new List<string>();

        // Non-null only when the count field's name clashes with an input column.
        if (transformation.CountFieldReplacingInputColumn is not null)
        {
            notes.Add(
                $" The DataStage count field is named {transformation.CountFieldReplacingInputColumn},"
                + " which the input link also carries; the record count replaces that input column here,"
                + " as it does in DataStage.");
        }

        // Listed in the order DroppedInputColumns holds them, joined by commas.
        if (transformation.DroppedInputColumns.Count > 0)
        {
            notes.Add(
                " The aggregation drops these input columns, which are neither grouped on nor aggregated: "
                + $"{string.Join(", ", transformation.DroppedInputColumns)}.");
        }

        if (transformation.RuntimeColumnPropagation)
        {
            notes.Add(
                " The input link enables runtime column propagation, so DataStage would also carry through"
                + " columns the job does not declare; this model projects only the declared ones.");
        }

        // Notes are added in the order they were collected: count field, then dropped columns,
        // then propagation.
        return notes.Count == 0
            ? query
            : query.ApplyToComments(above: builder =>
            {
                foreach (var note in notes)
                {
                    builder.Add(Sql.LineComment(note));
                }
            });
    }

    private static SqlGroupBy? BuildGroupByClause(DsxAggregatorTransformation transformation)
    {
        // Returns null rather than an empty GROUP BY, which Translate then omits.
        if (transformation.GroupingKeys.Count == 0)
        {
            return null;
        }

        // Each key is cast to SqlGroupingElement so that the list has the element type Sql.GroupBy
        // takes.
        return Sql.GroupBy(
            transformation.GroupingKeys
                .Select(key => (SqlGroupingElement)Sql.GroupingExpr(Sql.SingleNameExpr(QuoteIfNeeded(key))))
                .ToList());
    }

    private static SqlFromClause? CreateFromClause(DsxAggregatorTransformation transformation, IEtlIrToDbtContext ctx)
    {
        return DsxIncomingFromClause.TryCreate(transformation, ctx);
    }

    /// <summary>
    /// Both the projection and the GROUP BY pass through here, so a key is quoted identically in
    /// each.
    /// </summary>
    private static string QuoteIfNeeded(string name)
    {
        return DsxSqlIdentifiers.QuoteIfNeeded(name);
    }
}
