/*
 * Turns an ordered list of ETL transformations into one Snowflake SQL statement plus any extra
 * orchestration units. Each transformation goes to a per-type translator chosen by its runtime
 * type's full name, and a missing translator, a thrown exception or a dbt-fallback request is
 * replaced by a stub that a subclass must supply. CTEs produced along the way are held as pending
 * and later attached to the temp-table or final statement of a descendant transformation, found
 * through the DAG's edges. Any pending CTEs left over at the end are flushed as a standalone WITH
 * statement, and two or more statements are combined into one compound statement.
 */
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

public class SnowflakeScriptTranslator<TContext> : IEtlIrToSnowflakeTranslator<TContext>
    where TContext : IEtlIrToSnowflakeContext
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    private readonly ILogger logger;
    private readonly Dictionary<string, IEtlIrElementToSnowflakeSqlTranslator<TContext>> translators = new();

    public SnowflakeScriptTranslator(
        IEnumerable<IEtlIrElementToSnowflakeSqlTranslator<TContext>> translators,
        ILogger logger)
    {
        this.logger = logger;
        foreach (var translator in translators)
        {
            // Keyed by the type name each translator declares, so a later translator with the same
            // key replaces an earlier one.
            this.translators[translator.TypeNameToApplyTo] = translator;
        }
    }

    /// <summary>
    /// Returns (null, empty) for no input, null SQL with the collected units when nothing was
    /// emitted, and the bare statement when exactly one was emitted.
    /// </summary>
    public (ISqlStatement? Sql, IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> OrchestratorUnit)
        TranslateDataFlow(IEnumerable<Transformation> transformations, TContext context)
    {
        var extraUnits = new List<ISnowflakeEtlOrchestrationUnit>();
        var transformationList = transformations.ToList();
        if (transformationList.Count == 0)
        {
            return (null, Array.Empty<ISnowflakeEtlOrchestrationUnit>());
        }

        // Counts only edges between members of this list; with no DAG the dictionary is empty and
        // every out-degree reads as 0.
        var outDegrees = CalculateOutDegrees(transformationList, context.DagPipeline);
        var pendingCtes = new List<(Transformation Owner, SqlCommonTableExpression Cte)>();
        var statements = new List<ISqlStatement>();

        foreach (var transformation in transformationList)
        {
            if (ShouldSkip(transformation, context))
            {
                continue;
            }

            var result = Translate(transformation, context);
            // A fallback request discards the translator's output in favour of the stub.
            if (result.ShouldFallbackToDbt)
            {
                result = CreateUnsupportedStub(transformation, context);
            }

            if (result.ExtraUnits?.Count > 0)
            {
                extraUnits.AddRange(result.ExtraUnits);
            }

            // Promotion runs before the result's CTE is recorded, so a promoted branching node
            // contributes a temp table rather than a pending CTE.
            result = PromoteCteWhenBranching(result, transformation, outDegrees, context, pendingCtes);

            if (result.PreHookStatements is { Count: > 0 })
            {
                // Ancestral CTEs are emitted ahead of the pre-hooks in statement order and are
                // removed from pending.
                FlushPendingCtes(TakeAncestralCtes(transformation, context, pendingCtes), statements);
                statements.AddRange(result.PreHookStatements);
            }

            if (result.TempTableStatement is not null)
            {
                var tempTableStatement = result.TempTableStatement;
                // Taking CTEs removes them from pending, so each CTE is attached to at most one
                // statement.
                var tempTableCtes = TakeAncestralCtes(transformation, context, pendingCtes);
                if (tempTableCtes.Count > 0)
                {
                    tempTableStatement = InfPcSourceQualifierSqlHelper
                        .InjectCtesIntoTempTableSource(tempTableStatement, tempTableCtes);
                }

                statements.Add(tempTableStatement);

                if (!string.IsNullOrWhiteSpace(result.TempTableName))
                {
                    // Records the temp table name as this transformation's CTE name in the
                    // context.
                    context.RegisterCteName(transformation.Id, result.TempTableName);
                }
            }

            if (result.Cte is not null)
            {
                pendingCtes.Add((transformation, result.Cte));
            }

            if (result.FinalStatement is not null)
            {
                var finalStatement = result.FinalStatement;
                var finalCtes = TakeAncestralCtes(transformation, context, pendingCtes);
                if (finalCtes.Count > 0)
                {
                    finalStatement = InfPcTargetSqlHelper.InjectCtesIntoInsertSource(finalStatement, finalCtes);
                }

                statements.Add(finalStatement);
            }

            if (result.PostHookStatements is { Count: > 0 })
            {
                statements.AddRange(result.PostHookStatements);
            }
        }

        // CTEs that no descendant consumed are emitted together in one WITH statement.
        FlushPendingCtes(pendingCtes.Select(item => item.Cte).ToList(), statements);

        if (statements.Count == 0)
        {
            return (null, extraUnits);
        }

        if (statements.Count == 1)
        {
            return (statements[0], extraUnits);
        }

        // Each statement is wrapped by Sf.Stat with true before all are combined in a compound
        // statement.
        ISqlStatement[] nonAtomicStatements = statements.Select(statement => (ISqlStatement)Sf.Stat(statement, true)).ToArray();
        return (Sql.CompoundStat(nonAtomicStatements), extraUnits);
    }

    public SnowflakeTranslationResult Translate(Transformation transformation, TContext context)
    {
        try
        {
            // The full name keeps same-named types from different namespaces apart; a null name
            // goes straight to the stub.
            var typeName = transformation.GetType().FullName;
            if (typeName is not null && translators.TryGetValue(typeName, out var translator))
            {
                return translator.Translate(transformation, context);
            }

            logger.LogWarning(
                "No Snowflake translator found for transformation type {Type}; emitting unsupported stub",
                transformation.GetType().Name);
            return CreateUnsupportedStub(transformation, context);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error translating transformation {Name}: {Message}",
                transformation.Name, ex.Message);
            // The stub is also built inside the catch, so an exception from CreateUnsupportedStub
            // escapes this method.
            return CreateUnsupportedStub(transformation, context);
        }
    }

    /// <summary>
    /// Default hook skips nothing.
    /// </summary>
    protected virtual bool ShouldSkip(Transformation transformation, TContext context) => false;

    /// <summary>
    /// The base class has no stub, so without an override any missing translator, fallback or
    /// translation error ends the whole data flow with this exception.
    /// </summary>
    protected virtual SnowflakeTranslationResult CreateUnsupportedStub(
        Transformation transformation,
        TContext context)
    {
        throw new InvalidOperationException(
            $"{GetType().Name} has no unsupported-stub policy for " +
            $"{transformation.GetType().Name}.");
    }

    private SnowflakeTranslationResult PromoteCteWhenBranching(
        SnowflakeTranslationResult result,
        Transformation transformation,
        IReadOnlyDictionary<Transformation, int> outDegrees,
        TContext context,
        List<(Transformation Owner, SqlCommonTableExpression Cte)> pendingCtes)
    {
        // Transformations with no outgoing edges inside the list are absent from the dictionary
        // and count as 0.
        var outDegree = 0;
        if (outDegrees.TryGetValue(transformation, out var count))
        {
            outDegree = count;
        }

        if (!CtePromotion.ShouldPromote(result, outDegree, feedsConsumerNeedingPersistedRelation: false))
        {
            return result;
        }

        // The promoted temp table receives the ancestral CTEs it depends on, which are then
        // removed from pending.
        var requiredCtes = TakeAncestralCtes(transformation, context, pendingCtes);
        var promoted = CtePromotion.Promote(result, transformation.Name, requiredCtes);
        logger.LogInformation(
            "Promoted CTE for {Transformation} to temp table {TempTableName} (out-degree {OutDegree})",
            transformation.Name,
            promoted.TempTableName,
            outDegree);
        return promoted;
    }

    private static Dictionary<Transformation, int> CalculateOutDegrees(
        IReadOnlyList<Transformation> nodes,
        DagPipeline<Transformation>? dagPipeline)
    {
        if (dagPipeline is null)
        {
            return new Dictionary<Transformation, int>();
        }

        var nodeSet = new HashSet<Transformation>(nodes);
        // A set of pairs, so repeated edges between the same two nodes count once; for edges A→B,
        // A→B, A→C, A's out-degree is 2.
        var edges = new HashSet<(Transformation, Transformation)>();

        foreach (var edge in dagPipeline.Edges)
        {
            var from = edge.From?.Element;
            var to = edge.To?.Element;
            if (from is null || to is null || !nodeSet.Contains(from) || !nodeSet.Contains(to))
            {
                continue;
            }

            edges.Add((from, to));
        }

        return edges
            .GroupBy(edge => edge.Item1)
            .ToDictionary(group => group.Key, group => group.Count());
    }

    private static List<SqlCommonTableExpression> TakeAncestralCtes(
        Transformation transformation,
        TContext context,
        List<(Transformation Owner, SqlCommonTableExpression Cte)> pendingCtes)
    {
        // Without a DAG every pending CTE counts as ancestral and all are handed over at once.
        if (context.DagPipeline is null)
        {
            var all = pendingCtes.Select(item => item.Cte).ToList();
            pendingCtes.Clear();
            return all;
        }

        // Seeded with the transformation itself so its own pending CTE is included; reference
        // equality keeps distinct but equal transformations apart during the breadth-first walk
        // over incoming edges.
        var ancestors = new HashSet<Transformation>(ReferenceEqualityComparer.Instance) { transformation };
        var queue = new Queue<Transformation>();
        queue.Enqueue(transformation);

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            foreach (var inEdge in context.DagPipeline.Edges.Where(edge => edge.To?.Element == current))
            {
                var parent = inEdge.From?.Element;
                if (parent is not null && ancestors.Add(parent))
                {
                    queue.Enqueue(parent);
                }
            }
        }

        var requiredCtes = new List<SqlCommonTableExpression>();
        // Walking backwards keeps RemoveAt from shifting unvisited items, and Insert(0) restores
        // the original order: pending [A, B, C] with A and C ancestral returns [A, C] and leaves
        // [B].
        for (var i = pendingCtes.Count - 1; i >= 0; i--)
        {
            if (!ancestors.Contains(pendingCtes[i].Owner))
            {
                continue;
            }

            requiredCtes.Insert(0, pendingCtes[i].Cte);
            pendingCtes.RemoveAt(i);
        }

        return requiredCtes;
    }

    private static void FlushPendingCtes(
        List<SqlCommonTableExpression> ctes,
        List<ISqlStatement> statements)
    {
        if (ctes.Count == 0)
        {
            return;
        }

        // A CTE needs a host query, so the CTEs are attached to a placeholder SELECT 1, giving
        // WITH … SELECT 1.
        var cteBody = Sql.SelectBody(null, new SqlExpr[] { Sql.LiteralExpr(1) });

        var select = Sql.Select(cteBody);
        statements.Add(Sql.WithCte(select, null, ctes.ToArray()));
        // Clears the list that was passed in; both callers pass a freshly built list.
        ctes.Clear();
    }
}
