/*
 * Composes Snowflake Scripting SQL for a pipeline with a reusable sequence generator that is not
 * fan-out. TryCompose checks the context type and whether such a generator exists, then
 * EmitReusableSequencePipeline does the work. It publishes the sequence DDL as a deployment
 * artifact, adds the source qualifier's temp-table statement, and appends one INSERT per active
 * target, each wrapped in node markers. Targets that read the CURRVAL port go through
 * BuildReusableCurrValInsert, which derives CURRVAL from a NEXTVAL column. Any missing
 * prerequisite gives null instead of a partial statement list.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Pipeline for a reusable (pipeline-level) sequence generator consumed by
/// one or more targets: publishes a single sequence deployment artifact,
/// a single materialized temp from the source qualifier, then one
/// SELECT+INSERT per target. The first target arm carries the issues from
/// <see cref="InfPcSequenceGeneratorToSnowflakeTranslator.ComputeNativeSequenceIssues"/>
/// stacked on top of the INSERT.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcScriptingPipeline))]
public class InfPcReusableSequenceScriptingPipeline : IInfPcScriptingPipeline
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private readonly IInfPcScriptingCompositor compositor;

    [ImportingConstructor]
    public InfPcReusableSequenceScriptingPipeline(
        [Import("InfPcToDbtAndSnowflakeScripting")] IInfPcScriptingCompositor compositor)
    {
        // The compositor is only used to translate the source qualifier, so it is required from
        // construction on.
        ArgumentNullException.ThrowIfNull(compositor);
        this.compositor = compositor;
    }

    public int Order => 200;

    public InfPcScriptingPipelineResult? TryCompose(
        IReadOnlyList<Transformation> transformations,
        IEtlIrToSnowflakeContext context)
    {
        // The later steps need the Informatica-specific members: ordered target names, the DAG
        // pipeline and port resolution. Any other context is declined with null.
        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
            return null;

        // This predicate matches the one used in EmitReusableSequencePipeline, so fan-out
        // generators never enter this pipeline.
        var hasReusableSequence = transformations
            .OfType<InfPcSequenceGeneratorTransformation>()
            .Any(candidate => candidate.IsReusable && !candidate.IsFanOut);

        if (!hasReusableSequence)
            return null;

        // The emitted statement list, which may be null, is combined with an empty
        // orchestration-unit array.
        var deploymentUnits = InfPcScriptingPipelineSupport.CreatePipelineResult(
            EmitReusableSequencePipeline(transformations, infPcContext),
            Array.Empty<ISnowflakeEtlOrchestrationUnit>());
        return deploymentUnits;
    }

    /// <summary>
    /// Emits the reusable sequence generator pipeline SQL: publishes the
    /// sequence DDL, materializes the source qualifier temp and builds a
    /// separate SELECT+INSERT per target.
    /// </summary>
    /// <param name="nodes">All transformation nodes in the pipeline</param>
    /// <param name="context">The Informatica context with port resolution</param>
    /// <returns>List of SQL statements or null if prerequisites are not met</returns>
    private List<ISqlStatement>? EmitReusableSequencePipeline(
        IReadOnlyList<Transformation> nodes,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Only the first reusable, non-fan-out generator and the first source qualifier are used.
        // Further generators or qualifiers in the same node list are not emitted here.
        var seqGen = nodes
            .OfType<InfPcSequenceGeneratorTransformation>()
            .FirstOrDefault(s => s.IsReusable && !s.IsFanOut);
        var sourceQualifier = nodes.OfType<SourceQualifier>().FirstOrDefault();
        if (seqGen == null || sourceQualifier == null)
            return null;

        var targetNodes = nodes.OfType<TargetTransformation>().ToList();
        List<TargetTransformation> activeTargets;
        var ordered = context.OrderedTargetInstanceNames;
        // Context names are matched to target nodes case-insensitively, and names with no node are
        // dropped. With ordered ["T_B","T_A"] and nodes T_A, T_B, the INSERTs go T_B then T_A.
        // With ordered ["X"], nothing matches, so all target nodes are used in node order.
        if (ordered is { Count: > 0 })
        {
            activeTargets = ordered.Select(name =>
                    targetNodes.FirstOrDefault(t =>
                        string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)))
                .OfType<TargetTransformation>()
                .ToList();
            if (activeTargets.Count == 0)
                activeTargets = targetNodes;
        }
        else
        {
            activeTargets = targetNodes;
        }

        if (activeTargets.Count == 0)
            return null;

        // A single stage-unload target makes the whole pipeline decline.
        if (activeTargets.Any(InfPcScriptingPipelineSupport.IsStageUnloadTarget))
            return null;

        // The object name comes from the fan-out naming helpers, so the INSERTs reference the
        // sequence by that derived name.
        var sequenceName = InfPcSequenceGeneratorToSnowflakeTranslator.FanOutSequenceObjectName(
            InfPcSequenceGeneratorToSnowflakeTranslator.FanOutSequenceBaseName(seqGen));

        var sqResult = compositor.Translate(sourceQualifier, context);
        // Without a temp-table statement there is no table for the target arms to read from, so
        // composition stops.
        if (sqResult.TempTableStatement == null)
            return null;

        var tempTableName = InfPcInlineNamingConventions.TempTableForSourceQualifier(sourceQualifier.Name);

        var statements = new List<ISqlStatement>();
        // The sequence DDL goes to the context as an artifact, not into statements. It is built
        // from the generator's current value and increment.
        InfPcScriptingPipelineSupport.PublishDeploymentArtifact(
            context,
            seqGen,
            InfPcSequenceGeneratorToSnowflakeTranslator.BuildFanOutSequenceDdl(
                seqGen.Name,
                seqGen.CurrentValue,
                seqGen.IncrementBy,
                false));

        // Recording the count before adding tells WrapNodeStatementsWithMarkers which statements
        // belong to the source qualifier.
        var sqMarkerStart = statements.Count;
        statements.Add(sqResult.TempTableStatement);
        InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(
            sourceQualifier, context, statements, sqMarkerStart);

        // The generator's issues are stacked only on the first target's INSERT, so they are
        // reported once however many targets there are.
        var issuesAlreadyEmitted = false;

        foreach (var target in activeTargets)
        {
            ISqlStatement? insert;
            // Targets fed from the CURRVAL port, as found through the DAG, need the dedicated
            // builder. All others use the shared fan-out arm that reads NEXTVAL only.
            if (InfPcSequenceGeneratorTranslatorBase.TargetConsumesCurrVal(
                    seqGen, target, context.DagPipeline))
                insert = BuildReusableCurrValInsert(
                    target, seqGen, sequenceName, tempTableName, context);
            else
                insert = InfPcSequenceArmSqlBuilder.BuildFanOutTargetInsert(
                    target, sequenceName, seqGen.NextValPortName, tempTableName, context);

            // One failed target arm discards the whole statement list rather than emitting the
            // remaining targets.
            if (insert == null)
                return null;

            if (!issuesAlreadyEmitted)
            {
                var issues = InfPcSequenceGeneratorToSnowflakeTranslator
                    .ComputeNativeSequenceIssues(seqGen, context, currValReproduced: true);
                insert = context.AddStackedIssuesToElementForId(insert, seqGen.Id, issues);
                issuesAlreadyEmitted = true;
            }

            // Each INSERT gets its own marker span, starting at the list size before it is added.
            var targetMarkerStart = statements.Count;
            statements.Add(insert);
            InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(
                target, context, statements, targetMarkerStart);
        }

        return statements;
    }

    /// <summary>
    /// Classifies each target column by what feeds it: the generator's NEXTVAL port, its CURRVAL
    /// port, or any other field.
    /// </summary>
    private enum SequenceColumnKind
    {
        NextVal,
        CurrVal,
        Data,
    }

    /// <summary>
    /// Builds a reusable-sequence target INSERT with independent NEXTVAL/CURRVAL
    /// columns. The temp rows supply NEXTVAL through a CTE, and each CURRVAL
    /// column is computed as the NEXTVAL column plus the increment.
    /// </summary>
    private static ISqlStatement? BuildReusableCurrValInsert(
        TargetTransformation target,
        InfPcSequenceGeneratorTransformation seqGen,
        string sequenceName,
        string tempTableName,
        IInfPcEtlIrToSnowflakeContext context)
    {
        var columnKinds = new List<(string TargetColumn, string SourceField, SequenceColumnKind Kind)>();
        string? firstNextValTargetColumn = null;

        // Columns with no incoming edge are skipped, so they are left out of the INSERT column
        // list entirely.
        foreach (var column in target.OrderedTargetColumns)
        {
            var edge = InfPcScriptingPortResolver.FindIncomingEdgeForColumn(context, target, column.Name);
            if (edge == null)
                continue;

            var sourceField = InfPcScriptingPortResolver.ResolveIncomingSourceField(edge, column.Name);
            var fromElement = edge.From?.Element;

            SequenceColumnKind kind;
            // A column counts as a sequence column only if its edge comes from this exact
            // generator object and the port name matches case-insensitively. A same-named port on
            // another node is treated as data.
            if (ReferenceEquals(fromElement, seqGen) &&
                string.Equals(sourceField, seqGen.NextValPortName, StringComparison.OrdinalIgnoreCase))
            {
                kind = SequenceColumnKind.NextVal;
                firstNextValTargetColumn = column.Name;
            }
            else if (ReferenceEquals(fromElement, seqGen) &&
                     string.Equals(sourceField, seqGen.CurrValPortName, StringComparison.OrdinalIgnoreCase))
            {
                kind = SequenceColumnKind.CurrVal;
            }
            else
            {
                kind = SequenceColumnKind.Data;
            }

            columnKinds.Add((column.Name, sourceField, kind));
        }

        // Without a NEXTVAL column there is nothing to derive CURRVAL from. Null here aborts the
        // whole pipeline.
        if (firstNextValTargetColumn == null)
            return null;

        var targetColumns = new List<string>();
        var starItems = new List<SqlExpr>();
        var selectItems = new List<SqlExpr>();
        // Invariant culture keeps the numeric literal independent of the machine's regional
        // formatting.
        var incrementLiteral = Sql.LiteralExpr(
            Sql.Literal(
                seqGen.IncrementBy.ToString(System.Globalization.CultureInfo.InvariantCulture),
                LiteralKind.Number));

        // Two projections are built. starItems form the CTE over the temp table; selectItems form
        // the outer SELECT that reads the CTE by target column name, in target column order.
        foreach (var columnKind in columnKinds)
        {
            targetColumns.Add(columnKind.TargetColumn);

            switch (columnKind.Kind)
            {
                case SequenceColumnKind.NextVal:
                    // NEXTVAL is read as the sequence-qualified port name inside the CTE and
                    // aliased to the target column. The outer select then passes it through
                    // unchanged.
                    starItems.Add(Sql.ExprAlias(
                        Sql.QualifiedNameExpr(
                            Sql.SingleNameExpr(sequenceName),
                            Sql.SingleNameExpr(seqGen.NextValPortName)),
                        Sql.AsClause(Sql.SimpleName(columnKind.TargetColumn), true)));
                    selectItems.Add(Sql.ExprAlias(
                        Sql.SingleNameExpr(columnKind.TargetColumn),
                        Sql.AsClause(Sql.SimpleName(columnKind.TargetColumn), true)));
                    break;
                case SequenceColumnKind.CurrVal:
                    // CURRVAL exists only in the outer select, as the NEXTVAL column plus the
                    // increment. For example, with increment 5, a row whose NEXTVAL column is 11
                    // gets CURRVAL 16.
                    selectItems.Add(Sql.ExprAlias(
                        Sql.Plus(Sql.SingleNameExpr(firstNextValTargetColumn), incrementLiteral),
                        Sql.AsClause(Sql.SimpleName(columnKind.TargetColumn), true)));
                    break;
                default:
                    // Data fields are selected from the temp table under their sanitized source
                    // names and renamed to the target column. The outer select passes them
                    // through.
                    starItems.Add(Sql.ExprAlias(
                        Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(columnKind.SourceField, true)),
                        Sql.AsClause(Sql.SimpleName(columnKind.TargetColumn), true)));
                    selectItems.Add(Sql.ExprAlias(
                        Sql.SingleNameExpr(columnKind.TargetColumn),
                        Sql.AsClause(Sql.SimpleName(columnKind.TargetColumn), true)));
                    break;
            }
        }

        // The CTE is named after the generator and selects the starItems from the materialized
        // temp table.
        var cteName = InfPcInlineNamingConventions.CteName(seqGen.Name);
        var armSelect = Sql.Select(Sql.SelectBody(
            null,
            starItems.ToArray(),
            new SqlSelectBodyClause[]
            {
                Sql.FromClause(
                    true,
                    new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(tempTableName)) }),
            }));
        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            armSelect,
            null,
            null,
            true);
        // The INSERT targets the database/schema-qualified table, falling back to the node name
        // when TableName is null. It selects selectItems from the CTE, and the CTE is then
        // injected into that INSERT's source query.
        return InfPcTargetSqlHelper.InjectCtesIntoInsertSource(
            TargetTranslatorBase.BuildInsert(
                TargetTranslatorBase.BuildQualifiedTargetName(target.Database, target.SchemaName,
                    target.TableName ?? target.Name),
                targetColumns, selectItems, cteName),
            new[] { cte });
    }
}
