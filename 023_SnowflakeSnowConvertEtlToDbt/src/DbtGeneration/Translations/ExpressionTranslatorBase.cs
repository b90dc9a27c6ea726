using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.InfExpr.AST;

using IrContext = Snowflake.SnowConvert.EtlToDbt.Context.IEtlIrContext;
using PendingEwi = Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers.PendingEwi;
using SnowflakeTranslationRes = Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations.SnowflakeTranslationResult;

using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using static Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing.InformaticaExpressionTranslator;
using static Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.InfPcInlineNamingConventions;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Shared translation base for Expression-style transformations.
/// </summary>
public abstract class ExpressionTranslatorBase
    : BaseGenericTransformationTranslator<ExpressionTransformation>
{
    protected enum ExpressionColumnKind
    {
        Expression,
        PassthroughUpstreamPort,
        PassthroughDefaultValue,
        PassthroughFallback
    }

    /// <summary>
    /// A single output column prepared as a SQL select plan — either a compiled expression,
    /// a passthrough, or a fallback NULL.
    /// </summary>
    protected sealed record ExpressionColumnPlan
    {
        public required ExpressionColumnKind Kind { get; init; }
        public required Column OutputColumn { get; init; }
        public required string? ExpressionToTranslate { get; init; }
        public required string AliasName { get; init; }
        public required IReadOnlyList<PendingEwi> Issues { get; init; }
    }

    /// <summary>
    /// Builds fallback SQL expression for an unconnected output column.
    /// Returns <c>NULL</c> when nothing can be passed through.
    /// </summary>
    protected static (SqlExpr Expr, bool IsPhantomResolved) BuildPassthroughFallback(
        string outputColumnName,
        Transformation? primaryIncoming,
        IEnumerable<Transformation> incomingEntities,
        Func<Transformation, bool> isPhantom,
        Func<Transformation, bool> hasOrigin)
    {
        // With no incoming entity there is nothing to pass through.
        if (primaryIncoming == null)
        {
            return (Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)), false);
        }

        var primaryIsPhantom = isPhantom(primaryIncoming);
        // A twin is another incoming entity that has an origin, where the primary or that entity
        // is phantom. Only then is the output column name referenced as-is rather than replaced
        // with NULL.
        var twinExists = incomingEntities.Any(entity =>
            !ReferenceEquals(entity, primaryIncoming)
            && (primaryIsPhantom || isPhantom(entity))
            && hasOrigin(entity));
        if (twinExists)
        {
            return (
                Sql.SingleNameExpr(Sql.IdentMultipleLines(outputColumnName)),
                true);
        }

        return (Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)), false);
    }

    /// <summary>
    /// Builds column-plan list for an Expression transformation.
    /// </summary>
    protected (IReadOnlyList<ExpressionColumnPlan> Plans, bool HasSetVariable) BuildColumnPlans(
        ExpressionTransformation exprTransformation,
        IrContext context,
        bool pruneUnconnectedOutputs)
    {
        var incomingEntity = context.GetIncomingEntity(exprTransformation);
        var hasSetVariable = false;
        var columnPlans = new List<ExpressionColumnPlan>();

        var columnsToProcess = pruneUnconnectedOutputs
            ? RetainConnectedOutputColumns(exprTransformation, context, incomingEntity)
            : exprTransformation.OutputColumns;

        foreach (var outputCol in columnsToProcess)
        {
            // Only columns with a non-blank expression are compiled. Blank or non-expression
            // columns become passthrough plans.
            if (outputCol is ColumnExpression colExpr
                && !string.IsNullOrWhiteSpace(colExpr.Expression))
            {
                // This is sticky: one setvariable column is enough to flag the whole
                // transformation.
                hasSetVariable = hasSetVariable
                    || colExpr.SetVariableKind is not SetVariableKind.None;

                columnPlans.Add(new ExpressionColumnPlan
                {
                    Kind = ExpressionColumnKind.Expression,
                    OutputColumn = colExpr,
                    ExpressionToTranslate = colExpr.Expression,
                    AliasName = colExpr.Name,
                    Issues = [
                        .. BuildSetVariableIssues(colExpr),
                        .. colExpr.IssuesToAdd.Select(issue => new PendingEwi(issue.issueName, issue.args))
                    ],
                });
            }
            else
            {
                columnPlans.Add(BuildPassthroughPlan(outputCol, exprTransformation, context, incomingEntity));
            }
        }

        // Reorder forward-referenced locals so the column-plan order matches the CTE structure
        // (identical reorder as the lookup-local split does).
        columnPlans = OrderForwardReferencedLocalsFirst(columnPlans, p => p.OutputColumn as ColumnExpression);

        return (columnPlans, hasSetVariable);
    }

    /// <summary>
    /// Locals and setvariables are always kept; output columns are kept when connected
    /// downstream or sourced from an upstream port. Plain unconnected outputs are pruned.
    /// </summary>
    protected static IEnumerable<Column> RetainConnectedOutputColumns(
        ExpressionTransformation exprTransformation,
        IrContext context,
        DagNode<Transformation>? incomingEntity)
    {
        var allColumns = exprTransformation.OutputColumns;

        var retained = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var c in allColumns)
        {
            // Locals and setvariable columns are kept even when unconnected. Other retained
            // columns may read them, and setvariable columns carry EWIs.
            if (c is ColumnExpression { IsLocal: true })
                retained.Add(c.Name);
            else if (c is ColumnExpression { SetVariableKind: not SetVariableKind.None })
                retained.Add(c.Name);
            else if (context.IsOutputColumnConnected(exprTransformation, c))
                retained.Add(c.Name);
            else if (incomingEntity?.Element != null
                     && context.GetOriginColumnName(incomingEntity.Element, exprTransformation, c.Name) != null)
                retained.Add(c.Name);
        }

        // The set holds every column name, not only locals, so a retained column also keeps any
        // non-local output it references by name.
        var allLocalNames = new HashSet<string>(
            allColumns.Select(c => c.Name), StringComparer.OrdinalIgnoreCase);

        // Walk to a fixed point, without calling BuildLocalDependencyGraph.
        bool expanded;
        // Repeat until no pass adds a name. A retained column can pull in a local that itself
        // references other locals, and those are only picked up on a later pass.
        do
        {
            expanded = false;
            foreach (var col in allColumns)
            {
                if (!retained.Contains(col.Name))
                    continue;
                if (col is not ColumnExpression ce || string.IsNullOrWhiteSpace(ce.Expression))
                    continue;
                foreach (var name in GetReferencedLocalNames(ce.Expression, allLocalNames))
                {
                    if (retained.Add(name))
                        expanded = true;
                }
            }
        }
        while (expanded);

        return allColumns.Where(c => retained.Contains(c.Name));
    }

    /// <summary>
    /// Builds the select-column list and column-name-to-expression map from the prepared column plans.
    /// The caller provides how each plan is rendered.
    /// </summary>
    protected static (List<SqlExpr> Columns, Dictionary<string, SqlExpr> ColumnMap)
        BuildRenderedColumns(
            IReadOnlyList<ExpressionColumnPlan> columnPlans,
            Func<ExpressionColumnPlan, (SqlExpr Expr, bool IsMapped)> renderPlan)
    {
        var renderedColumns = new List<SqlExpr>();
        var columnMap = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);

        foreach (var plan in columnPlans)
        {
            var (renderedExpr, isMapped) = renderPlan(plan);

            renderedColumns.Add(renderedExpr);
            if (isMapped)
            {
                // Only mapped plans go into the map, and a later plan with the same alias
                // overwrites an earlier one, compared case-insensitively. The level and final CTEs
                // look up expressions here, so an unmapped column is left out of them.
                columnMap[plan.AliasName] = renderedExpr;
            }
        }

        return (renderedColumns, columnMap);
    }

    /// <summary>
    /// Splits a rendered Expression SELECT into per-level CTEs so locals referenced from lookup
    /// default arguments see their upstream column value rather than the enclosing SELECT alias.
    /// When no splitting is needed, falls back to the standard single-body builder.
    /// </summary>
    protected SqlWithCte AssembleWithBody(
        ExpressionTransformation exprTransformation,
        SqlCommonTableExpression sourceCte,
        IReadOnlyList<SqlExpr> renderedColumns,
        IReadOnlyDictionary<string, SqlExpr> columnMap,
        bool hasSetVariable,
        IReadOnlyCollection<string>? passthroughColumnNames = null,
        SqlExpr? rowFilter = null)
    {
        var localMetadata = BuildLocalMetadata(exprTransformation);

        // Copies are passed in, so the splitter never changes the caller's list or map.
        var (withAst, _) = BuildWithLookupLocalSplit(
            exprTransformation, sourceCte,
            new List<SqlExpr>(renderedColumns),
            new Dictionary<string, SqlExpr>(columnMap, StringComparer.OrdinalIgnoreCase),
            hasSetVariable, localMetadata, passthroughColumnNames, rowFilter);

        return withAst;
    }

    /// <summary>
    /// Returns true when local splitting is needed for this Expression transformation.
    /// </summary>
    protected static bool RequiresLocalSplit(ExpressionTransformation exprTransformation)
        => BuildLocalMetadata(exprTransformation).NeedsSplitting;

    /// <summary>
    /// Creates pending EWIs for setvariable-style columns.
    /// </summary>
    public static IReadOnlyList<PendingEwi> BuildSetVariableIssues(ColumnExpression colExpr)
    {
        // Locals never produce setvariable EWIs, whatever their kind.
        if (colExpr.IsLocal)
        {
            return Array.Empty<PendingEwi>();
        }

        var kind = colExpr.SetVariableKind;
        if (kind == SetVariableKind.SetMax || kind == SetVariableKind.SetMin)
        {
            return new[] { new PendingEwi(IssueName.SetMaxMinVariableNotSupported, Array.Empty<object>()) };
        }

        if (colExpr.SetVariableKind == SetVariableKind.SetCount)
        {
            return new[] { new PendingEwi(IssueName.SetCountVariableNotSupported, Array.Empty<object>()) };
        }

        return Array.Empty<PendingEwi>();
    }

    /// <summary>
    /// Builds the plan for an output column without an expression: an upstream passthrough,
    /// its default value, or a fallback.
    /// </summary>
    private static ExpressionColumnPlan BuildPassthroughPlan(
        Column outputCol,
        ExpressionTransformation exprTransformation,
        IrContext context,
        DagNode<Transformation>? incomingEntity)
    {
        string? expressionToCast = null;

        var hasUpstreamOrigin = incomingEntity?.Element != null
            && context.GetOriginColumnName(incomingEntity.Element, exprTransformation, outputCol.Name) != null;

        // Precedence is upstream port, then a non-empty default value, then the fallback. A
        // default value is ignored whenever an upstream origin exists.
        var passthroughKind = hasUpstreamOrigin
            ? ExpressionColumnKind.PassthroughUpstreamPort
            : string.IsNullOrEmpty(outputCol.DefaultValue)
                ? ExpressionColumnKind.PassthroughFallback
                : ExpressionColumnKind.PassthroughDefaultValue;

        if (passthroughKind == ExpressionColumnKind.PassthroughDefaultValue)
        {
            expressionToCast = outputCol.DefaultValue;
        }

        return new ExpressionColumnPlan
        {
            Kind = passthroughKind,
            OutputColumn = outputCol,
            ExpressionToTranslate = expressionToCast,
            AliasName = outputCol.Name,
            Issues = Array.Empty<PendingEwi>(),
        };
    }

    /// <summary>
    /// Builds local metadata for transformation:
    /// local port names, dependency graph, and pre-scan for lookup references.
    /// </summary>
    private static LocalLookupMetadata BuildLocalMetadata(ExpressionTransformation exprTransformation)
    {
        var metadata = new LocalLookupMetadata();

        foreach (var c in exprTransformation.OutputColumns)
        {
            if (c is ColumnExpression { IsLocal: true } colExpr)
            {
                metadata.AllLocalNames.Add(colExpr.Name);
            }
        }

        var raw = TranslationContext.BuildLocalDependencyGraph(exprTransformation.OutputColumns);

        foreach (var (local, deps) in raw)
        {
            foreach (var dep in deps)
            {
                metadata.AddDependency(local, dep);
            }
        }

        PreScanForLocalReferencesInLookups(exprTransformation, metadata);

        return metadata;
    }

    /// <summary>
    /// Pre-scans all column expressions in the transformation for lookup calls whose
    /// default arguments reference local ports. Pre-scanning ensures all referenced locals
    /// are identified before column plans are built.
    /// </summary>
    private static void PreScanForLocalReferencesInLookups(
        ExpressionTransformation exprTransformation,
        LocalLookupMetadata localMetadata)
    {
        var inlinableLocals = BuildInlinableLocalSet(exprTransformation.OutputColumns, localMetadata.AllLocalNames);

        foreach (var column in exprTransformation.OutputColumns)
        {
            if (column is not ColumnExpression colExpr
                || string.IsNullOrWhiteSpace(colExpr.Expression))
                continue;

            var parsed = TryParseExpression(colExpr.Expression);
            // Unparseable expressions are skipped, so their locals never trigger a split.
            if (parsed == null) continue;

            var searcher = new Searcher
            {
                Spec = Spec.New<InfExprLookupCall>(lookupCall =>
                {
                    foreach (var arg in lookupCall.Args)
                    {
                        // A bare reference to an inlinable local is skipped. A local with no local
                        // references and no macro or call nodes does not force a CTE split.
                        if (arg is Snowflake.SnowConvert.InfExpr.AST.InfExprIdAccess { } localRef
                            && localMetadata.AllLocalNames.Contains(localRef.Id.Text)
                            && inlinableLocals.Contains(localRef.Id.Text))
                        {
                            continue;
                        }
                        // Every other argument, including nested expressions, marks each local it
                        // mentions as lookup-referenced.
                        CollectLocalReferencesInExpression(arg, localMetadata);
                    }
                })
            };
            searcher.Execute(parsed);
        }
    }

    private static HashSet<string> BuildInlinableLocalSet(
        IEnumerable<Models.Columns.Column> columns,
        HashSet<string> allLocalNames)
    {
        var inlinable = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var column in columns)
        {
            // Lagged locals are never inlinable, so a lookup argument that refers to one always
            // goes through the split.
            if (column is not ColumnExpression { IsLocal: true, IsLagged: false } localColumn)
                continue;

            if (string.IsNullOrWhiteSpace(localColumn.Expression))
                continue;

            var parsedExpr = TryParseExpression(localColumn.Expression);
            if (parsedExpr == null) continue;

            // A local that reads other locals is not inlinable, because it depends on aliases
            // being resolved in order.
            if (Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing.InformaticaExpressionTranslator.TranslationContext
                .ReferencesAnyPort(parsedExpr, allLocalNames))
                continue;

            if (Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing.InformaticaExpressionTranslator.TranslationContext
                .ContainsMacroOrCallNode(parsedExpr))
                continue;

            inlinable.Add(localColumn.Name);
        }

        return inlinable;
    }

    /// <summary>
    /// Scans a parsed InfExpr AST for lookup-call arguments, adding any referenced local port
    /// names into the local metadata's LocalsReferencedInLookups set.
    /// </summary>
    private static void CollectLocalReferencesInExpression(
        Snowflake.SnowConvert.InfExpr.AST.InfExprExpression expr,
        LocalLookupMetadata metadata)
    {
        var referenced = CollectReferencedNamesFromAst(expr, metadata.AllLocalNames);
        foreach (var name in referenced)
        {
            metadata.AddLookupLocalReference(name);
        }
    }

    /// <summary>
    /// Collects the identifier names in the given InfExpr AST that belong to the given name set.
    /// Names are matched case-insensitively.
    /// </summary>
    private static HashSet<string> CollectReferencedNamesFromAst(
        Snowflake.SnowConvert.InfExpr.AST.InfExprExpression ast,
        HashSet<string> nameSet)
    {
        var referenced = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var searcher = new Searcher
        {
            Spec = Spec.New<Snowflake.SnowConvert.InfExpr.AST.InfExprIdAccess>(idAccess =>
            {
                if (nameSet.Contains(idAccess.Id.Text))
                {
                    referenced.Add(idAccess.Id.Text);
                }
            })
        };
        searcher.Execute(ast);
        return referenced;
    }

    /// <summary>
    /// Reorders items so that locals referenced (as bare InfExpr identifiers) by an item's
    /// expression are emitted before it, preserving the original relative order otherwise.
    ///
    /// SELECTs resolve aliases left-to-right, so the referenced local must be emitted before
    /// the referencer.
    /// </summary>
    private static List<T> OrderForwardReferencedLocalsFirst<T>(
        IReadOnlyList<T> items,
        Func<T, ColumnExpression?> exprColumnOf)
    {
        var nameToIndex = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < items.Count; i++)
        {
            var c = exprColumnOf(items[i]);
            // Only the first item with a given local name gets an index. A later duplicate is
            // never a dependency target, and it keeps its own place in the order.
            if (c is ColumnExpression { IsLocal: true } && !nameToIndex.ContainsKey(c.Name))
            {
                nameToIndex[c.Name] = i;
            }
        }
        // When there are no locals, nothing can be forward-referenced, so the result is a copy in
        // the original order.
        if (nameToIndex.Count == 0)
        {
            return items.ToList();
        }

        var localNames = new HashSet<string>(nameToIndex.Keys, StringComparer.OrdinalIgnoreCase);

        var dependencies = new List<int>[items.Count];
        for (var i = 0; i < items.Count; i++)
        {
            dependencies[i] = new List<int>();
            var c = exprColumnOf(items[i]);
            if (c is not ColumnExpression { Expression: {} expr } || string.IsNullOrWhiteSpace(expr))
                continue;
            foreach (var name in GetReferencedLocalNames(expr, localNames))
            {
                // Self-references (j == i) are skipped. Without this, an item that mentions its
                // own name would count as its own dependency.
                if (nameToIndex.TryGetValue(name, out var j) && j != i)
                {
                    dependencies[i].Add(j);
                }
            }
            dependencies[i].Sort();
        }

        var ordered = new List<T>(items.Count);
        var state = new byte[items.Count];

        // Depth-first post-order: each item is added only after every local it references. State 0
        // means unvisited, 1 means on the current path, and 2 means done. An item already at 1 is
        // skipped when reached again, so a reference cycle cannot recurse forever; the cycle just
        // keeps its order of first visit.
        void Visit(int i)
        {
            if (state[i] != 0)
                return;
            state[i] = 1;
            foreach (var dep in dependencies[i])
            {
                Visit(dep);
            }
            state[i] = 2;
            ordered.Add(items[i]);
        }

        // Items are visited in their original order, and each dependency list is sorted ascending,
        // so items with no local references keep their relative order. Example: with items [A, L2,
        // L1] where A references L1, the result is [L1, A, L2].
        for (var i = 0; i < items.Count; i++)
        {
            Visit(i);
        }

        return ordered;
    }

    /// <summary>
    /// Parses an expression string into an InfExpr AST. Returns null if parsing fails.
    /// </summary>
    private static Snowflake.SnowConvert.InfExpr.AST.InfExprExpression? TryParseExpression(string expression)
    {
        try
        {
            return new Snowflake.SnowConvert.InfExpr.Parser.InfExprParser().ParseExpr(expression);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Walks an expression's AST and returns bare identifier names that correspond to known
    /// transformation local-port names. Returns empty if parsing fails.
    /// </summary>
    private static HashSet<string> GetReferencedLocalNames(
        string expression,
        HashSet<string> localNames)
    {
        var ast = TryParseExpression(expression);
        if (ast != null)
            return CollectReferencedNamesFromAst(ast, localNames);

        return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Core splitter: builds a chain of CTEs, one per dependency level.
    /// Level-1 CTE is derived from <paramref name="sourceCte"/>; levels 2+ are derived from
    /// the previous CTE. The final SELECT strips local columns from output.
    /// </summary>
    private static (SqlWithCte Body, bool HasSetVariable) BuildWithLookupLocalSplit(
        ExpressionTransformation exprTransformation,
        SqlCommonTableExpression sourceCte,
        IEnumerable<SqlExpr> columns,
        Dictionary<string, SqlExpr> columnMap,
        bool hasSetVariable,
        LocalLookupMetadata localMetadata,
        IReadOnlyCollection<string>? passthroughColumnNames,
        SqlExpr? rowFilter)
    {
        // When no local is referenced from a lookup, the standard single-body build is used.
        if (!localMetadata.NeedsSplitting)
        {
            return Snowflake.SnowConvert.EtlToDbt.SqlHelpers.EtlExpressionSqlHelper.Build(
                exprTransformation, sourceCte, columns, hasSetVariable, passthroughColumnNames, rowFilter);
        }

        var cteLevels = BuildCteLevels(exprTransformation, localMetadata);

        // If levels could not be built because of a cycle, the build falls back to the
        // single-body build, keeping the row filter.
        if (cteLevels.Count == 0)
        {
            return Snowflake.SnowConvert.EtlToDbt.SqlHelpers.EtlExpressionSqlHelper.Build(
                exprTransformation, sourceCte, columns, hasSetVariable, passthroughColumnNames, rowFilter);
        }

        return BuildWithCteLevels(sourceCte, cteLevels, columnMap, exprTransformation,
            hasSetVariable, passthroughColumnNames, rowFilter);
    }

    /// <summary>
    /// Partitions local columns into ordered levels by topological sort on dependency edges.
    /// Recursively expands the target set to include all transitive dependencies of lookup-referenced locals.
    /// </summary>
    private static List<List<ColumnExpression>> BuildCteLevels(
        ExpressionTransformation exprTransformation,
        LocalLookupMetadata metadata)
    {
        var cteLevels = new List<List<ColumnExpression>>();
        var localsToSplit = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Recursively add all transitive dependencies of lookup-referenced locals
        foreach (var lookupLocal in metadata.LocalsReferencedInLookups)
        {
            AddWithTransitiveDependencies(lookupLocal, metadata.LocalDependencies, localsToSplit);
        }

        // Create ordered list of columns to split, in original order
        var orderedLocalsToSplit = exprTransformation.OutputColumns
            .OfType<ColumnExpression>()
            .Where(c => c.IsLocal && localsToSplit.Contains(c.Name))
            .ToList();

        var processed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Kahn-style layering: each pass takes every unprocessed local whose dependencies are all
        // already processed. Example: with L3 depending on L2, and L2 depending on L1, this gives
        // three levels, [L1], [L2], [L3].
        while (processed.Count < orderedLocalsToSplit.Count)
        {
            var currentLevel = new List<ColumnExpression>();

            foreach (var col in orderedLocalsToSplit)
            {
                if (processed.Contains(col.Name))
                    continue;

                // A local with no entry in the dependency graph counts as having no dependencies,
                // so it goes into the first level that is built.
                var deps = metadata.LocalDependencies.GetValueOrDefault(col.Name) ?? new HashSet<string>();

                // A dependency outside orderedLocalsToSplit never enters processed. A local that
                // names one is therefore never placed in a level, and the split ends up abandoned.
                if (deps.All(dep => processed.Contains(dep)))
                {
                    currentLevel.Add(col);
                }
            }

            // Locals are marked processed only after the pass is complete. This keeps two locals
            // with a dependency between them from landing in the same level.
            foreach (var col in currentLevel)
            {
                processed.Add(col.Name);
            }

            // If a pass makes no progress, there is a cycle or an unresolved dependency. All
            // levels are then dropped, and the caller falls back to the single-body build.
            if (currentLevel.Count == 0)
            {
                return new List<List<ColumnExpression>>();
            }

            cteLevels.Add(currentLevel);
        }

        return cteLevels;
    }

    /// <summary>
    /// Recursively adds a local name and all its transitive dependencies to the result set.
    /// </summary>
    private static void AddWithTransitiveDependencies(
        string localName,
        Dictionary<string, HashSet<string>> dependencyGraph,
        HashSet<string> result)
    {
        // If the name was already added, stop here. This also ends the recursion when the
        // dependency graph contains a cycle.
        if (!result.Add(localName))
        {
            return;
        }

        if (dependencyGraph.TryGetValue(localName, out var deps))
        {
            foreach (var dep in deps)
            {
                AddWithTransitiveDependencies(dep, dependencyGraph, result);
            }
        }
    }

    /// <summary>
    /// Builds the WITH-prefixed CTE chain from the level structure.
    /// </summary>
    private static (SqlWithCte Body, bool HasSetVariable) BuildWithCteLevels(
        SqlCommonTableExpression sourceCte,
        List<List<ColumnExpression>> cteLevels,
        Dictionary<string, SqlExpr> columnMap,
        ExpressionTransformation exprTransformation,
        bool hasSetVariable,
        IReadOnlyCollection<string>? passthroughColumnNames,
        SqlExpr? rowFilter)
    {
        var ctes = new List<SqlCommonTableExpression> { sourceCte };
        // The first level reads from the source CTE's output name. Each later level reads from the
        // level before it.
        var previousOutput = SourceDataName;
        var splitLocalNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        for (var i = 0; i < cteLevels.Count; i++)
        {
            var level = cteLevels[i];
            var cteName = $"locals_cte_{i + 1}";

            // Every level selects * plus its own locals, so upstream columns and earlier levels'
            // locals stay visible to later levels.
            var levelSelect = new List<SqlExpr> { Sql.SingleNameExpr("*") };
            foreach (var localCol in level)
            {
                // A split local with no rendered expression is skipped. It is not added to
                // splitLocalNames, so it is not excluded from later selection either.
                if (!columnMap.TryGetValue(localCol.Name, out var originalExpr))
                {
                    continue;
                }

                // The lookup-argument sentinel is qualified with the previous CTE's name, so that
                // a lookup default reads the upstream value and not this SELECT's alias.
                levelSelect.Add(
                    Snowflake.SnowConvert.EtlToDbt.SqlHelpers.EtlExpressionSqlHelper.QualifyLookupArgSentinel(
                        originalExpr, previousOutput));
                splitLocalNames.Add(localCol.Name);
            }

            var levelFrom = Sql.FromClause(true,
                new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(previousOutput)) }
            );

            var levelBody = Sql.SelectBody(null, levelSelect.ToArray(), new SqlSelectBodyClause[] { levelFrom });
            var levelSql = Sql.Select(levelBody);

            var levelCte = Sql.CommonTableExpression(
                Sql.SimpleName(cteName),
                levelSql,
                null,
                null,
                true
            );

            ctes.Add(levelCte);
            previousOutput = cteName;
        }

        var finalSelect = new List<SqlExpr> { Sql.SingleNameExpr("*") };
        var outputColumns = new List<Column>();

        foreach (var c in exprTransformation.OutputColumns)
        {
            // Locals already materialized in a level CTE are excluded here, so they are not
            // computed twice. Only columns that have a rendered expression are emitted.
            if (!splitLocalNames.Contains(c.Name) && columnMap.ContainsKey(c.Name))
            {
                outputColumns.Add(c);
            }
        }

        // Aliases in a SELECT resolve left to right, so the locals referenced in this SELECT have
        // to come first.
        var orderedOutputColumns = OrderForwardReferencedLocalsFirst(
            outputColumns,
            c => c as ColumnExpression);
        foreach (var c in orderedOutputColumns)
        {
            finalSelect.Add(
                Snowflake.SnowConvert.EtlToDbt.SqlHelpers.EtlExpressionSqlHelper.QualifyLookupArgSentinel(
                    columnMap[c.Name], previousOutput));
        }

        var finalFrom = Sql.FromClause(true,
            new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(previousOutput)) }
        );

        SqlSelectBodyClause[] finalClauses = rowFilter is null
            ? [finalFrom]
            : [finalFrom, Sql.WhereClause(rowFilter)];
        var finalBody = Sql.SelectBody(null, finalSelect.ToArray(), finalClauses);
        var finalSql = Sql.Select(finalBody);

        var finalCte = Sql.CommonTableExpression(
            Sql.SimpleName("results_with_locals"),
            finalSql,
            null,
            null,
            true
        );

        ctes.Add(finalCte);
        previousOutput = "results_with_locals";

        // The outermost SELECT lists the output columns explicitly instead of selecting *, which
        // removes the local columns from the result.
        var finalSelectColumns = new List<SqlExpr>();
        var finalSelectNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        Snowflake.SnowConvert.EtlToDbt.SqlHelpers.EtlExpressionSqlHelper.AppendFinalSelectColumns(
            exprTransformation,
            finalSelectColumns,
            finalSelectNames,
            name => Sql.SingleNameExpr(Sql.IdentMultipleLines(name)));

        Snowflake.SnowConvert.EtlToDbt.SqlHelpers.EtlExpressionSqlHelper.AppendPassthroughColumns(
            finalSelectColumns,
            finalSelectNames,
            passthroughColumnNames);

        var bodyFromClause = Sql.FromClause(true,
            new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(previousOutput)) }
        );

        var bodyBase = Sql.Select(
            Sql.SelectBody(null, finalSelectColumns.ToArray(), new SqlSelectBodyClause[] { bodyFromClause }),
            null);

        var body = Sql.WithCte(bodyBase, null, ctes.ToArray());

        return (body, hasSetVariable);
    }

    /// <summary>
    /// Wraps a SELECT in an outer CTE (named after the transformation).
    /// </summary>
    protected static SqlCommonTableExpression WrapInOuterCte(string cteName, SqlQuery body)
    {
        return Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            body,
            null,
            null,
            true
        );
    }

    /// <summary>
    /// Attaches the given pending EWIs onto the outer transformation CTE for a given element ID.
    /// </summary>
    public static SqlCommonTableExpression AttachDedupedEwis(
        SqlCommonTableExpression cte,
        IInfPcEtlIrToSnowflakeContext context,
        string elementId,
        IReadOnlyList<PendingEwi> pendingEwis)
    {
        var seen = new HashSet<(Miberia.Snow.Issues.IssueName Name, string ArgsKey)>();
        foreach (var ewi in pendingEwis)
        {
            // Args are joined with "|", and a null arg becomes an empty string. Two issues with
            // the same name and the same stringified args are attached only once, and the first
            // one wins.
            var argsKey = string.Join("|", ewi.Args.Select(a => a?.ToString() ?? string.Empty));
            if (!seen.Add((ewi.Name, argsKey))) continue;
            cte = context.AddIssueToElementForId(cte, elementId, ewi.Name, ewi.Args);
        }
        return cte;
    }

    /// <summary>
    /// Promotes a layered expression CTE into a Snowflake translation result whose
    /// temp-table name is derived from the CTE name.
    /// </summary>
    public static SnowflakeTranslationRes PromoteToTempTable(
        SqlCommonTableExpression outerCte,
        string cteName)
    {
        // The temp-table name is derived from the CTE name, so the same CTE name always maps to
        // the same temp table.
        var tempTable = TempTableWrappingCteName(cteName);

        return new SnowflakeTranslationRes(
            outerCte,
            null,
            false,
            null,
            null,
            tempTable,
            null,
            null,
            true,
            null
        );
    }
}
