/*
 * Translates one transformer stage into a dbt model query for each output link, each built as a
 * WITH chain of CTEs. Translate builds the column bindings and the source_data CTE once and shares
 * both across every link. For each link it asks the subclass for output expressions and a local
 * plan, translates the link constraint against the bindings, and assembles the query. With lag
 * columns the chain is source_data, current_row_locals, lag_values and results_with_locals; with
 * only result locals it is source_data and results_with_locals; with neither, one SELECT reads
 * source_data. The query is then annotated with issues and comments and wrapped as an intermediate
 * model.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

public abstract class DsxTransformerTranslatorBase : BaseGenericTransformationTranslator<DsxTransformerTransformation>
{
    /// <summary>
    /// CTE names used only by the lag query shape; the results_with_locals CTE name is written
    /// inline where it is built and read.
    /// </summary>
    private const string CurrentRowLocalsCte = "current_row_locals";
    private const string LagValuesCte = "lag_values";

    /// <summary>
    /// What a subclass computes for one link: the names and expressions of locals evaluated on the
    /// current row, the lag expressions that read earlier rows, and the result locals projected
    /// before the outputs. Any lag column switches assembly to the four-CTE shape.
    /// </summary>
    protected sealed record TransformerLocalPlan(
        IReadOnlyList<string> CurrentRowLocalNames,
        IReadOnlyList<SqlExpr> CurrentRowLocals,
        IReadOnlyList<SqlExpr> LagColumns,
        IReadOnlyList<SqlExpr> ResultLocals)
    {
        public bool HasPattern1 => LagColumns.Count > 0;
    }

    /// <summary>
    /// Supplies the projected expressions for one output link, built against the shared bindings;
    /// they follow any result locals in the select list.
    /// </summary>
    protected abstract SqlExpr[] CreateOutputExpressions(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx,
        DsxTransformerOutputLink link,
        IReadOnlyList<Column> bindings);

    /// <summary>
    /// Called once per output link, so the plan is rebuilt for each link rather than shared.
    /// </summary>
    protected abstract TransformerLocalPlan CreateLocalPlan(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx,
        IReadOnlyList<Column> bindings);

    protected override ITranslationResult[] Translate(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // Both are built once, and the same source CTE object is placed at the head of every
        // link's WITH chain.
        var bindings = BuildBindings(transformation);
        var sourceCte = BuildSourceDataCte(transformation, ctx);

        var results = new List<ITranslationResult>();
        // One result per output link, in OutputLinks order; a transformer with no output links
        // yields an empty array.
        foreach (var link in transformation.OutputLinks)
        {
            results.Add(CreateOutputLinkModel(transformation, ctx, link, bindings, sourceCte));
        }

        return results.ToArray();
    }

    private ITranslationResult CreateOutputLinkModel(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx,
        DsxTransformerOutputLink link,
        IReadOnlyList<Column> bindings,
        SqlCommonTableExpression sourceCte)
    {
        // The outer column names come from the link's own columns and become the final projection
        // whenever a results CTE is used.
        var outputExpressions = CreateOutputExpressions(transformation, ctx, link, bindings);
        var localPlan = CreateLocalPlan(transformation, ctx, bindings);
        var outerColumnNames = CreateOuterColumnNames(link);
        SqlExpr? constraintCondition = null;
        // A null, empty or whitespace constraint means no WHERE clause for this link.
        if (!string.IsNullOrWhiteSpace(link.Constraint))
        {
            var constraintExpression = link.Constraint!;
            // Strip the link prefix before translating when any local
            // construct is present so input-link column references resolve to
            // the same CTE columns the local expressions use.
            if (transformation.StageVariables.Count > 0 ||
                transformation.LoopVariables.Count > 0)
            {
                constraintExpression = DsxTransformerLinkScope.Unqualify(
                    constraintExpression,
                    transformation.StreamInputLinkName,
                    StreamColumnNames(transformation));
            }

            // Bindings hold both bare and link-qualified stream column names, so an unstripped
            // constraint such as In.Id still resolves.
            constraintCondition = ctx.TranslateExpression(
                constraintExpression,
                bindings);
        }

        var query = AssembleTransformerQuery(
            transformation,
            sourceCte,
            localPlan,
            outputExpressions,
            outerColumnNames,
            constraintCondition,
            ctx,
            link);
        // Annotation runs on the fully assembled query, so issues and loop comments sit on the
        // WITH statement and not on an inner SELECT.
        return CreateModelResult(transformation, ctx, link, AnnotateModel(query, transformation, ctx));
    }

    /// <summary>
    /// Chooses among the three query shapes from the local plan; the stream input link name aliases
    /// source_data so qualified references in the expressions resolve.
    /// </summary>
    private static SqlWithCte AssembleTransformerQuery(
        DsxTransformerTransformation transformation,
        SqlCommonTableExpression sourceCte,
        TransformerLocalPlan localPlan,
        SqlExpr[] outputExpressions,
        SqlExpr[] outerColumnNames,
        SqlExpr? constraintCondition,
        IEtlIrToDbtContext ctx,
        DsxTransformerOutputLink link)
    {
        var streamInputLinkName = transformation.StreamInputLinkName;

        // The FROM clause is just source_data, aliased as the stream input link.
        var fromSourceData = CreateCteTableFactor(
            cteName: SourceDataName,
            aliasName: streamInputLinkName
        );
        // Any lag column needs the multi-CTE chain, because a window over locals can only read
        // locals computed in an earlier CTE.
        if (localPlan.HasPattern1)
        {
            return AssemblePattern1Query(
                transformation,
                sourceCte,
                localPlan,
                outputExpressions,
                outerColumnNames,
                fromSourceData,
                constraintCondition,
                ctx,
                link);
        }

        // Result locals precede the output expressions so their aliases appear first in the select
        // list.
        var allColumns = localPlan.ResultLocals.Concat(outputExpressions).ToArray();
        // Without result locals the outputs and the WHERE sit in one SELECT over source_data, so
        // no constraint-column augmentation or outer projection is needed.
        if (localPlan.ResultLocals.Count == 0)
        {
            var finalSelect = Sql.Select(
                Sql.SelectBody(columns: allColumns,
                    selectBodyClauses: CreateFinalSelectBodyClauses(fromSourceData, constraintCondition)
                ));
            return Sql.WithCte(
                statement: AttachPinPropertyIssue(finalSelect, ctx, link),
                cTEs: [sourceCte]
            );
        }

        // Pin properties the model does not yet support ride as a COMMENT
        // comprehensive issue on the enclosing outer SELECT below.
        allColumns = WithConstraintColumns(allColumns, transformation, link);
        // This inner SELECT has no WHERE; the filter runs in the outer SELECT over
        // results_with_locals, which is why the constraint's columns were appended above.
        var resultsWithLocalsSelect = Sql.Select(
            Sql.SelectBody(
                columns: allColumns,
                selectBodyClauses: new SqlSelectBodyClause[]
                {
                    Sql.FromClause(from: true, tables: new SqlFromElement[] { fromSourceData }),
                }
            )
        );
        var resultsWithLocalsCte = Sql.CommonTableExpression(
            queryName: Sql.SimpleName("results_with_locals"),
            query: resultsWithLocalsSelect,
            recursive: null,
            withColumnNameList: null,
            aas: true
        );
        // Projecting only the link's column names drops locals and appended constraint columns
        // from the model output.
        var outerSelect = Sql.Select(
            Sql.SelectBody(
                columns: outerColumnNames,
                selectBodyClauses: CreateFinalSelectBodyClauses(
                    CreateCteTableFactor("results_with_locals", aliasName: null),
                    constraintCondition)));
        return Sql.WithCte(
            statement: AttachPinPropertyIssue(outerSelect, ctx, link),
            cTEs: [
                sourceCte,
                resultsWithLocalsCte,
            ]
        );
    }

    /// <summary>
    /// Builds the lag chain: current_row_locals adds the current-row locals to the source columns,
    /// lag_values re-projects those by name and adds the lag expressions, results_with_locals
    /// computes result locals and outputs from lag_values, and the outer SELECT filters and
    /// projects the link columns.
    /// </summary>
    private static SqlWithCte AssemblePattern1Query(
        DsxTransformerTransformation transformation,
        SqlCommonTableExpression sourceCte,
        TransformerLocalPlan localPlan,
        SqlExpr[] outputExpressions,
        SqlExpr[] outerColumnNames,
        SqlTableFactor fromSourceData,
        SqlExpr? constraintCondition,
        IEtlIrToDbtContext ctx,
        DsxTransformerOutputLink link)
    {
        // Stream columns are repeated in each CTE so later CTEs and the output expressions can
        // still reference them by bare name.
        var sourceDataColumns = CreateSourceDataColumns(transformation);
        var currentRowLocalsSelect = Sql.Select(
            Sql.SelectBody(
                columns: sourceDataColumns.Concat(localPlan.CurrentRowLocals).ToArray(),
                selectBodyClauses: new SqlSelectBodyClause[]
                {
                    Sql.FromClause(from: true, tables: new SqlFromElement[] { fromSourceData }),
                }
            )
        );
        var currentRowLocalsCte = Sql.CommonTableExpression(
            queryName: Sql.SimpleName(CurrentRowLocalsCte),
            query: currentRowLocalsSelect,
            recursive: null,
            withColumnNameList: null,
            aas: true
        );

        var lagValuesColumns = new List<SqlExpr>(sourceDataColumns);
        // Current-row locals are re-selected by name, so these names must be the names the
        // CurrentRowLocals expressions project.
        foreach (var localName in localPlan.CurrentRowLocalNames)
        {
            lagValuesColumns.Add(Sql.SingleNameExpr(QuoteNameIfNeeded(localName)));
        }

        // Lag expressions are added after the carried columns, so they can read the locals that
        // current_row_locals already materialized.
        var lagValuesSelect = Sql.Select(
            Sql.SelectBody(
                columns: lagValuesColumns.Concat(localPlan.LagColumns).ToArray(),
                selectBodyClauses: new SqlSelectBodyClause[]
                {
                    Sql.FromClause(
                        from: true, tables: new SqlFromElement[] { CreateCteTableFactor(CurrentRowLocalsCte, aliasName: null) }
                    ),
                }
            )
        );
        var lagValuesCte = Sql.CommonTableExpression(
            queryName: Sql.SimpleName(LagValuesCte),
            query: lagValuesSelect,
            recursive: null,
            withColumnNameList: null,
            aas: true
        );

        // Pin properties the model does not yet support ride as a COMMENT
        // comprehensive issue on the enclosing outer SELECT below.
        var resultLocalsSelect = Sql.Select(
            Sql.SelectBody(
                columns: WithConstraintColumns(
                    localPlan.ResultLocals.Concat(outputExpressions).ToArray(), transformation, link),
                selectBodyClauses: new SqlSelectBodyClause[]
                {
                    Sql.FromClause(from: true, tables: new SqlFromElement[] { CreateCteTableFactor(LagValuesCte, aliasName: null) }),
                }
            )
        );
        var resultsWithLocalsCte = Sql.CommonTableExpression(
            queryName: Sql.SimpleName("results_with_locals"),
            query: resultLocalsSelect,
            recursive: null,
            withColumnNameList: null,
            aas: true
        );

        // The constraint filter applies here, after every local and lag value has been computed.
        var finalSelect = Sql.Select(
            Sql.SelectBody(
                columns: outerColumnNames,
                selectBodyClauses: CreateFinalSelectBodyClauses(
                    CreateCteTableFactor("results_with_locals", aliasName: null),
                    constraintCondition)));
        // CTE order matters: each CTE reads the one listed before it.
        return Sql.WithCte(
            statement: AttachPinPropertyIssue(finalSelect, ctx, link),
            cTEs: [
                sourceCte,
                currentRowLocalsCte,
                lagValuesCte,
                resultsWithLocalsCte,
            ]
        );
    }

    /// <summary>
    /// Always a FROM clause, followed by a WHERE only when a constraint was translated.
    /// </summary>
    private static SqlSelectBodyClause[] CreateFinalSelectBodyClauses(
        SqlFromElement fromTable,
        SqlExpr? constraintCondition)
    {
        List<SqlSelectBodyClause> statements =
        [
            Sql.FromClause(
                from: true, tables: new SqlFromElement[] { fromTable }
            ),
        ];

        if (constraintCondition is not null)
        {
            statements.Add(Sql.WhereClause(constraintCondition));
        }

        return statements.ToArray();
    }

    /// <summary>
    /// Attaches a COMMENT comprehensive issue to the enclosing outer SELECT of a
    /// link's emitted query when the output link carries pin properties the dbt
    /// model does not yet support (Reject, ErrorPin, a non-zero RowLimit).
    /// </summary>
    private static T AttachPinPropertyIssue<T>(
        T select,
        IEtlIrToDbtContext ctx,
        DsxTransformerOutputLink link) where T : class, ICompound
    {
        // An empty list means the link carries no unsupported pin property, and the SELECT is
        // returned unchanged.
        var detailsList = CollectUnsupportedPinProperties(link);
        if (string.IsNullOrEmpty(detailsList))
        {
            return select;
        }

        // The comma-separated property names become the issue's detail text.
        return ctx.AddIssueToElement(select, ToDo.DsxTransformerPinPropertyUnmodeled, detailsList);
    }

    /// <summary>
    /// Builds the comma-separated list of pin property names the transformation
    /// model does not yet support for <paramref name="link"/> — <c>Reject="true"</c>,
    /// <c>ErrorPin="true"</c>, and a non-zero <c>RowLimit</c>. Returns an empty
    /// string when every property is absent or default.
    /// </summary>
    internal static string CollectUnsupportedPinProperties(DsxTransformerOutputLink link)
    {
        // Names are added in fixed order; for example Reject true, ErrorPin false and RowLimit
        // "10" give "Reject, RowLimit".
        var unsupported = new List<string>();
        if (link.Reject) unsupported.Add("Reject");
        if (link.ErrorPin) unsupported.Add("ErrorPin");
        if (HasPresentRowLimit(link.RowLimit)) unsupported.Add("RowLimit");
        return string.Join(", ", unsupported);
    }

    /// <summary>
    /// Projects the stream input link columns; when no incoming entity resolves, the SELECT has no
    /// FROM clause, and with no stream link its column list is empty.
    /// </summary>
    private static SqlCommonTableExpression BuildSourceDataCte(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        var columns = CreateSourceDataColumns(transformation);
        var selectBodyClauses = new List<SqlSelectBodyClause>();

        var streamFromClause = CreateStreamFromClause(transformation, ctx);
        if (streamFromClause is not null)
        {
            selectBodyClauses.Add(streamFromClause);
        }

        var sourceDataSelect = Sql.Select(
            Sql.SelectBody(
                columns: columns,
                selectBodyClauses: selectBodyClauses.ToArray()
            )
        );

        return Sql.CommonTableExpression(
            queryName: Sql.SimpleName(SourceDataName),
            query: sourceDataSelect,
            recursive: null,
            withColumnNameList: null,
            aas: true
        );
    }

    /// <summary>
    /// Bare column names, quoted where needed, in stream link column order; empty when the
    /// transformer has no stream input link.
    /// </summary>
    private static SqlExpr[] CreateSourceDataColumns(DsxTransformerTransformation transformation)
    {
        var sourceDataColumns = new List<SqlExpr>();
        var streamInputLink = transformation.StreamInputLink;
        if (streamInputLink is null)
        {
            return sourceDataColumns.ToArray();
        }

        foreach (var column in streamInputLink.Columns)
        {
            sourceDataColumns.Add(Sql.SingleNameExpr(QuoteNameIfNeeded(column.Name)));
        }

        return sourceDataColumns.ToArray();
    }

    /// <summary>
    /// Link columns in declared order, quoted where needed; these must match the aliases the
    /// results CTE projects.
    /// </summary>
    private static SqlExpr[] CreateOuterColumnNames(DsxTransformerOutputLink link)
    {
        var outerColumnNames = new List<SqlExpr>();
        foreach (var column in link.Columns)
        {
            outerColumnNames.Add(
                Sql.SingleNameExpr(
                    QuoteNameIfNeeded(column.Name)));
        }

        return outerColumnNames.ToArray();
    }

    /// <summary>
    /// When the transformer routes to several links, each link gets its own model name and records
    /// the link as its source output; otherwise the model takes the transformation's model name
    /// from the context.
    /// </summary>
    private static ITranslationResult CreateModelResult(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx,
        DsxTransformerOutputLink link,
        ICompound query)
    {
        if (transformation.RoutesToSeveralLinks)
        {
            return new IntermediateQueryForDbt(
                query,
                TransformationName: transformation.Name,
                Transformation: transformation,
                Metadata: new DbtArtifactMetadata(),
                OverrideName: transformation.ModelNameForOutputLink(link.LinkName),
                sourceElementOutput: link.LinkName
            );
        }

        return new IntermediateQueryForDbt(
            query,
            TransformationName: ctx.GetModelName(transformation),
            Transformation: transformation,
            Metadata: new DbtArtifactMetadata()
        );
    }

    /// <summary>
    /// Each AddIssueToElement result feeds the next call, so issues accumulate in order: live loop
    /// condition, one per non-stream input link, then the loop cap.
    /// </summary>
    private static ICompound AnnotateModel(
        ICompound query,
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        var annotated = query;

        if (transformation.HasLiveLoopCondition)
        {
            annotated = ctx.AddIssueToElement(
                annotated,
                ToDo.DsxTransformerOutputLinkLiveLoopCondition);
            annotated = AttachLoopStubComments(annotated, transformation);
        }

        // Every input link that is not the stream gets its own issue, carrying that link's name.
        foreach (var inputLink in transformation.InputLinks.Where(input => !input.IsStream))
        {
            annotated = ctx.AddIssueToElement(
                annotated,
                ToDo.DsxTransformerInputLinkDependency,
                inputLink.LinkName);
        }

        // The raw iteration text is passed as the issue argument.
        if (HasNonZeroLoopCap(transformation.MaxLoopIterations))
        {
            annotated = ctx.AddIssueToElement(
                annotated,
                ToDo.DsxTransformerInputLinkDependency,
                transformation.MaxLoopIterations);
        }

        return annotated;
    }

    /// <summary>
    /// Writes line comments above the query: the loop condition labels and expression, then for
    /// each loop variable a label with its name and its expression. Comment order follows the call
    /// order.
    /// </summary>
    private static T AttachLoopStubComments<T>(T query, DsxTransformerTransformation transformation)
        where T : class, ICompound
    {
        var annotated = query.ApplyToComments(
            above =>
                {
                    above.Add(Sql.LineComment(" LoopCondition:"));
                    above.Add(Sql.LineComment(" $LoopCondition Expression:"));
                });
        annotated = annotated.AddAbove(transformation.LoopConditionExpression);

        // Without loop variables only the loop condition block is written.
        if (transformation.LoopVariables.Count == 0)
        {
            return annotated;
        }

        annotated = annotated.ApplyToComments(
            above => above.Add(Sql.LineComment(" LoopVars:")));

        foreach (var loopVariable in transformation.LoopVariables)
        {
            annotated = annotated.ApplyToComments(
                above => above.Add(Sql.LineComment($" {loopVariable.Name} Expression:")));
            annotated = annotated.AddAbove(loopVariable.Expression);
        }

        return annotated;
    }

    /// <summary>
    /// Each stream column is bound twice, bare and link-qualified; for link In and column Id this
    /// gives Id and In.Id. Stage variables come next, then loop variables. Any missing type becomes
    /// VARCHAR.
    /// </summary>
    protected static IReadOnlyList<Column> BuildBindings(DsxTransformerTransformation transformation)
    {
        var bindings = new List<Column>();

        var streamInputLink = transformation.StreamInputLink;
        if (streamInputLink is not null)
        {
            foreach (var column in streamInputLink.Columns)
            {
                var dataType = string.IsNullOrEmpty(column.DataType)
                    ? "VARCHAR"
                    : column.DataType!;
                bindings.Add(CloneWithName(column, column.Name, dataType));
                // The qualified binding is skipped when the stream link has no name.
                if (!string.IsNullOrEmpty(streamInputLink.LinkName))
                {
                    bindings.Add(CloneWithName(column, $"{streamInputLink.LinkName}.{column.Name}", dataType));
                }
            }
        }

        foreach (var stageVariable in transformation.StageVariables)
        {
            var dataType = string.IsNullOrEmpty(stageVariable.SqlType)
                ? "VARCHAR"
                : stageVariable.SqlType!;
            bindings.Add(new Column
            {
                Name = stageVariable.Name,
                DataType = dataType
            });
        }

        foreach (var loopVariable in transformation.LoopVariables)
        {
            var dataType = string.IsNullOrEmpty(loopVariable.SqlType)
                ? "VARCHAR"
                : loopVariable.SqlType!;
            bindings.Add(new Column
            {
                Name = loopVariable.Name,
                DataType = dataType
            });
        }

        return bindings;
    }

    /// <summary>
    /// Only the listed properties are copied; name and type come from the arguments so the bare and
    /// qualified bindings can share one source column.
    /// </summary>
    private static Column CloneWithName(Column source, string name, string dataType)
    {
        return new Column
        {
            Name = name,
            DataType = dataType,
            Precision = source.Precision,
            Scale = source.Scale,
            DeclaredPrecision = source.DeclaredPrecision,
            DeclaredScale = source.DeclaredScale,
            IsNullable = source.IsNullable,
            IsPrimaryKey = source.IsPrimaryKey
        };
    }

    /// <summary>
    /// Returns null when no incoming entity resolves. A Source entity is read through a source
    /// call; any other is read as a reference to the upstream model's name and kind. The stream
    /// link name, when present, becomes the alias.
    /// </summary>
    private static SqlFromClause? CreateStreamFromClause(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        var incomingEntity = ResolveStreamIncoming(transformation, ctx);
        if (incomingEntity is null)
        {
            return null;
        }

        string? correlationName = null;
        if (!string.IsNullOrEmpty(transformation.StreamInputLinkName))
        {
            correlationName = transformation.StreamInputLinkName;
        }

        SqlFromElement streamFromElement = incomingEntity is Models.Source
            ? CreateSourceCall(incomingEntity.Name, correlationName, null)
            : CreateTableRef(
                ctx.GetSourceModelNameForRelation(incomingEntity, transformation),
                ctx.GetIncomingModelKind(transformation),
                ctx,
                correlationName);

        return Sql.FromClause(from: true, tables: new SqlFromElement[] { streamFromElement });
    }

    /// <summary>
    /// Harvests the PxSort sort keys of the transformer's stream incoming
    /// PxSort transformation, when there is one (EtlToDbt-397). Returns an
    /// empty list when the incoming entity is not a PxSort or has no keys.
    /// </summary>
    protected static IReadOnlyList<OrderSpecifier> HarvestPxSortKeys(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // Uses the same resolution as the source_data FROM clause, so the keys belong to the
        // entity the model actually reads.
        var incomingEntity = ResolveStreamIncoming(transformation, ctx);
        if (incomingEntity is DsxSortTransformation pxSort &&
            pxSort.SortKeys is { Count: > 0 })
        {
            return pxSort.SortKeys;
        }

        return [];
    }

    /// <summary>
    /// Builds the OVER clause for an accumulator function — an aggregate with a
    /// running frame, used by a derivation whose prior-row self-reference
    /// decomposed into a SUM/COUNT/MIN/MAX over the incoming rows instead of a
    /// LAG() pass. The window ordering is the harvested PxSort keys, directions
    /// preserved verbatim (EtlToDbt-397); with no input sort the window falls
    /// back to <c>ORDER BY 1</c>.
    /// </summary>
    protected static ISqlPostFunction CreateAccumulatorOver(
        IReadOnlyList<OrderSpecifier> sortKeys)
    {
        // ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW makes the aggregate a running total
        // over every row up to the current one.
        var orderByClause = Sql.OrderBy(CreateWindowOrderBy(sortKeys));

        var frame = Sql.WindowFrameClause(
            Sql.RowsUnit(),
            Sql.WindowFrameExtent(
                Sql.WindowFrameBetween(
                    Sql.UnboundedPreceding(),
                    Sql.WindowCurrentRow())));

        var window = Sql.WindowSpecification(
            existingWindowName: null,
            partitionClause: null,
            orderByClause: orderByClause,
            frameClause: frame);

        return Sql.OverExpression(
            Sql.WindowNameOrSpecification(window));
    }

    /// <summary>
    /// Builds the OVER clause for a LAG() pattern-1 local: ordered by the
    /// harvested PxSort sort keys (preserving their directions), falling back
    /// to <c>ORDER BY 1</c> when the link has no input sort — the incoming row
    /// order is an assumption of pattern-1. EtlToDbt-397.
    /// </summary>
    protected static ISqlPostFunction CreateLagOver(
        IReadOnlyList<OrderSpecifier> sortKeys)
    {
        // No frame is set; LAG needs only the ordering.
        var orderByClause = Sql.OrderBy(CreateWindowOrderBy(sortKeys));
        var window = Sql.WindowSpecification(
            existingWindowName: null,
            partitionClause: null,
            orderByClause: orderByClause,
            frameClause: null);
        return Sql.OverExpression(
            Sql.WindowNameOrSpecification(window));
    }

    /// <summary>
    /// Sort keys are emitted as bare column names in key order; with no keys the window orders by
    /// the literal 1.
    /// </summary>
    private static SqlOrderDirection[] CreateWindowOrderBy(IReadOnlyList<OrderSpecifier> sortKeys)
    {
        if (sortKeys.Count > 0)
        {
            // The PxSort keys carry their datastage direction verbatim —
            // descending keys are honored, not flipped (EtlToDbt-397).
            return sortKeys.Select(
                key => Sql.OrderDirection(
                    Sql.SingleNameExpr(key.ColumnName),
                    ToSqlDirection(key.Direction))).ToArray();
        }

        return new[]
        {
            Sql.OrderDirection(Sql.LiteralExpr(Sql.Literal(1)))
        };
    }

    /// <summary>
    /// A null or unknown direction emits no ASC or DESC, leaving the database default.
    /// </summary>
    private static SqlDirection? ToSqlDirection(OrderDirection? direction)
        => direction switch
        {
            OrderDirection.Ascending => Sql.AscDescDirection(Direction.Asc),
            OrderDirection.Descending => Sql.AscDescDirection(Direction.Desc),
            _ => null,
        };

    /// <summary>
    /// No candidates gives null and one candidate is returned as is. With several, the one whose Id
    /// matches the stream link's PartnerStageId exactly is chosen, else the first; for candidates A
    /// and B with partner B, B wins, and with partner C, A wins.
    /// </summary>
    private static Models.Transformation? ResolveStreamIncoming(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        var candidates = ctx.GetIncomingEntities(transformation);
        if (candidates.Length == 0)
        {
            return null;
        }

        if (candidates.Length == 1)
        {
            return candidates[0];
        }

        var partnerId = transformation.StreamInputLink?.PartnerStageId;
        var matching = candidates.FirstOrDefault(entity =>
            string.Equals(entity.Id, partnerId, StringComparison.Ordinal));
        return matching ?? candidates[0];
    }

    /// <summary>
    /// With no alias the CTE is referenced by its bare name; otherwise it is written as name AS
    /// alias.
    /// </summary>
    private static SqlTableFactor CreateCteTableFactor(
        string cteName,
        string? aliasName)
    {
        return string.IsNullOrEmpty(aliasName)
            ? Sql.TableOrQueryFactor(tableOrQuery: Sql.SimpleName(cteName))
            : Sql.TableOrQueryFactor(
                Sql.SimpleName(cteName),
                new ISqlTableFactorOption[]
                {
                    Sql.AsCorrelationName(
                        true,
                        Sql.SimpleName(aliasName)
                    )
                }
            );
    }

    /// <summary>
    /// Blank text counts as no cap, and only the exact text 0 after trimming counts as zero; " 5 "
    /// gives true.
    /// </summary>
    private static bool HasNonZeroLoopCap(string? maxLoopIterations)
    {
        if (string.IsNullOrWhiteSpace(maxLoopIterations))
        {
            return false;
        }

        return !string.Equals(maxLoopIterations.Trim(), "0", StringComparison.Ordinal);
    }

    /// <summary>
    /// Same test as the loop cap: blank or a trimmed "0" means no row limit, any other text means
    /// one is present.
    /// </summary>
    private static bool HasPresentRowLimit(string? rowLimit)
    {
        if (string.IsNullOrWhiteSpace(rowLimit))
        {
            return false;
        }

        return !string.Equals(rowLimit.Trim(), "0", StringComparison.Ordinal);
    }

    /// <summary>
    /// The alias text is used as given, so callers pass it already quoted.
    /// </summary>
    protected static SqlExpr Aliased(SqlExpr expression, string quotedAlias)
    {
        return Sql.ExprAlias(expression, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(quotedAlias))));
    }

    /// <summary>
    /// Shared quoting rule for every generated column reference and alias in this translator.
    /// </summary>
    protected static string QuoteNameIfNeeded(string name)
    {
        return DsxSqlIdentifiers.QuoteIfNeeded(name);
    }

    /// <summary>
    /// Names of the transformer's stream input link columns, the set
    /// <see cref="DsxTransformerLinkScope"/> strips a link prefix against.
    /// </summary>
    protected static IReadOnlyList<string> StreamColumnNames(
        DsxTransformerTransformation transformation)
    {
        // Raw, unquoted names in link column order, matching the bare bindings; empty when there
        // is no stream input link.
        var streamInputLink = transformation.StreamInputLink;
        if (streamInputLink is null)
        {
            return [];
        }

        var names = new List<string>();
        foreach (var column in streamInputLink.Columns)
        {
            names.Add(column.Name);
        }

        return names;
    }

    /// <summary>
    /// Appends the output column expressions a link's constraint references but
    /// the projected columns omit, so the output WHERE clause that filters on
    /// them still resolves against the results CTE. No-op when the constraint
    /// needs no missing column.
    /// </summary>
    private static SqlExpr[] WithConstraintColumns(
        SqlExpr[] columns,
        DsxTransformerTransformation transformation,
        DsxTransformerOutputLink link)
    {
        // Names compare case-insensitively, so a projected "ID" counts as declaring id.
        var declared = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in columns)
        {
            var projected = ProjectedColumnName(column);
            if (!string.IsNullOrEmpty(projected))
            {
                declared.Add(projected);
            }
        }

        // Asks the link scope which columns the constraint references that are not among the
        // declared names.
        var missing = DsxTransformerLinkScope.MissingConstraintColumns(
            link.Constraint,
            transformation.StreamInputLinkName,
            StreamColumnNames(transformation),
            declared);
        // The original array is returned as is when nothing is missing.
        if (missing.Count == 0)
        {
            return columns;
        }

        var augmented = new List<SqlExpr>(columns);
        foreach (var name in missing)
        {
            // Missing columns are added as bare names, so they must exist as columns of the CTE
            // this SELECT reads from.
            augmented.Add(Sql.SingleNameExpr(QuoteNameIfNeeded(name)));
        }

        return augmented.ToArray();
    }

    /// <summary>
    /// The unquoted column name a projection expression produces, or null when
    /// the name cannot be determined statically (function call, cast). Used only
    /// to decide whether a constraint-referenced column is already declared; an
    /// undetermined column is simply not matched, which at worst redundantly
    /// declares a column.
    /// </summary>
    private static string? ProjectedColumnName(SqlExpr column)
    {
        // An alias yields its alias name and a bare or member-access reference yields its simple
        // name; any other expression yields null and never matches.
        var raw = column switch
        {
            SqlExprAlias alias => alias.GetAliasName(),
            SqlSingleNameExpr single => single.GetSimpleName(),
            SqlMemberAccessExpr member => member.GetSimpleName(),
            _ => null
        };
        // Quotes are stripped so a quoted "Amount" matches the unquoted Amount the constraint
        // uses.
        return raw is null ? null : EtlIdentifierQuoting.StripQuotes(raw);
    }
}
