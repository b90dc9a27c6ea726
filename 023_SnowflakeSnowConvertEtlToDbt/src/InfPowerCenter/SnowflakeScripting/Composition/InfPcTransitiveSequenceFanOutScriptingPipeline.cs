/*
 * Turns a mapping in which one non-reusable sequence generator feeds a single expression
 * transformation, and whose NEXTVAL reaches at least two ordered targets, into Snowflake Scripting
 * statements. TryCompose runs a chain of gates: a PowerCenter context, at least two ordered
 * targets, a qualifying sequence generator, then exactly one downstream expression. If any gate
 * fails it returns null and declines the mapping. Once all pass, it emits a fan-out sequence DDL,
 * a temp table for the arm source qualifier, a temp table projecting the shared expression from
 * it, and one INSERT per target reading that second temp table. Each emitted statement is wrapped
 * with markers for its node, and any assessment issue is stacked onto the first INSERT only.
 */
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Non-reusable sequence generator feeding one shared expression that is consumed by at least two targets.
/// Creates a single fan-out sequence, materializes the arm source qualifier and the shared expression once into temp tables,
/// and inserts into each target from the shared expression temp table.
/// Fan-out and reusable sequence generators are excluded.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcScriptingPipeline))]
public class InfPcTransitiveSequenceFanOutScriptingPipeline : IInfPcScriptingPipeline
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private readonly IInfPcScriptingCompositor compositor;

    [ImportingConstructor]
    public InfPcTransitiveSequenceFanOutScriptingPipeline(
        [Import("InfPcToDbtAndSnowflakeScripting")] IInfPcScriptingCompositor compositor)
    {
        // The compositor is used only to translate the arm source qualifier into its temp table
        // statement.
        ArgumentNullException.ThrowIfNull(compositor);
        this.compositor = compositor;
    }

    public int Order => 500;

    public InfPcScriptingPipelineResult? TryCompose(IReadOnlyList<Transformation> transformations, IEtlIrToSnowflakeContext context)
    {
        // Ordered target names and the DAG pipeline exist only on the PowerCenter context, so any
        // other context declines.
        if (context is not IInfPcEtlIrToSnowflakeContext infContext)
        {
            return null;
        }

        var orderedTargetInstanceNames = infContext.OrderedTargetInstanceNames;
        // Fan-out needs two consumers, so a null list or a single target declines before any graph
        // tracing.
        if (orderedTargetInstanceNames == null || orderedTargetInstanceNames.Count < 2)
        {
            return null;
        }

        var seqGen = TryResolveTransitiveFanOutSeqGen(transformations, infContext);
        if (seqGen == null)
        {
            return null;
        }

        var sharedExpr = TryResolveSharedSequenceExpression(seqGen, infContext);
        if (sharedExpr == null)
        {
            return null;
        }

        var statements = EmitSequenceExpressionMaterializePipeline(
            transformations,
            seqGen,
            sharedExpr,
            infContext);
        // The pipeline produces only inline statements and no orchestration units.
        return InfPcScriptingPipelineSupport.CreatePipelineResult(statements, Array.Empty<ISnowflakeEtlOrchestrationUnit>());
    }

    private static InfPcSequenceGeneratorTransformation? TryResolveTransitiveFanOutSeqGen(
        IReadOnlyList<Transformation> nodes,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Fan-out and reusable generators are filtered out. The first remaining generator in node
        // order that reaches two or more targets is returned.
        var targets = nodes.OfType<TargetTransformation>().ToList();
        var seqGens = nodes
            .OfType<InfPcSequenceGeneratorTransformation>()
            .Where(static s => !s.IsFanOut && !s.IsReusable)
            .ToList();

        foreach (var seqGen in seqGens)
        {
            var fanOutCount = 0;
            // Counts targets by walking the ordered names and matching each to the first target
            // whose name is equal ignoring case. For example, with ordered targets A, B and C
            // where only A and C trace back to NEXTVAL, the count reaches 2 and the generator
            // qualifies.
            foreach (var targetInstanceName in context.OrderedTargetInstanceNames)
            {
                var target = targets.FirstOrDefault(t =>
                    string.Equals(t.Name, targetInstanceName, StringComparison.OrdinalIgnoreCase));
                if (target != null && TargetConsumesFanOutNextVal(target, seqGen, context))
                {
                    fanOutCount++;
                }
            }

            if (fanOutCount >= 2)
            {
                return seqGen;
            }
        }

        return null;
    }

    private static bool TargetConsumesFanOutNextVal(
        TargetTransformation target,
        InfPcSequenceGeneratorTransformation seqGen,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Returns true at the first column whose incoming source field traces back to the
        // generator's NEXTVAL port. Columns with no incoming edge are skipped.
        foreach (var targetColumn in target.OrderedTargetColumns)
        {
            var edge = InfPcScriptingPortResolver.FindIncomingEdgeForColumn(context, target, targetColumn.Name);
            if (edge == null)
            {
                continue;
            }

            var sourceField = InfPcScriptingPortResolver.ResolveIncomingSourceField(edge, targetColumn.Name);
            var (hasFanOut, _, _) = InfPcSequenceArmAnalyzer.TraceFanOutField(
                edge.From?.Element,
                sourceField,
                seqGen.NextValPortName,
                context,
                new HashSet<Transformation>());
            if (hasFanOut)
            {
                return true;
            }
        }

        return false;
    }

    private static ExpressionTransformation? TryResolveSharedSequenceExpression(
        InfPcSequenceGeneratorTransformation seqGen,
        IInfPcEtlIrToSnowflakeContext context)
    {
        ExpressionTransformation? sharedExpr = null;
        // Scans every DAG edge, not only the given nodes, for edges leaving the generator that
        // land on an expression transformation.
        foreach (var edge in context.DagPipeline.Edges)
        {
            if (!ReferenceEquals(edge.From?.Element, seqGen))
            {
                continue;
            }

            if (edge.To?.Element is not ExpressionTransformation expr)
            {
                continue;
            }

            // The first expression found is kept. Further edges into the same expression, such as
            // from other ports, are accepted, but a second distinct expression returns null. With
            // no such edge the result is null.
            if (sharedExpr == null)
            {
                sharedExpr = expr;
                continue;
            }

            if (!ReferenceEquals(sharedExpr, expr))
            {
                return null;
            }
        }

        return sharedExpr;
    }

    private List<ISqlStatement>? EmitSequenceExpressionMaterializePipeline(
        IReadOnlyList<Transformation> nodes,
        InfPcSequenceGeneratorTransformation seqGen,
        ExpressionTransformation sharedExpr,
        IInfPcEtlIrToSnowflakeContext context)
    {
        var targets = nodes.OfType<TargetTransformation>().ToList();
        var orderedTargets = new List<TargetTransformation>();
        // Every ordered name must resolve to a target among the nodes; one unresolved name
        // declines the whole mapping.
        foreach (var targetInstanceName in context.OrderedTargetInstanceNames)
        {
            var target = targets.FirstOrDefault(t =>
                string.Equals(t.Name, targetInstanceName, StringComparison.OrdinalIgnoreCase));
            if (target == null)
            {
                return null;
            }

            orderedTargets.Add(target);
        }

        // Targets that unload to a stage are not handled by this INSERT-based pipeline.
        if (orderedTargets.Any(InfPcScriptingPipelineSupport.IsStageUnloadTarget))
        {
            return null;
        }

        // The arm source qualifier is found from the first ordered target and then reused as the
        // single source for all targets.
        var armSq = InfPcSequenceArmAnalyzer.FindArmSourceQualifier(orderedTargets[0], context);
        if (armSq == null)
        {
            return null;
        }

        // Builds a synthetic fan-out generator named from the generator and expression, e.g. SEQ1
        // and EXP_KEYS give "SEQ1__EXP_KEYS". It copies the start value, increment and port name.
        // It serves for sequence naming and marker wrapping and is not added to the node list.
        var fanOutSeqGen = new InfPcSequenceGeneratorTransformation
        {
            Name = $"{seqGen.Name}__{sharedExpr.Name}",
            CurrentValue = seqGen.CurrentValue,
            IncrementBy = seqGen.IncrementBy,
            NextValPortName = seqGen.NextValPortName,
            IsFanOut = true
        };

        var fanOutBaseName = InfPcSequenceGeneratorToSnowflakeTranslator.FanOutSequenceBaseName(fanOutSeqGen);
        var seqObj = InfPcSequenceGeneratorToSnowflakeTranslator.FanOutSequenceObjectName(fanOutBaseName);
        var statements = new List<ISqlStatement>();

        // Each block records the list count before adding so that marker wrapping covers only the
        // statements just appended.
        var seqStart = statements.Count;
        statements.Add(InfPcSequenceGeneratorToSnowflakeTranslator.BuildFanOutSequenceDdl(
            fanOutBaseName,
            fanOutSeqGen.CurrentValue,
            fanOutSeqGen.IncrementBy,
            true));
        InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(fanOutSeqGen, context, statements, seqStart);

        // Registers the fan-out assessment against the original generator with currValReproduced
        // set to false. The returned flag decides whether issues are attached later.
        var metricsRegistered = InfPcSequenceGeneratorToSnowflakeTranslator.TryRegisterFanOutBaseInstanceAssessment(
            seqGen,
            context,
            currValReproduced: false,
            out var issueId,
            out var issueInfo);

        // Without a temp table statement from the compositor there is nothing for the expression
        // table to read, so the mapping is declined.
        var armTrans = compositor.Translate(armSq, context);
        if (armTrans.TempTableStatement == null)
        {
            return null;
        }

        // The expression SELECT below reads from this source qualifier temp table name.
        var tempName = InfPcInlineNamingConventions.TempTableForSourceQualifier(armSq.Name);
        var sqStart = statements.Count;
        statements.Add(armTrans.TempTableStatement);
        InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(armSq, context, statements, sqStart);

        // Projections come from the first target only. Item1 holds the column names the shared
        // expression table exposes, and Item2 holds the matching SQL expressions.
        var projections = InfPcSequenceArmSqlBuilder.BuildFanOutArmProjections(
            orderedTargets[0],
            seqObj,
            seqGen.NextValPortName,
            context);
        if (!projections.HasValue)
        {
            return null;
        }

        var sharedSqlText = projections.Value.Item1;
        var sharedExprs = projections.Value.Item2;

        // The shared expression, including NEXTVAL from the fan-out sequence, is materialized once
        // here so all targets read the same generated values.
        var exprTempName = InfPcInlineNamingConventions.TempTableForCteNode(sharedExpr.Name);
        var selectSql = BuildSelectFromTable(tempName, sharedExprs);
        var exprStart = statements.Count;
        statements.Add(InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(exprTempName, selectSql));
        InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(sharedExpr, context, statements, exprStart);

        // A case-insensitive set lets target column names match the shared names regardless of
        // casing.
        var sharedSet = new HashSet<string>(sharedSqlText, StringComparer.OrdinalIgnoreCase);
        foreach (var target in orderedTargets)
        {
            // A single target that cannot be served from the shared table aborts the whole
            // pipeline.
            var insertStatement = BuildMaterializedArmInsert(target, exprTempName, sharedSet, context);
            if (insertStatement == null)
            {
                return null;
            }

            // The flag is cleared after the first INSERT so the assessment issues are attached
            // exactly once.
            if (metricsRegistered)
            {
                insertStatement = context.AddStackedIssuesToElementForId(insertStatement, issueId, issueInfo!);
                metricsRegistered = false;
            }

            var insertStart = statements.Count;
            statements.Add(insertStatement);
            InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(target, context, statements, insertStart);
        }

        return statements;
    }

    /// <summary>
    /// Builds the INSERT for one target from the shared expression temp table. Unconnected columns
    /// are skipped. Each connected column must be a shared column, otherwise null is returned. It
    /// is selected by its sanitized identifier and aliased back to the target column name. If no
    /// column is connected, null is returned.
    /// </summary>
    private static ISqlStatement? BuildMaterializedArmInsert(
        TargetTransformation target,
        string tempTableName,
        HashSet<string> sharedColumns,
        IInfPcEtlIrToSnowflakeContext context)
    {
        var columnNames = new List<string>();
        var projections = new List<SqlExpr>();

        foreach (var targetColumn in target.OrderedTargetColumns)
        {
            var edge = InfPcScriptingPortResolver.FindIncomingEdgeForColumn(context, target, targetColumn.Name);
            if (edge == null)
            {
                continue;
            }

            if (!sharedColumns.Contains(targetColumn.Name))
            {
                return null;
            }

            columnNames.Add(targetColumn.Name);
            projections.Add(Sql.ExprAlias(
                Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(targetColumn.Name, sanitizeUnderscores: true)),
                Sql.AsClause(Sql.SimpleName(targetColumn.Name), true)));
        }

        if (!columnNames.Any())
        {
            return null;
        }

        // When the target has no table name, its instance name serves as the table name.
        var qualifiedTarget = TargetTranslatorBase.BuildQualifiedTargetName(target.Database, target.SchemaName,
            target.TableName ?? target.Name);
        return TargetTranslatorBase.BuildInsert(qualifiedTarget, columnNames, projections, tempTableName);
    }

    /// <summary>
    /// Builds a non-distinct SELECT of the given projections over a single named table.
    /// </summary>
    private static SqlSelect BuildSelectFromTable(string tableName, IReadOnlyList<SqlExpr> projections)
    {
        var factor = Sql.TableOrQueryFactor(Sql.SimpleName(tableName));
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { factor });
        return InfPcSourceQualifierTranslatorBase.Build(projections, fromClause, selectDistinct: false);
    }
}
