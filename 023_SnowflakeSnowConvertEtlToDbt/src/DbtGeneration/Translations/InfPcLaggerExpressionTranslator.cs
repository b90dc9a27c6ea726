/*
 * Turns a lagger expression transformation into one dbt intermediate query built as a chain of
 * CTEs. The chain starts with the input CTE. Next come optional section-run CTEs, then a
 * `lag_values` CTE that adds window columns: LAG values, running SUMs, section counters and sticky
 * lookups. A final select reads from `lag_values`. Translate drives the work and sets `IsLagged`
 * on the transformation's own output column objects. BuildLagValuesCte hands back its section-run
 * CTEs through an out parameter, so they can be placed ahead of `lag_values`.
 * CreateAdditionalCteForLocalFieldsIfRequired may then wrap everything in a `results_with_locals`
 * step.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Variables;
namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// The MEF Export attribute lets this class be discovered under the translator interface; the
    /// generic base argument is the transformation type it receives.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class InfPcLaggerExpressionTranslator : BaseGenericTransformationTranslator<InfPcLaggerExpressionTransformation>
    {
        /// <summary>
        /// `lag_values` names the CTE holding the window columns. The final select reads from it,
        /// and lookup sentinels in the projected columns are qualified with it.
        /// </summary>
        private const string LagValuesCte = "lag_values";
        /// <summary>
        /// Builds the CTE list and the final projection, then returns a single
        /// IntermediateQueryForDbt. It attaches issues to columns whose behaviour may differ from
        /// the source.
        /// </summary>
        protected override ITranslationResult[] Translate(InfPcLaggerExpressionTransformation exprTransformation, IEtlIrToDbtContext ctx)
        {
            // This input CTE is placed first in the CTE list assembled further down.
            var fromSelect = CreateCteFromInput(exprTransformation, ctx);

            var columns = new List<SqlExpr>();
            var hasSetVariableLocalPort = false;
            var fromEntity = ctx.GetIncomingEntity(exprTransformation);

            var laggedColumns = exprTransformation.LaggedColumns;
            var consumedLocalVarNames = exprTransformation.ConsumedLocalVarNames;
            var accumulatorColumns = exprTransformation.AccumulatorColumns;
            var sectionCounterColumns = exprTransformation.SectionCounterColumns;
            var unrecognizedSelfRefVarNames = exprTransformation.UnrecognizedSelfRefVarNames;

            // The collected locals and their expressions feed forward-reference detection. Locals
            // used before their definition get their own issue below.
            var (localVars, localVarExpressions) = InfPcLaggerDetectionHelper.CollectLocalVariables(exprTransformation);
            var forwardReferencedLocalVarNames = InfPcLaggerDetectionHelper.DetectForwardReferences(localVars, localVarExpressions);

            // Local ports produced by a window column are flagged on the shared column objects, so
            // any later reader of OutputColumns sees the flag.
            foreach (var col in exprTransformation.OutputColumns.OfType<ColumnExpression>())
            {
                if (col.IsLocal && (laggedColumns.ContainsKey(col.Name) || accumulatorColumns.ContainsKey(col.Name) || sectionCounterColumns.ContainsKey(col.Name)))
                {
                    col.IsLagged = true;
                }
            }

            // `sectionRunCtes` is empty unless some section counter has keys; it must be placed
            // ahead of `lag_values`, which may read from `section_runs`.
            var lagValuesCte = BuildLagValuesCte(
                laggedColumns,
                accumulatorColumns,
                sectionCounterColumns,
                exprTransformation.OrderSpecifiers,
                exprTransformation.OrderSource,
                exprTransformation.VariableReferences,
                exprTransformation,
                ctx,
                out var sectionRunCtes);

            foreach (var outputCol in exprTransformation.OutputColumns)
            {
                if (outputCol is ColumnExpression outputColEx)
                {
                    // Local ports computed in `lag_values`, or already consumed, get no projected
                    // column here. Other outputs reach them by name through the `lag_values`
                    // source.
                    if ((outputColEx.IsLocal && laggedColumns.ContainsKey(outputColEx.Name))
                        || (outputColEx.IsLocal && accumulatorColumns.ContainsKey(outputColEx.Name))
                        || (outputColEx.IsLocal && sectionCounterColumns.ContainsKey(outputColEx.Name))
                        || (outputColEx.IsLocal && consumedLocalVarNames.Contains(outputColEx.Name)))
                    {
                        continue;
                    }

                    var expressionText = outputColEx.Expression.Trim();
                    // A non-local output whose trimmed expression is exactly a window column name
                    // is projected as a plain rename. For example, output TOTAL with expression "
                    // v_sum ", where v_sum is an accumulator, becomes `v_sum AS TOTAL`.
                    if (!outputColEx.IsLocal)
                    {
                        if (laggedColumns.ContainsKey(expressionText)
                            || accumulatorColumns.ContainsKey(expressionText)
                            || sectionCounterColumns.ContainsKey(expressionText))
                        {
                            var inheritedColumn = Sql.SingleNameExpr(Sql.IdentMultipleLines(expressionText));
                            var inheritedAlias = Sql.ExprAlias(inheritedColumn, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(outputColEx.Name)), aas: true));
                            columns.Add(inheritedAlias);
                            continue;
                        }
                    }

                    // Every other ColumnExpression is translated in full and aliased to its port
                    // name. Other output columns and variable references serve as resolution
                    // context.
                    var aliased = GetColumnExpressionAlias(outputColEx.Expression, outputColEx.Name, ctx, exprTransformation.OutputColumns, exprTransformation.VariableReferences);

                    // At most one of these two issues is attached. Unrecognized self-references
                    // and carry-forward locals win over forward references.
                    if (outputColEx.IsLocal && (unrecognizedSelfRefVarNames.Contains(outputColEx.Name) || exprTransformation.CarryForwardColumns.ContainsKey(outputColEx.Name)))
                    {
                        aliased = ctx.AddIssueToElement(aliased, IssuesHelper.GenericChangedOrAddedSimilarBehaviourName);
                    }
                    else if (outputColEx.IsLocal && forwardReferencedLocalVarNames.Contains(outputColEx.Name))
                    {
                        aliased = ctx.AddIssueToElement(aliased, IssuesHelper.EtlLocalVariableForwardReferenceName);
                    }

                    // SetVariable issues come on top of the issue above, one AddIssueToElement
                    // call per pending entry.
                    foreach (var pending in ExpressionTranslatorBase.BuildSetVariableIssues(outputColEx))
                    {
                        aliased = ctx.AddIssueToElement(aliased, pending.Name, pending.Args);
                    }

                    // Once any SetVariable local port is seen, the flag stays true and later
                    // forces table materialization.
                    hasSetVariableLocalPort = hasSetVariableLocalPort || InfPcSetVariableTranslationHelper.IsSetVariableLocalPort(outputColEx);
                    columns.Add(aliased);
                    continue;
                }

                // Outputs that are not ColumnExpressions have no expression and are filled by
                // pass-through, default value or NULL.
                ProcessColumnWithoutExpression(exprTransformation, ctx, fromEntity, outputCol, columns);
            }

            // The final select reads from `lag_values`, and each column has its lookup-argument
            // sentinel qualified with that CTE name.
            var selectStatement = ExpressionTransformationTranslator.CreateSelectStatementFrom(
                columns
                    .Select(c => EtlExpressionSqlHelper.QualifyLookupArgSentinel(c, LagValuesCte))
                    .ToList(),
                LagValuesCte);

            // This case-insensitive set lists every local already produced upstream: consumed
            // locals plus every lagged, accumulator and section-counter name. It lets the helper
            // below skip the extra CTE.
            var additionalColumnsForLocalVariables = new HashSet<string>(consumedLocalVarNames, System.StringComparer.OrdinalIgnoreCase);
            foreach (var laggedColumn in laggedColumns.Keys)
            {
                additionalColumnsForLocalVariables.Add(laggedColumn);
            }
            foreach (var accumulatorColumn in accumulatorColumns.Keys)
            {
                additionalColumnsForLocalVariables.Add(accumulatorColumn);
            }
            foreach (var sectionCounterColumn in sectionCounterColumns.Keys)
            {
                additionalColumnsForLocalVariables.Add(sectionCounterColumn);
            }

            // Each CTE is listed after the ones it reads from: input, then section runs, then
            // `lag_values`.
            var cteList = new List<SqlCommonTableExpression> { fromSelect };
            cteList.AddRange(sectionRunCtes);
            cteList.Add(lagValuesCte);
            (var additionalCTEsForLocalVariables, selectStatement) = CreateAdditionalCteForLocalFieldsIfRequired(exprTransformation, cteList, selectStatement, additionalColumnsForLocalVariables);

            // The CTE array returned by the helper becomes the WITH list of the final select.
            var selectWithCTE = Sql.WithCte(selectStatement, null, additionalCTEsForLocalVariables);
            var modelName = ctx.GetModelName(exprTransformation);
            // A null materialization leaves the model's default; a SetVariable local port forces a
            // table.
            DbtModelMaterialization? materialization = hasSetVariableLocalPort ? DbtModelMaterialization.Table : null;
            var metadata = new DbtArtifactMetadata(Materialization: materialization);
            return [new IntermediateQueryForDbt(selectWithCTE, modelName, exprTransformation, metadata)];
        }

        /// <summary>
        /// Picks a value for an output with no expression: pass-through by name, the translated
        /// default value, or NULL/name depending on the other incoming entities. The value is
        /// aliased to the port name and appended to `columns`.
        /// </summary>
        private static void ProcessColumnWithoutExpression(ExpressionTransformation exprTransformation, IEtlIrToDbtContext ctx, Dag.DagNode<Transformation> fromEntity, Column outputCol, List<SqlExpr> columns)
        {
            SqlExpr columnValue;
            // If the main incoming entity supplies the column, it is selected by name.
            if (ctx.GetOriginColumnName(fromEntity.Element, exprTransformation, outputCol.Name) != null)
            {
                columnValue = Sql.SingleNameExpr(Sql.IdentMultipleLines(outputCol.Name));
            }
            else if (!string.IsNullOrEmpty(outputCol.DefaultValue))
            {
                // A non-empty default value is translated as an expression; a null or empty
                // default falls through to the last branch.
                columnValue = ctx.TranslateExpression(outputCol.DefaultValue);
            }
            else
            {
                // The result is NULL only when some other incoming entity supplies the column and
                // either it or the main entity is a PhantomIntermediate. Otherwise the bare name
                // is emitted. For example, a second Phantom input that carries ID while the main
                // one does not gives `NULL AS ID`.
                var fromEntityKind = ctx.GetReferencedModelKind(fromEntity.Element);
                columnValue = ctx.GetIncomingEntities(exprTransformation).Any(entity =>
                    !ReferenceEquals(entity, fromEntity.Element)
                    && (fromEntityKind == ReferencedModelKind.PhantomIntermediate || ctx.GetReferencedModelKind(entity) == ReferencedModelKind.PhantomIntermediate)
                    && ctx.GetOriginColumnName(entity, exprTransformation, outputCol.Name) is not null)
                    ? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))
                    : Sql.SingleNameExpr(Sql.IdentMultipleLines(outputCol.Name));
            }

            var aliasedColumn = Sql.ExprAlias(columnValue, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(outputCol.Name)), aas: true));
            columns.Add(aliasedColumn);
        }

        /// <summary>
        /// Builds `lag_values` as `SELECT *` plus one window column per lagged, accumulator and
        /// section-counter name, in that loop order. The source is switched to `section_runs` when
        /// needed, and the CTE nests sticky caches when any accumulator is a sticky lookup.
        /// </summary>
        private SqlCommonTableExpression BuildLagValuesCte(
            Dictionary<string, (string Expression, int Offset)> laggedColumns,
            Dictionary<string, AccumulatorSpec> accumulatorColumns,
            Dictionary<string, SectionCounterSpec> sectionCounterColumns,
            IReadOnlyList<OrderSpecifier> orderSpecifiers,
            LaggerOrderSource orderSource,
            IEnumerable<EtlVariableReference> variableReferences,
            InfPcLaggerExpressionTransformation exprTransformation,
            IEtlIrToDbtContext ctx,
            out SqlCommonTableExpression[] sectionRunCtes)
        {
            // Slot 0 holds `*` so every source column passes through; the sticky path replaces it
            // with `* EXCLUDE (...)`.
            var columns = new List<SqlExpr> { Sql.SingleNameExpr("*") };
            var sectionRuns = new List<(string VarName, string StartSql, string AdvanceSql)>();
            bool hasSortOrder = orderSpecifiers.Count > 0;
            // Sticky aggregators whose helper columns are stripped out of the
            // final select by the later `* EXCLUDE(__sticky_rn, ...)` projection.
            var stickyLookupEntries = new List<(string Name, string Predicate, StickyLookupHit HitBranch)>();
            // Each sticky entry overwrites this, but every value comes from the same
            // orderSpecifiers, so all are equal text.
            string stickyOrderByText = null;

            foreach (var (name, (expression, offset)) in laggedColumns)
            {
                // One LAG window per lagged column, aliased to the local port name.
                var lagExpr = BuildLagExpression(expression, offset, orderSpecifiers);
                SqlExpr aliasedLag = Sql.ExprAlias(lagExpr, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(name)), aas: true));

                aliasedLag = AttachOrderIssue(aliasedLag, hasSortOrder, orderSource, ctx,
                    IssuesHelper.EtlLaggerFunctionCannotDeriveSortOrderName);

                columns.Add(aliasedLag);
            }

            foreach (var (name, spec) in accumulatorColumns)
            {
                SqlExpr innerSum;
                // A sticky accumulator becomes raw window SQL text. Its predicate is kept for the
                // hits CTE built at the end.
                if (spec.StickyLookupCache)
                {
                    var parts = BuildStickyLookupParts(spec, orderSpecifiers, exprTransformation, ctx);
                    stickyLookupEntries.Add((name, parts.Predicate, spec.StickyHit));
                    stickyOrderByText = parts.OrderByText;
                    innerSum = Sql.LiteralExpr(Sql.Literal(InfPcLaggerDetectionHelper.BuildStickyLookupWindowSql(name, spec.StickyHit), default(LiteralKind)));
                }
                else
                {
                    innerSum = BuildAccumulatorSumExpression(spec, orderSpecifiers, ctx);
                }
                SqlExpr aliasedSum = Sql.ExprAlias(innerSum, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(name)), aas: true));

                aliasedSum = AttachOrderIssue(aliasedSum, hasSortOrder, orderSource, ctx,
                    IssuesHelper.EtlLaggerFunctionCannotDeriveSortOrderName);

                // Only the SUM-based accumulator carries the multi-row aggregation issue; sticky
                // lookups do not.
                if (!spec.StickyLookupCache)
                {
                    aliasedSum = ctx.AddIssueToElement(aliasedSum, IssuesHelper.EtlMultiRowAggregationName);
                }

                columns.Add(aliasedSum);
            }

            foreach (var (varName, spec) in sectionCounterColumns)
            {
                // Counters with keys append a (name, start SQL, run SQL) entry to sectionRuns as a
                // side effect.
                var innerExpr = BuildSectionCounterExpression(varName, spec, orderSpecifiers, variableReferences, ctx, sectionRuns);
                SqlExpr aliasedCounter = Sql.ExprAlias(innerExpr, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(varName)), aas: true));

                // Section counters report a missing sort order under a different issue than lag
                // and accumulator columns.
                aliasedCounter = AttachOrderIssue(aliasedCounter, hasSortOrder, orderSource, ctx,
                    IssuesHelper.EtlSectionCounterCumulativeIfName);

                columns.Add(aliasedCounter);
            }

            // The default source is the data CTE; it changes to `section_runs` only if some
            // counter with keys added a run.
            var innerFromSource = SourceDataName;
            sectionRunCtes = [];

            if (sectionRuns.Count > 0)
            {
                sectionRunCtes = InfPcLaggerDetectionHelper.BuildSectionRunCtes(
                    sectionRuns, SourceDataName, AliasStickyColumn, ExpressionTransformationTranslator.CreateSelectStatementFrom);

                innerFromSource = "section_runs";
            }

            // With sticky entries, `lag_values` becomes a nested WITH. The hits CTE reads the
            // current source, `sticky_first` is built from the entries, and the outer select reads
            // `sticky_first`. For an entry v_x, the excluded columns are __sticky_rn plus the hit
            // and first helper columns for v_x.
            if (stickyLookupEntries.Count > 0 && stickyOrderByText is not null)
            {
                // Emit the sticky hit/first caches as nested CTEs and strip every
                // helper column from the final projection via `* EXCLUDE(...)`.
                var stickyExcludes = new List<string> { "__sticky_rn" };
                foreach (var (name, _, _) in stickyLookupEntries)
                {
                    stickyExcludes.Add(InfPcLaggerDetectionHelper.StickyHitColumn(name));
                    stickyExcludes.Add(InfPcLaggerDetectionHelper.StickyFirstColumn(name));
                }
                columns[0] = Sql.LiteralExpr(Sql.Literal("* EXCLUDE (" + string.Join(", ", stickyExcludes) + ")", default(LiteralKind)));

                var selectStatement = ExpressionTransformationTranslator.CreateSelectStatementFrom(columns, "sticky_first");
                return Sql.CommonTableExpression(Sql.SimpleName(LagValuesCte), aas: true, query: Sql.WithCte(
                    selectStatement,
                    null,
                    new SqlCommonTableExpression[]
                    {
                        InfPcLaggerDetectionHelper.BuildStickyHitsCte(
                            stickyLookupEntries, stickyOrderByText, innerFromSource,
                            AliasStickyColumn, ExpressionTransformationTranslator.CreateSelectStatementFrom),
                        InfPcLaggerDetectionHelper.BuildStickyFirstCte(
                            stickyLookupEntries, AliasStickyColumn, ExpressionTransformationTranslator.CreateSelectStatementFrom),
                    }));
            }

            // Without sticky entries, `lag_values` is a flat select over the data CTE or
            // `section_runs`.
            var selectStatement2 = ExpressionTransformationTranslator.CreateSelectStatementFrom(columns, innerFromSource);
            return Sql.CommonTableExpression(Sql.SimpleName(LagValuesCte), selectStatement2, aas: true);
        }

        /// <summary>
        /// Passed as a delegate to the detection helpers so their CTE columns are aliased the same
        /// way as columns here (`expr AS name`).
        /// </summary>
        private static SqlExpr AliasStickyColumn(SqlExpr expr, string name)
        {
            return Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(name)), aas: true));
        }

        // Shared empty-ORDER-BY tail for Lagger window outputs.
        private static SqlExpr AttachOrderIssue(SqlExpr aliased, bool hasSortOrder, LaggerOrderSource orderSource, IEtlIrToDbtContext ctx, IssueName noOrderIssue)
        {
            // With no order at all, the caller's issue is attached and the window uses ORDER BY 1.
            if (!hasSortOrder)
            {
                return ctx.AddIssueToElement(aliased, noOrderIssue);
            }

            // An inferred order is reported together with the source it came from.
            var inferredSource = InfPcLaggerDetectionHelper.DescribeInferredOrderSource(orderSource);
            // An explicit order with no inferred source to report leaves the column unchanged.
            if (inferredSource is not null)
            {
                return ctx.AddIssueToElement(aliased, IssuesHelper.EtlOrderInferredFromSourceName, inferredSource);
            }

            return aliased;
        }

        // Without a sort order the window falls back to ORDER BY 1.
        private static Miberia.AnsiSql.AST.SqlOrderDirection[] BuildOrderByColumns(
            System.Collections.Generic.IReadOnlyList<OrderSpecifier> orderSpecifiers)
        {
            if (orderSpecifiers.Count == 0)
            {
                return new Miberia.AnsiSql.AST.SqlOrderDirection[]
                {
                    Sql.OrderDirection(Sql.LiteralExpr(Sql.Literal(1)), null, null),
                };
            }

            // Each specifier becomes one ORDER BY item, ASC unless Descending. For example, [a
            // ascending, b descending] gives `ORDER BY a ASC, b DESC`.
            var orderByColumns = new Miberia.AnsiSql.AST.SqlOrderDirection[orderSpecifiers.Count];
            for (int i = 0; i < orderSpecifiers.Count; i++)
            {
                var spec = orderSpecifiers[i];
                var direction = Sql.AscDescDirection(Miberia.AnsiSql.AST.Direction.Asc);
                if (spec.Direction == OrderDirection.Descending)
                {
                    direction = Sql.AscDescDirection(Miberia.AnsiSql.AST.Direction.Desc);
                }
                orderByColumns[i] = Sql.OrderDirection(
                    Sql.SingleNameExpr(spec.ColumnName),
                    direction,
                    null);
            }
            return orderByColumns;
        }

        /// <summary>
        /// Produces `LAG(col, offset) OVER (ORDER BY ...)` with no partition, so lagging spans all
        /// rows. An offset of 1 reads the previous row, and the first row yields NULL.
        /// </summary>
        private static SqlExpr BuildLagExpression(string inputColumnName, int offset, IReadOnlyList<OrderSpecifier> orderSpecifiers)
        {
            var orderByColumns = BuildOrderByColumns(orderSpecifiers);
            var orderBy = Sql.OrderBy(orderByColumns);
            var windowSpec = Sql.WindowSpecification(null, null, orderBy, null);
            var overExpr = Sql.OverExpression(Sql.WindowNameOrSpecification(windowSpec));

            return Sql.CompositeFunction(
                Sql.SingleNameExpr("LAG"),
                Sql.ArgumentList(new SqlArgumentBase[]
                {
                    Sql.Argument(Sql.SingleNameExpr(inputColumnName)),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(offset))),
                }),
                new SqlOverExpression[] { overExpr });
        }

        // Returns the translated increment as the sticky predicate text and
        // a flat "ORDER BY col [DESC], ..." rendering. The ORDER BY text
        // already folds the default "1" tiebreak and DESC into the column list.
        private (string Predicate, string OrderByText) BuildStickyLookupParts(
            AccumulatorSpec spec,
            IReadOnlyList<OrderSpecifier> orderSpecifiers,
            InfPcLaggerExpressionTransformation exprTransformation,
            IEtlIrToDbtContext ctx)
        {
            // The sticky predicate is the increment text, not the condition, resolved against this
            // transformation's outputs and variable references.
            var incrementExpr = TranslateExpression(spec.IncrementText, ctx, exprTransformation.OutputColumns, exprTransformation.VariableReferences);
            return (EtlExpressionSqlHelper.PrintExpr(incrementExpr), BuildOrderByText(orderSpecifiers));
        }

        // Plain default column list for the text-only ORDER BY embedded into
        // window specs built as raw SQL.
        private static string BuildOrderByText(IReadOnlyList<OrderSpecifier> orderSpecifiers)
        {
            // "1" matches the ORDER BY 1 fallback of BuildOrderByColumns, so AST-built and
            // raw-text windows order the same way. [a, b descending] renders as "a, b DESC".
            if (orderSpecifiers.Count == 0)
            {
                return "1";
            }
            var parts = new List<string>(orderSpecifiers.Count);
            foreach (var spec in orderSpecifiers)
            {
                parts.Add(spec.Direction == OrderDirection.Descending ? spec.ColumnName + " DESC" : spec.ColumnName);
            }
            return string.Join(", ", parts);
        }

        // Non-sticky accumulator: SUM(IFF(<conditionExpr>, <incrementBranch>, 0)) OVER (ORDER BY ...).
        // The sticky-LOOKUP_CACHE variant is fully composed in BuildLagValuesCte() and never reaches here.
        private static SqlExpr BuildAccumulatorSumExpression(AccumulatorSpec spec, IReadOnlyList<OrderSpecifier> orderSpecifiers, IEtlIrToDbtContext ctx)
        {
            // Condition and increment go through the context's translator alone, without the
            // output-column context used elsewhere.
            var conditionExpr = ctx.TranslateExpression(spec.ConditionText);
            var incrementExpr = ctx.TranslateExpression(spec.IncrementText);

            var zeroLiteral = Sql.LiteralExpr(Sql.Literal(0));
            // IncrementOnTrueBranch chooses which IFF branch adds the increment. When false, rows
            // failing the condition add it and matching rows add 0.
            var trueBranch = spec.IncrementOnTrueBranch ? incrementExpr : zeroLiteral;
            var falseBranch = spec.IncrementOnTrueBranch ? zeroLiteral : incrementExpr;
            var iffFunction = Sql.CompositeFunction(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(new SqlArgumentBase[]
                {
                    Sql.Argument(conditionExpr),
                    Sql.Argument(trueBranch),
                    Sql.Argument(falseBranch),
                }),
                null);

            var orderByColumns = BuildOrderByColumns(orderSpecifiers);
            var orderBy = Sql.OrderBy(orderByColumns);
            // The frame runs from the first row through the current row, giving a running total.
            // Per-row IFF values 1, 0, 1 yield 1, 1, 2.
            var frame = Sql.WindowFrameClause(
                Sql.RowsUnit(),
                Sql.WindowFrameExtent(Sql.WindowFrameBetween(
                    Sql.UnboundedPreceding(),
                    Sql.WindowCurrentRow())));
            var windowSpec = Sql.WindowSpecification(null, null, orderBy, frame);
            var overExpr = Sql.OverExpression(Sql.WindowNameOrSpecification(windowSpec));

            return Sql.CompositeFunction(
                Sql.SingleNameExpr("SUM"),
                Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(iffFunction) }),
                new SqlOverExpression[] { overExpr });
        }

        private static SqlExpr BuildSectionCounterExpression(
            string varName,
            SectionCounterSpec spec,
            IReadOnlyList<OrderSpecifier> orderSpecifiers,
            IEnumerable<EtlVariableReference> variableReferences,
            IEtlIrToDbtContext ctx,
            List<(string VarName, string StartSql, string AdvanceSql)> sectionRuns)
        {
            // The seed stays null when there is no seed text; the helpers receive it as is.
            SqlExpr seedExpr = null;
            if (!string.IsNullOrEmpty(spec.SeedText))
            {
                seedExpr = TranslateExpression(spec.SeedText, ctx, variableReferences: variableReferences);
            }

            // Without keys the counter is a single window expression, and no section run is
            // recorded.
            if (spec.Keys.Count == 0)
            {
                return InfPcLaggerDetectionHelper.BuildSectionCounterExpression(BuildOrderByColumns(orderSpecifiers), seedExpr, spec.CycleLength);
            }

            // The amount is optional and passed on as printed SQL text or null.
            string amountSql = null;
            if (spec.AmountText != null)
            {
                amountSql = EtlExpressionSqlHelper.PrintExpr(TranslateExpression(spec.AmountText, ctx, variableReferences: variableReferences));
            }
            var orderByText = BuildOrderByText(orderSpecifiers);
            // Registers this counter's start and run SQL so BuildLagValuesCte emits the
            // `section_runs` CTEs. The returned value expression refers to those run columns by
            // name.
            sectionRuns.Add((varName,
                InfPcLaggerDetectionHelper.BuildSectionStartSql(spec, name => name, orderByText),
                InfPcLaggerDetectionHelper.BuildSectionRunSql(varName, orderByText)));

            return InfPcLaggerDetectionHelper.BuildSectionValueExpression(varName, seedExpr, amountSql, orderByText);
        }

        /// <summary>
        /// Returns the final CTE array and select. It may append a `results_with_locals` CTE and
        /// re-project only the visible outputs.
        /// </summary>
        private static (SqlCommonTableExpression[] SectionRunCtes, SqlSelect selectStatement) CreateAdditionalCteForLocalFieldsIfRequired(
            ExpressionTransformation exprTransformation,
            List<SqlCommonTableExpression> cteList,
            SqlSelect selectStatement,
            HashSet<string> handledLocalVarNames = null)
        {
            // When every non-SetVariable local output is already produced by the
            // lag CTE and no SetVariable port exists, no extra CTE is needed.
            if (exprTransformation.OutputColumns.OfType<ColumnExpression>().Any(c => c.IsLocal))
            {
                // Holds true only when a handled set is given and every non-SetVariable local is
                // in it. If there are no such locals it is true, since All on an empty sequence is
                // true.
                var hasHandledPassThrough = handledLocalVarNames != null
                    && exprTransformation.OutputColumns
                        .OfType<ColumnExpression>()
                        .Where(colExpr => colExpr.IsLocal && !InfPcSetVariableTranslationHelper.IsSetVariableLocalPort(colExpr))
                        .All(colExpr => handledLocalVarNames.Contains(colExpr.Name));

                var hasSessionVariable = exprTransformation.OutputColumns
                    .OfType<ColumnExpression>()
                    .Any(colExpr => colExpr.IsLocal && InfPcSetVariableTranslationHelper.IsSetVariableLocalPort(colExpr));

                // Everything local is already produced and nothing must be kept, so the current
                // select is used unchanged.
                if (hasHandledPassThrough && !hasSessionVariable)
                {
                    return (cteList.ToArray(), selectStatement);
                }

                // The current select becomes `results_with_locals`. The new outer select lists
                // non-local outputs and SetVariable locals by name and drops other locals.
                var anotherCte = Sql.CommonTableExpression(
                    Sql.SimpleName("results_with_locals"),
                    selectStatement, aas: true);

                cteList.Add(anotherCte);

                var columns = new List<SqlExpr>();
                foreach (var col in exprTransformation.OutputColumns)
                {
                    if (col is ColumnExpression colExpr)
                    {
                        if (colExpr.IsLocal && !InfPcSetVariableTranslationHelper.IsSetVariableLocalPort(colExpr))
                        {
                            continue;
                        }
                    }
                    columns.Add(Sql.SingleNameExpr(col.Name));
                }

                selectStatement = Sql.Select(Sql.SelectBody(
                    null,
                    columns.ToArray(),
                    new SqlSelectBodyClause[]
                    {
                        Sql.FromClause(
                            true,
                            new SqlTableOrQueryFactor[] { Sql.TableOrQueryFactor(Sql.SimpleName("results_with_locals")) }),
                    }));
            }

            // With no local output at all, the CTE list and select come back unchanged.
            return (cteList.ToArray(), selectStatement);
        }
    }
}
