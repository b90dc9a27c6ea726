/*
 * Collects facts about a CONNECT BY select while its subtree is walked, then turns them into
 * decorations on the select and on each of its LEVEL references. BeginSelect opens a buffer keyed
 * on the select body in ctx.HierarchicalBuffers. The Observe methods, called for nodes beneath it,
 * find the owning buffer through TryGetScope and OR flags into it. FinalizeSelect removes the
 * buffer and either decorates it at once or, for a rejoined source, queues it under the outermost
 * query. FinalizeStatement later decorates the queued buffers, using whether ObserveRowNum saw
 * ROWNUM anywhere in that statement. So BeginSelect must run before a select's subtree,
 * FinalizeSelect after it, and FinalizeStatement after every select of the statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Buffers the observations of a <c>CONNECT BY</c> <see cref="OraSelectBody"/>, so that the
/// whole query can be decided once it has been walked.
/// </summary>
public static class OraHierarchicalSelectObservations
{
    /// <summary>
    /// All four constants are compared case-insensitively: Dual against base table names, Dummy
    /// against the implicit part of any name when a DUAL source is read, and the last two against
    /// function node names.
    /// </summary>
    private const string Dual = "DUAL";
    private const string Dummy = "DUMMY";
    private const string SysConnectByPath = "SYS_CONNECT_BY_PATH";
    private const string SysGuid = "SYS_GUID";

    /// <summary>
    /// Opens the <see cref="OraHierarchicalSelectBuffer"/> of a <see cref="OraSelectBody"/>,
    /// keyed on its identity until <see cref="FinalizeSelect"/> settles it.
    /// </summary>
    internal static void BeginSelect(OraSelectBody node, OraPreprocessContext ctx)
    {
        // Runs before this select's own buffer is stored, so only the buffers of enclosing selects
        // can record that this select lies inside their rejoined derived source.
        ObserveNestedQueryBlock(ctx);

        var hierarchicalClause = node.HierarchicalClause;
        var connectBy = hierarchicalClause?.ConnectBy;
        var condition = connectBy?.Condition;
        // Bound is the expression LEVEL is kept below when the whole condition has that shape, for
        // example 10 in LEVEL <= 10; otherwise it is null.
        var (hasBoundedComparison, bound) = GetBoundedLevelComparison(condition);

        // Null when FROM has no single table source or that source is not a single table
        // reference; then only the rejoin branch below can accept the source.
        ISqlSingleTableReference? source = node.FromClause?.SingleTableSource as ISqlSingleTableReference;
        var sourceIsDual = false;
        var dualQualifier = default(string);
        var carriedQualifier = default(string);
        var rejoinedQualifier = default(string);
        var rejoinedDerivedSource = default(SqlDerivedTableFactor);

        // Three source kinds are tried in order, and the first match wins: DUAL, a single-row WITH
        // element (carried), or any other lone table factor (rejoined). Each stores its qualifier
        // in a different property so Decorate can tell the kinds apart. The alias is preferred
        // over the table name, so FROM DUAL d gives "d" and a bare FROM DUAL gives "DUAL".
        if (source is not null && IsDual(source))
        {
            sourceIsDual = true;
            dualQualifier = QualifierOf(source);
        }
        else if (source is not null && IsSingleRowCommonTableExpression(source, ctx))
        {
            sourceIsDual = true;
            carriedQualifier = QualifierOf(source);
        }
        else if (TryGetRejoinableSourceQualifier(node, out var qualifier, out var factor))
        {
            sourceIsDual = true;
            rejoinedQualifier = qualifier;
            // The derived source is null for named tables; it is only compared by reference in
            // ObserveNestedQueryBlock.
            rejoinedDerivedSource = factor as SqlDerivedTableFactor;
        }

        // Only a rejoined select gets a Statement, and a non-null Statement is what makes
        // FinalizeSelect defer it. If no query encloses the node, the value is null and the select
        // is decorated at once. The initializer below disqualifies the shape when any of these
        // hold: no accepted source, a rejoined source projected with an asterisk, no CONNECT BY,
        // START WITH, NOCYCLE, a condition comparison carrying an alias, or a select inside a
        // correlated scalar subquery.
        var statement = rejoinedQualifier is null ? null : OutermostQuery(ctx);

        // Buffered by identity: a projection may itself parse as a query.
        var buffer = new OraHierarchicalSelectBuffer(node)
        {
            Condition = condition,
            Bound = bound,
            IsBoundedComparison = hasBoundedComparison,
            DualQualifier = dualQualifier,
            CarriedSourceQualifier = carriedQualifier,
            RejoinedSourceQualifier = rejoinedQualifier,
            RejoinedDerivedSource = rejoinedDerivedSource,
            Statement = statement,
            IsShapeDisqualified = !sourceIsDual ||
                (rejoinedQualifier is not null && ProjectsAllColumns(node)) ||
                hierarchicalClause is null ||
                hierarchicalClause.StartWith is not null ||
                connectBy is null ||
                connectBy is OraConnectBy { Nocycle.HasValue: true } ||
                condition is SqlComparisonOperation { Alias.HasValue: true } ||
                IsCorrelatedSelect(ctx)
        };

        // Only columns that are compounds become roots; TryGetScope counts a node as projected
        // when it, or an ancestor it walks past, is one of these roots.
        foreach (var column in node.Columns.OfType<ICompound>())
        {
            buffer.ProjectionRoots.Add(column);
        }

        // The indexer overwrites any buffer already stored for the same node.
        ctx.HierarchicalBuffers[node] = buffer;
    }

    /// <summary>
    /// Settles a select once it has been walked in full: a select without a rejoined source is
    /// decorated at once, a rejoined one is deferred to its enclosing statement.
    /// </summary>
    internal static void FinalizeSelect(OraSelectBody node, OraPreprocessContext ctx)
    {
        // False when BeginSelect never ran for this node or the buffer was already settled.
        // Removal also stops later observations from finding the buffer.
        if (!ctx.HierarchicalBuffers.Remove(node, out var buffer))
        {
            return;
        }

        // A ROWNUM read can appear anywhere in the statement, including after this select, so the
        // decision waits for FinalizeStatement. Buffers are kept in the order their selects
        // finish.
        if (buffer.Statement is not null)
        {
            if (!ctx.PendingRejoinSelects.TryGetValue(buffer.Statement, out var pending))
            {
                pending = [];
                ctx.PendingRejoinSelects[buffer.Statement] = pending;
            }
            pending.Add(buffer);
            return;
        }

        Decorate(buffer, ctx);
    }

    /// <summary>
    /// Records that the outermost query enclosing the current node reads <c>ROWNUM</c>.
    /// </summary>
    internal static void ObserveRowNum(OraPreprocessContext ctx)
    {
        // Keyed on the same outermost query that BeginSelect stores as Statement, so
        // FinalizeStatement can match the two; nothing is recorded when no query encloses the
        // node.
        var statement = OutermostQuery(ctx);

        if (statement is not null)
        {
            ctx.RowNumReadingStatements.Add(statement);
        }
    }

    /// <summary>
    /// Closes a walked statement's <see cref="OraPreprocessContext.RowNumReadingStatements"/>
    /// entry once it is complete, and decides its pending rejoins against what the walk found.
    /// </summary>
    internal static void FinalizeStatement(ICompound node, OraPreprocessContext ctx)
    {
        // Statements with no pending rejoins return here and leave any ROWNUM entry untouched.
        if (ctx.PendingRejoinSelects.Count == 0 || !ctx.PendingRejoinSelects.Remove(node, out var pending))
        {
            return;
        }

        // Remove both reads the entry and clears it; the result is true only when ObserveRowNum
        // recorded this statement.
        var readsRowNum = ctx.RowNumReadingStatements.Remove(node);

        foreach (var buffer in pending)
        {
            // Must be set before Decorate, because IsRejoinable reads it.
            buffer.StatementReadsRowNum = readsRowNum;
            Decorate(buffer, ctx);
        }
    }

    private static void Decorate(OraHierarchicalSelectBuffer buffer, OraPreprocessContext ctx)
    {
        var select = buffer.Select;

        // A select is priorless when it has a CONNECT BY condition with no PRIOR inside that
        // condition. This is worked out apart from rewritability because LEVEL decorations below
        // use it on its own.
        bool priorless = buffer.Condition is not null && !buffer.PriorInCondition;

        // Every test must pass. The bounded test rejects a bound that itself mentions LEVEL, as in
        // LEVEL < LEVEL + 1. A rejoined source also needs IsRejoinable, which reads facts gathered
        // over the whole statement.
        var rewritable = priorless &&
            !buffer.IsShapeDisqualified &&
            !buffer.HasDisqualifyingConstruct &&
            !buffer.HasDualColumnReference &&
            !buffer.BoundContainsCorrelatedSubquery &&
            !buffer.ConditionContainsForeignQualifiedReference &&
            buffer.ConditionContainsLevel &&
            !buffer.ConditionContainsUnsteppableLevel &&
            (buffer.IsBoundedComparison && buffer.BoundContainsLevel) is false &&
            (buffer.RejoinedSourceQualifier is null || IsRejoinable(buffer));

        var splitPlan = (OraCommaListSplitPlan?)null;
        // Short-circuiting means TryMatch runs only for rewritable, non-rejoined selects;
        // otherwise splitPlan stays null and commaListSplit is false.
        var commaListSplit = rewritable &&
            buffer.RejoinedSourceQualifier is null &&
            OraCommaListSplitIdiom.TryMatch(select, out splitPlan);

        if (rewritable)
        {
            OraDecorations.MarkRewritableRowGenerator(select, ctx.ItemInstance);

            if (buffer.CarriedSourceQualifier is not null)
            {
                OraDecorations.MarkRowGeneratorCarriesSource(select, ctx.ItemInstance);
            }

            if (buffer.RejoinedSourceQualifier is not null)
            {
                OraDecorations.MarkRowGeneratorRejoinsSource(select, ctx.ItemInstance);
            }

            // Both marks are set together, so the plan is always recorded alongside the split
            // mark.
            if (commaListSplit && splitPlan is not null)
            {
                OraDecorations.MarkCommaListSplit(select, ctx.ItemInstance);
                OraDecorations.MarkCommaListSplitPlan(select, ctx.ItemInstance, splitPlan);
            }
        }

        // LEVEL decorations are applied whether or not the select is rewritable; each flag
        // gathered by TryGetScope adds its own mark.
        foreach (var level in buffer.Levels)
        {
            var levelNode = level.Node;

            OraDecorations.MarkHierarchicalLevelPseudocolumn(levelNode, ctx.ItemInstance);

            if (priorless)
            {
                OraDecorations.MarkLevelInsidePriorlessRowGenerator(levelNode, ctx.ItemInstance);
            }

            if (rewritable)
            {
                OraDecorations.MarkLevelInsideRewritableRowGenerator(levelNode, ctx.ItemInstance);

                // A LEVEL in the condition is marked as stepped only when the select is not
                // handled as a comma-list split. It is also marked parenthesized when its
                // immediate parent is + or -.
                if (level.Flags.HasFlag(OraHierarchicalLevelFlags.InConnectByCondition) &&
                    !commaListSplit)
                {
                    OraDecorations.MarkLevelSteppedInRowGenerator(levelNode, ctx.ItemInstance);

                    if (level.Flags.HasFlag(OraHierarchicalLevelFlags.InAdditiveOperand))
                    {
                        OraDecorations.MarkLevelStepParenthesized(levelNode, ctx.ItemInstance);
                    }
                }
            }

            // These two flags can only be set inside the projection, because TryGetScope combines
            // them with InProjection.
            if (level.Flags.HasFlag(OraHierarchicalLevelFlags.InRowCollapsingAggregate))
            {
                OraDecorations.MarkLevelInsideRowCollapsingAggregate(levelNode, ctx.ItemInstance);
            }

            if (level.Flags.HasFlag(OraHierarchicalLevelFlags.InWindowedExpression))
            {
                OraDecorations.MarkLevelInsideWindowedExpression(levelNode, ctx.ItemInstance);
            }

            // Covers LEVEL in the CONNECT BY condition or in any other clause of the select.
            if (!level.Flags.HasFlag(OraHierarchicalLevelFlags.InProjection))
            {
                OraDecorations.MarkLevelOutsideProjection(levelNode, ctx.ItemInstance);
            }
        }
    }

    /// <summary>
    /// Buffers a name against the <c>SELECT</c> that owns it.
    /// </summary>
    internal static void ObserveName(SqlExprName node, OraPreprocessContext ctx)
    {
        // Names outside any buffered select, or under a nested select, are ignored.
        if (!TryGetScope(node, ctx, out var buffer, out var scope))
        {
            return;
        }

        // A null name becomes empty, so the string tests below fail instead of throwing.
        var nameText = node.GetName(NameFormat.ImplicitPart | NameFormat.ExplicitDecorations) ?? string.Empty;

        // Only unqualified names are checked as LEVEL or as unsupported pseudocolumns. All flags
        // are ORed, so once set they stay set for the buffer.
        if (node is SqlSingleNameExpr single)
        {
            if (OraHierarchicalPseudocolumns.IsLevel(nameText))
            {
                buffer.Levels.Add(new OraHierarchicalLevelInfo(single, GetLevelFlags(scope)));
                buffer.BoundContainsLevel |= scope.InBound;
                buffer.ConditionContainsLevel |= scope.InConnectByCondition;
                // A LEVEL in the condition counts as unsteppable when its immediate parent is
                // neither an argument, evaluation or parenthesized position nor a + or - operand.
                buffer.ConditionContainsUnsteppableLevel |= scope.InConnectByCondition &&
                    !scope.HasAdditiveSafeParent && !scope.HasAdditiveOperandParent;
            }

            buffer.HasDisqualifyingConstruct |= OraHierarchicalPseudocolumns.IsUnsupported(nameText);
        }

        // A qualified name in the condition is foreign unless it starts with the carried or
        // rejoined qualifier. With rejoined qualifier t, t.n is accepted, while any qualified name
        // is foreign for a DUAL source, since neither qualifier is set then.
        buffer.ConditionContainsForeignQualifiedReference |=
            scope.InConnectByCondition &&
            node is SqlMemberAccessExpr &&
            !IsCarriedSourceQualified(node, buffer);

        // A schema qualifier `S.DUAL.c` belongs to a resolver this idiom does not compare against.
        buffer.HasSchemaQualifiedReference |=
            node is SqlMemberAccessExpr && node.Names.Skip(2).Any();

        var dualQualifier = buffer.DualQualifier;

        // Applies only to a DUAL source: a name whose last part is DUMMY, qualified or not, or one
        // starting with the DUAL qualifier and a dot, such as x.a under FROM DUAL x.
        if (dualQualifier is not null && (
            string.Equals(node.GetName(NameFormat.ImplicitPart), Dummy, StringComparison.OrdinalIgnoreCase) ||
            nameText.StartsWith(dualQualifier + ".", StringComparison.OrdinalIgnoreCase)))
        {
            buffer.HasDualColumnReference = true;
        }
    }

    /// <summary>
    /// Buffers <c>PRIOR</c> against the <c>SELECT</c> that owns it.
    /// </summary>
    internal static void ObservePrior(SqlPrior node, OraPreprocessContext ctx)
    {
        if (!TryGetScope(node, ctx, out var buffer, out var scope))
        {
            return;
        }

        // Only a PRIOR inside the condition clears priorless, but a PRIOR anywhere in the select
        // blocks the rewrite.
        buffer.PriorInCondition |= scope.InConnectByCondition;
        buffer.HasDisqualifyingConstruct = true;
    }

    /// <summary>
    /// Buffers correlated scalar subqueries against the <c>SELECT</c> that owns them.
    /// </summary>
    internal static void ObserveSubQuery(SqlSubQuery node, OraPreprocessContext ctx)
    {
        // Relies on the subquery-type decoration already being set on the node; only correlated
        // scalar subqueries count, and the bound flag is set only inside the bound expression.
        if (TryGetScope(node, ctx, out var buffer, out var scope) &&
            Decorations.GetDecorationSubQueryType(node, ctx.ItemInstance) is SubQueryTypes.CorrelatedScalar)
        {
            buffer.HasDisqualifyingConstruct = true;
            buffer.BoundContainsCorrelatedSubquery |= scope.InBound;
        }
    }

    /// <summary>
    /// Buffers a function call against the <c>SELECT</c> that owns it.
    /// </summary>
    internal static void ObserveFunction(SqlFunctionExpr node, OraPreprocessContext ctx)
    {
        if (!TryGetScope(node, ctx, out var buffer, out var scope))
        {
            return;
        }

        // SYS_CONNECT_BY_PATH anywhere in the select blocks the rewrite, while SYS_GUID in the
        // condition only blocks a rejoin, through IsRejoinable.
        buffer.HasDisqualifyingConstruct |=
            string.Equals(node.GetNodeName(), SysConnectByPath, StringComparison.OrdinalIgnoreCase);

        buffer.ConditionContainsPerEvaluationValue |= scope.InConnectByCondition &&
            string.Equals(node.GetNodeName(), SysGuid, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Records, for every open buffer, whether the walk is nested inside its rejoined derived source.
    /// </summary>
    internal static void ObserveNestedQueryBlock(OraPreprocessContext ctx)
    {
        // Each ancestor is compared with each open buffer's derived source; a buffer without a
        // derived source never matches.
        if (ctx.HierarchicalBuffers.Count == 0)
        {
            return;
        }

        foreach (var ancestor in ctx.GetParents())
        {
            foreach (var buffer in ctx.HierarchicalBuffers.Values)
            {
                buffer.RejoinedSourceNestsQueryBlock |= ReferenceEquals(ancestor, buffer.RejoinedDerivedSource);
            }
        }
    }

    /// <summary>
    /// Buffers <c>CONNECT_BY_ROOT</c> against the <c>SELECT</c> that owns it.
    /// </summary>
    internal static void ObserveConnectByRoot(OraConnectByRoot node, OraPreprocessContext ctx)
    {
        if (TryGetScope(node, ctx, out var buffer, out _))
        {
            buffer.HasDisqualifyingConstruct = true;
        }
    }

    /// <summary>
    /// Buffers an <c>ORDER SIBLINGS BY</c> against the <c>SELECT</c> that owns it.
    /// </summary>
    internal static void ObserveOrderBy(OraOrderBy node, OraPreprocessContext ctx)
    {
        // A plain ORDER BY is ignored; only the SIBLINGS form disqualifies.
        if (node.Siblings.HasValue && TryGetScope(node, ctx, out var buffer, out _))
        {
            buffer.HasDisqualifyingConstruct = true;
        }
    }

    private static bool TryGetScope(ICompound node, OraPreprocessContext ctx,
        [NotNullWhen(true)] out OraHierarchicalSelectBuffer? buffer, out OraHierarchicalNodeScope scope)
    {
        buffer = null;
        scope = default;

        // A projection may itself parse as a query; only the select being converted counts.
        if (ctx.CurrentSelect.Count == 0 ||
            !ctx.HierarchicalBuffers.TryGetValue(ctx.CurrentSelect.Peek(), out buffer))
        {
            return false;
        }

        // Each enclosing position is accumulated as the ancestors are walked past.
        var inProjection = buffer.ProjectionRoots.Contains(node);
        var inCondition = ReferenceEquals(node, buffer.Condition);
        var inBound = ReferenceEquals(node, buffer.Bound);
        var inRowCollapsingAggregate = false;
        var inWindowedExpression = false;
        var hasAdditiveSafe = false;
        var hasAdditiveOperand = false;
        var parentDetermined = false;

        // The first ancestor yielded is taken as the immediate parent for the additive checks.
        foreach (var parent in ctx.GetParents())
        {
            if (!parentDetermined)
            {
                hasAdditiveSafe = IsAdditiveSafePosition(parent);
                hasAdditiveOperand = parent is SqlPlus or SqlMinus;
                parentDetermined = true;
            }

            // The first select body reached decides ownership: if it is another select, the node
            // belongs to a nested query and is not buffered.
            if (parent is SqlSelectBody)
            {
                // A nested select ends the walk for every reference below it.
                if (!ReferenceEquals(parent, buffer.Select))
                {
                    return false;
                }

                scope = new OraHierarchicalNodeScope(
                    inProjection,
                    inProjection && inRowCollapsingAggregate,
                    inProjection && inWindowedExpression,
                    inCondition,
                    inBound,
                    hasAdditiveSafe,
                    hasAdditiveOperand);
                return true;
            }

            inProjection |= buffer.ProjectionRoots.Contains(parent);
            inCondition |= ReferenceEquals(parent, buffer.Condition);
            inBound |= ReferenceEquals(parent, buffer.Bound);

            // A call with an OVER clause counts as windowed even if its name is an aggregate; only
            // other calls are checked against the aggregate inventory.
            if (parent is SqlFunctionExpr call)
            {
                if (IsWindowed(call))
                {
                    inWindowedExpression = true;
                }
                else if (ctx.AggregateFunctionsInventory.Contains(FunctionArgumentUtils.GetFunctionName(call, NameFormat.ImplicitPart)))
                {
                    inRowCollapsingAggregate = true;
                }
            }
        }

        // Reached when no select body encloses the node.
        return false;
    }

    /// <summary>
    /// InBound and the additive-safe position have no flag; ObserveName uses them directly from the
    /// scope.
    /// </summary>
    private static OraHierarchicalLevelFlags GetLevelFlags(OraHierarchicalNodeScope scope)
    {
        var flags = OraHierarchicalLevelFlags.None;

        if (scope.InProjection)
        {
            flags |= OraHierarchicalLevelFlags.InProjection;
        }

        if (scope.InRowCollapsingAggregate)
        {
            flags |= OraHierarchicalLevelFlags.InRowCollapsingAggregate;
        }

        if (scope.InWindowedExpression)
        {
            flags |= OraHierarchicalLevelFlags.InWindowedExpression;
        }

        if (scope.InConnectByCondition)
        {
            flags |= OraHierarchicalLevelFlags.InConnectByCondition;
        }

        if (scope.HasAdditiveOperandParent)
        {
            flags |= OraHierarchicalLevelFlags.InAdditiveOperand;
        }

        return flags;
    }

    private static bool IsAdditiveSafePosition(ICompound parent) =>
        parent is SqlArgument or SqlEvaluationOperation or SqlParenthesizedExpr;

    /// <summary>
    /// Accepts a source column reached through the carried or rejoined qualifier.
    /// </summary>
    private static bool IsCarriedSourceQualified(SqlExprName node, OraHierarchicalSelectBuffer buffer)
    {
        // The carried qualifier takes precedence; for a DUAL source both are null and the method
        // returns false.
        var qualifier = buffer.CarriedSourceQualifier ?? buffer.RejoinedSourceQualifier;

        return qualifier is not null &&
            (node.GetName(NameFormat.ImplicitPart | NameFormat.ExplicitDecorations) ?? string.Empty)
                .StartsWith(qualifier + ".", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsCorrelatedSelect(OraPreprocessContext ctx)
    {
        // Only the nearest enclosing subquery is checked, through the subquery-type decoration set
        // on it.
        if (ctx.GetParents().FirstOfType<SqlSubQuery>(ctx) is { } derivedTable)
        {
            var subQueryType = Decorations.GetDecorationSubQueryType(derivedTable, ctx.ItemInstance);

            return subQueryType is SubQueryTypes.CorrelatedScalar;
        }

        return false;
    }

    /// <summary>
    /// Compares only the implicit part of the base table name, so an alias does not matter, and a
    /// missing name gives false.
    /// </summary>
    private static bool IsDual(ISqlSingleTableReference source) =>
        string.Equals(source.GetBaseTableName()?.GetName(NameFormat.ImplicitPart), Dual, StringComparison.OrdinalIgnoreCase);

    private static string? QualifierOf(ISqlSingleTableReference source) =>
        (source.GetTableAlias() ?? source.GetBaseTableName())?.GetName(NameFormat.ImplicitPart);

    /// <summary>
    /// Names the single table factor a body reads, when that factor carries no option other
    /// than a correlation name and is either a table other than <c>DUAL</c> or a derived subquery.
    /// </summary>
    private static bool TryGetRejoinableSourceQualifier(OraSelectBody node,
        [NotNullWhen(true)] out string? qualifier, [NotNullWhen(true)] out SqlTableFactor? factor)
    {
        qualifier = null;
        factor = null;

        var sources = node.FromClause?.Tables;

        // Requires exactly one entry in FROM, a table factor whose only options, if any, are
        // correlation names.
        if (sources is not { Count: 1 } ||
            sources[0] is not SqlTableFactor tableFactor ||
            tableFactor.Options.Any(option => option is not SqlAsCorrelationName))
        {
            return false;
        }

        factor = tableFactor;

        // A named non-DUAL table yields its alias or base name, a derived subquery yields its own
        // name, and any other factor yields null.
        ISqlName? name =
            tableFactor is ISqlSingleTableReference namedSource && !IsDual(namedSource)
                ? namedSource.GetTableAlias() ?? namedSource.GetBaseTableName()
                : tableFactor is SqlDerivedTableFactor { DerivedTable: SqlSubQuery } derivedSource
                    ? derivedSource.GetName()
                    : null;

        qualifier = name?.GetName(NameFormat.ImplicitPart);

        // factor is already set when this returns false, but callers only read it on true.
        return !string.IsNullOrEmpty(qualifier);
    }

    /// <summary>
    /// These facts are complete only once the statement has been walked, which is why rejoined
    /// selects wait for FinalizeStatement.
    /// </summary>
    private static bool IsRejoinable(OraHierarchicalSelectBuffer buffer) =>
        !buffer.ConditionContainsPerEvaluationValue &&
        !buffer.StatementReadsRowNum &&
        !buffer.HasSchemaQualifiedReference &&
        !buffer.RejoinedSourceNestsQueryBlock;

    /// <summary>
    /// The outermost query statement enclosing the node being walked.
    /// </summary>
    private static ICompound? OutermostQuery(OraPreprocessContext ctx)
    {
        // Keeps the last query ancestor the walk yields, so with nearest-first order this is the
        // outermost.
        ICompound? outermost = null;

        foreach (var ancestor in ctx.GetParents())
        {
            if (ancestor is ISqlQuery)
            {
                outermost = ancestor;
            }
        }

        return outermost;
    }

    /// <summary>
    /// Matches a qualified t.* or any select-all column that carries an asterisk.
    /// </summary>
    private static bool ProjectsAllColumns(OraSelectBody node) =>
        node.Columns.Any(column => column is SqlQualifiedAsterisk or ISqlSelectAllColumns { HasAsterisk: true });

    /// <summary>
    /// A named source supplies the single carried row only when its WITH element is one row.
    /// </summary>
    private static bool IsSingleRowCommonTableExpression(ISqlSingleTableReference source, OraPreprocessContext ctx)
    {
        var sourceName = source.GetBaseTableName()?.GetName(NameFormat.ImplicitPart | NameFormat.ExplicitDecorations);

        // Empty names and names with a dot, such as schema-qualified ones, are never treated as
        // WITH elements.
        if (string.IsNullOrEmpty(sourceName) || sourceName.Contains('.'))
        {
            return false;
        }

        // WITH clauses are searched from the ancestors; the first element whose name matches
        // decides, even when it is not single-row.
        foreach (var ancestor in ctx.GetParents())
        {
            if (ancestor is not SqlWithCte { CTEs: { } ctes })
            {
                continue;
            }

            foreach (var item in ctes)
            {
                if (item is SqlCommonTableExpression cte &&
                    string.Equals(cte.GetName(), sourceName, StringComparison.OrdinalIgnoreCase))
                {
                    return IsProvablySingleRow(cte);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The conservative single-row proof used when the source is a CTE: the query is a plain
    /// <c>SELECT</c> with only <c>FROM DUAL</c> and <c>WHERE</c> clauses, and the CTE has no
    /// recursion, search or cycle clause.
    /// </summary>
    private static bool IsProvablySingleRow(SqlCommonTableExpression cte)
    {
        // Every clause must be a FROM whose single source is DUAL, or a WHERE; any other clause,
        // or a FROM with any other source, returns false.
        if (cte.Recursive.HasValue || cte.Search.HasValue || cte.Cycle.HasValue ||
            cte.Query is not SqlSelect { SelectBody: { } body })
        {
            return false;
        }

        foreach (var clause in body.SelectBodyClauses)
        {
            if (clause is SqlFromClause
            {
                SingleTableSource: ISqlSingleTableReference innerSource
            })
            {
                if (IsDual(innerSource))
                {
                    continue;
                }

                return false;
            }

            if (clause is not SqlWhereClause)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Reads the <c>LEVEL &lt; N</c> shape off a <c>CONNECT BY</c> condition and returns the bound.
    /// </summary>
    private static (bool HasBoundedComparison, SqlExpr? Bound) GetBoundedLevelComparison(SqlExpr? condition)
    {
        // Only a bare binary comparison is read, so a condition joined with AND yields no bound.
        if (condition is not SqlBinaryOperation binary)
        {
            return (false, null);
        }

        var leftIsLevel = IsLevel(binary.Left);
        var rightIsLevel = IsLevel(binary.Right);

        // Rejects LEVEL on neither side and LEVEL on both sides.
        if (leftIsLevel == rightIsLevel)
        {
            return (false, null);
        }

        // LEVEL <= 10 gives (true, 10), and so does 10 >= LEVEL. LEVEL > 3 fails here and returns
        // (false, null).
        var levelOnLeft = binary is SqlLt or SqlLtEq && leftIsLevel
            || binary is SqlGt or SqlGtEq && rightIsLevel;

        if (!levelOnLeft)
        {
            return (false, null);
        }

        return leftIsLevel ? (true, binary.Right) : (true, binary.Left);
    }

    private static bool IsLevel(SqlExpr expr) =>
        expr is SqlExprName name && OraHierarchicalPseudocolumns.IsLevel(name.GetName(NameFormat.ImplicitPart | NameFormat.ExplicitDecorations));

    /// <summary>
    /// A composite function counts as windowed when any of its trailing parts is an OVER or
    /// analytic clause.
    /// </summary>
    private static bool IsWindowed(SqlFunctionExpr function) =>
        function is SqlCompositeFunction { PostFunctions: { } post } &&
        post.Any(suffix => suffix is ISqlOverWindowClause or OraOverAnalyticClause or OraOverAvWindowClause);
}
