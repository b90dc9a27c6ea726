/*
 * Renders a function variable's value as one SQL expression by folding the variable's recorded
 * writes in order. Plain assignments become the converted expression, query assignments become
 * subqueries or aggregate lookups, and conditional writes become CASE expressions over what each
 * arm yields. Resolve is the entry point. While a write is converted, the shared resolutionScope
 * is narrowed to the writes before it, and the resolving set catches re-entry for the same point
 * and variable. The flag properties decide whether inlining applies and which reports are owed,
 * and every expression and query passes through the context's transform before it is used.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.TSqlToSnow.Utils;

public class TSqlFunctionVariableInlining(
    List<TSqlFunctionVariableWrite> writes,
    List<string> readVariables,
    bool isComplete,
    bool retentionMatters,
    bool lastCteResolvesReads,
    bool cteRenderingIsNotCallable,
    IReadOnlySet<string> declaredLocals,
    IReadOnlySet<string> chainedVariables,
    bool chainIsAdmitted,
    bool cteRenderingReadsItself,
    TSqlFunctionVariableEntryValues entryValues,
    TSqlFunctionToSqlContext context)
{
    /// <summary>
    /// Argument of the COUNT(*) that tests whether a lookup query returns rows.
    /// </summary>
    private const string CountAllArgument = "*";
    private const NameFormat VariableNameFormat = (NameFormat)15;
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Sentinel point meaning "after every write". It pairs with the full write list when no write
    /// is being rendered, so top-level reads fold over all writes.
    /// </summary>
    private static readonly TSqlFunctionVariableWrite ReturnPoint = new();

    /// <summary>
    /// The writes a read resolves within. While a write's value is being rendered the scope is
    /// narrowed to the writes that precede it, so a write that names the variable it assigns
    /// sees the previous value instead of recursing.
    /// </summary>
    private TSqlFunctionVariableInlining.ResolutionScope resolutionScope;
    /// <summary>
    /// Pairs of scope point and upper-cased variable name currently being resolved; because names
    /// are upper-cased, differently cased spellings of one variable share a key.
    /// </summary>
    private readonly HashSet<(TSqlFunctionVariableWrite Point, string Variable)> resolving = [];

    public IReadOnlyList<string> ReadVariables { get; } = readVariables;
    public bool IsComplete { get; } = isComplete;
    public bool RetentionMatters { get; } = retentionMatters;
    public bool LastCteResolvesReads { get; } = lastCteResolvesReads;
    public bool CteRenderingIsNotCallable { get; } = cteRenderingIsNotCallable;
    public bool CteRenderingReadsItself { get; } = cteRenderingReadsItself;

    public TSqlFunctionVariableEntryValues EntryValues { get => entryValues; }

    public bool ReadsLookupThroughAnyValue => writes.Any(write => write.ReadsThroughAnyValue);

    /// <summary>
    /// A chained function is decided by chainIsAdmitted alone. Otherwise the writes must be
    /// complete and at least one reason to inline must hold. For example, complete with all three
    /// reasons false yields false.
    /// </summary>
    public bool ShouldInline
    {
        get
        {
            if (IsChained)
            {
                return chainIsAdmitted;
            }

            return IsComplete && (RetentionMatters || CteRenderingIsNotCallable || CteRenderingReadsItself);
        }
    }

    public bool IsChained => chainedVariables.Count > 0;

    public bool RequiresChainReport => IsChained && IsComplete && !chainIsAdmitted;

    public bool CarriesChainedValue(string variable) => chainedVariables.Contains(variable);

    /// <summary>
    /// Raised when there are reads, inlining is off and the last CTE cannot answer those reads
    /// itself.
    /// </summary>
    public bool RequiresRetentionReport => !ShouldInline && ReadVariables.Count > 0 && !LastCteResolvesReads;

    public SqlExpr Resolve(string variable, bool isOperand)
    {
        SqlExpr expression = ResolveValue(variable);
        // An operand is wrapped in parentheses unless it is already atomic, so inserting it keeps
        // the surrounding precedence.
        return isOperand ? Grouped(expression) : expression;
    }

    private SqlExpr ResolveValue(string variable)
    {
        ResolutionScope scope = resolutionScope ?? new(writes, ReturnPoint);

        // Keyed on the variable's upper-cased name rather than its source image.
        (TSqlFunctionVariableWrite Point, string variable) key =
            (scope.Point, variable.ToUpperInvariant());

        if (!resolving.Add(key))
        {
            // Re-entered: the write being read names the very variable it assigns.
            return InitialValue(variable) ?? LocalEntryValue(variable);
        }

        try
        {
            // The initial value seeds the fold. When no write yields a value and there is no
            // initial value, the entry value or a NULL literal is used.
            return Fold(variable, scope.Writes, InitialValue(variable), [])
                ?? LocalEntryValue(variable);
        }
        finally
        {
            // Removing the key on exit keeps a later, sibling read of the same variable at the
            // same point from being mistaken for a cycle.
            resolving.Remove(key);
        }
    }

    /// <summary>
    /// Whether <paramref name="variable"/> is already being resolved at the current point.
    /// </summary>
    public bool ClosesResolutionCycle(string variable)
    {
        TSqlFunctionVariableWrite point = resolutionScope?.Point ?? ReturnPoint;
        return resolving.Contains((point, variable.ToUpperInvariant()));
    }

    /// <summary>
    /// Checks only the write list given to the constructor, not writes nested inside branch arms.
    /// </summary>
    public bool CanResolve(string variable) => writes.Any(write => write.Targets(variable));

    /// <summary>
    /// Names, literals, subqueries, CASE, CAST and function calls are left as they are; anything
    /// else, such as a + b, becomes (a + b).
    /// </summary>
    private static SqlExpr Grouped(SqlExpr value) => value is
          SqlExprName
        or SqlLiteralExpr
        or SqlParenthesizedExpr
        or SqlSubQuery
        or SqlCaseExpr
        or SqlCastSpecification
        or SqlFunctionExpr
        ? value
        : Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(value));

    private static SqlExpr NullLiteral() =>
        Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));

    private SqlExpr LocalEntryValue(string variable)
    {
        // An entry value exists only when the rendering reads itself; otherwise the variable reads
        // as NULL.
        if (CteRenderingReadsItself && entryValues.BuildLocalEntryValue(variable) is { } entryValue)
        {
            return TransformExpression(entryValue);
        }

        return NullLiteral();
    }

    /// <summary>
    /// The value a variable reads as before anything assigns it: its own name when the chain is
    /// admitted or the rendering reads itself and the variable is not a declared local,
    /// otherwise none.
    /// </summary>
    private SqlExpr InitialValue(string variable)
    {
        if ((!chainIsAdmitted && !CteRenderingReadsItself) ||
            declaredLocals.Contains(variable))
        {
            return null;
        }

        return Sql.SingleNameExpr((SqlIdent)variable);
    }

    /// <summary>
    /// Folds the writes that target <paramref name="variable"/>, in textual order, over
    /// <paramref name="prior"/>. Each write is rendered under the writes that precede it.
    /// </summary>
    private SqlExpr Fold(
        string variable,
        List<TSqlFunctionVariableWrite> candidates,
        SqlExpr prior,
        List<TSqlFunctionVariableWrite> preceding)
    {
        SqlExpr value = prior;
        // Each targeting write is applied under the outer preceding writes plus the candidates
        // before it. With writes [w0→a, w1→b, w2→a], resolving a applies w0 under [] and then w2
        // under [w0, w1].
        for (int index = 0; index < candidates.Count; index++)
        {
            if (!candidates[index].Targets(variable))
            {
                continue;
            }

            List<TSqlFunctionVariableWrite> region =
                [.. preceding, .. candidates.GetRange(0, index)];

            ResolutionScope scope = new(region, candidates[index]);

            // The value threads through the loop: a value write discards it, while query and
            // branch writes may keep it as their fallback.
            value = Apply(candidates[index], variable, value, scope);
        }

        return value;
    }

    private SqlExpr Apply(
        TSqlFunctionVariableWrite write,
        string variable,
        SqlExpr prior,
        ResolutionScope scope)
    {
        switch (write.Kind)
        {
            case TSqlFunctionVariableWriteKind.Value when write.ValueExpression is { } expression:
                // Value writes ignore the prior, so the last plain assignment replaces everything
                // before it.
                return Within(scope, () => Store(write, expression, TransformExpression(expression)));

            case TSqlFunctionVariableWriteKind.Query when write.ValueQuery is { } query:
                return Within(scope, () => BuildRetainedQueryRead(write, query, prior));

            case TSqlFunctionVariableWriteKind.Branch when write.Condition is { } condition:
                // Not wrapped in Within: each arm's fold builds its own scopes, and only the
                // condition is converted under this write's scope.
                return BuildBranch(write, variable, prior, condition, scope);
        }

        // A write with no value simply does not change what the variable reads as.
        return prior ?? NullLiteral();
    }

    private SqlExpr BuildRetainedQueryRead(TSqlFunctionVariableWrite write, SqlSelect query, SqlExpr prior)
    {
        // ANY_VALUE path. It yields IFF(COUNT(*) = 0, prior, value) so a query with no rows leaves
        // the prior value in place.
        if (write.ReadsThroughAnyValue)
        {
            if (BuildLookupAggregateRead(query, "ANY_VALUE", null) is { } anyValueRead)
            {
                SqlExpr nonEmptyString = TruncateLookupAssignment(anyValueRead, query);
                // With no prior value, or when COUNT cannot be built, the bare ANY_VALUE read is
                // returned.
                if (prior is null
                    || BuildLookupAggregateRead(query, "COUNT", Sql.SingleNameExpr((SqlIdent)CountAllArgument)) is not { } countRead)
                {
                    return nonEmptyString;
                }

                SqlEql hasRows = Sql.Eql(countRead, Sql.LiteralExpr(Sql.Literal(0)));
                return TSqlIfConversionEmitter.Call("IFF", [hasRows, prior, nonEmptyString]);
            }
        }

        // Generic path: the transformed query used as a scalar subquery.
        SqlSubQuery read = Sql.SubQuery(TransformQuery(query));

        // A prior the query may not replace renders the branch:
        //
        //     CASE WHEN EXISTS (q) THEN (q) ELSE prior END
        if (prior is not null
            && !chainIsAdmitted
            && !TSqlSingleRowAssignmentQuery.AlwaysAnswersOneRow(query))
        {
            return BuildCase(
                Sql.ExistsPredicate(Sql.SubQuery(TransformQuery(query))),
                read,
                prior);
        }

        return read;
    }

    private SqlExpr TruncateLookupAssignment(SqlExpr read, SqlSelect query)
    {
        // Truncation applies only when the first column assigns a local variable and a symbol
        // resolver is present; otherwise the read is returned unchanged.
        if (query.SelectBody.Columns.First is not TSqlLocalVariableAssignExpression assignment
            || assignment.Variable is not ISqlName variableName
            || context.SymbolResolver is not { } resolver)
        {
            return read;
        }

        SqlSymbolType targetType =
            ((ISqlTypeSymbol)resolver.GetSymbol<ILocalVariableSymbol>(variableName.GetName(VariableNameFormat)))?.Type;
        if (!TSqlCharacterStoreTruncation.CanTruncateOnStore(targetType))
        {
            return read;
        }

        SqlSymbolType sourceType = null;
        // The source type stays null when the projected column cannot be traced to a table column.
        if (TSqlProjectedColumnSource.TryGetSource(assignment.Expression, query, out string sourceTable, out ImmutableList<string> sourcePath))
        {
            sourceType = TSqlBitCharacterRendering.ResolveSourceColumnType(sourceTable, sourcePath, resolver);
        }

        return TSqlCharacterStoreTruncation.WrapStoredValue(read, sourceType, targetType);
    }

    /// <summary>
    /// Rebuilds the transformed query with its single column replaced by the aggregate, keeping
    /// start options and the remaining clauses. For example, SELECT c AS v FROM t WHERE p becomes
    /// (SELECT ANY_VALUE(c) FROM t WHERE p). A query with more than one column yields null.
    /// </summary>
    private SqlExpr BuildLookupAggregateRead(SqlSelect query, string aggregate, SqlExpr argument)
    {
        SqlSelect transformed = TransformQuery(query);
        if (transformed.SelectBody.Columns.Count != 1)
        {
            return null;
        }

        SqlExpr projection = transformed.SelectBody.Columns.First;
        // An alias is stripped so the aggregate wraps the underlying expression.
        SqlExpr source = projection is SqlExprAlias { Expr: { } aliased } ? aliased : projection;
        SqlExpr aggregateExpression = TSqlIfConversionEmitter.Call(aggregate, [argument ?? source]);

        SqlSelectBody aggregateBody = Sql.SelectBody(
            transformed.SelectBody.StartOptions,
            Sequence.Create<SqlExpr, SqlComma>(aggregateExpression),
            transformed.SelectBody.SelectBodyClauses);

        SqlSelect aggregateQuery = Sql.Select(aggregateBody);
        return Sql.SubQuery(aggregateQuery);
    }

    private SqlExpr BuildBranch(
        TSqlFunctionVariableWrite write,
        string variable,
        SqlExpr prior,
        SqlExpr condition,
        ResolutionScope scope)
    {
        // The variable reads as the arm that holds; an arm with no writes carries the prior.
        SqlExpr whenTrue = Fold(variable, write.ThenWrites, prior, scope.Writes)
            ?? NullLiteral();

        // Left null when the else arm yields nothing, which produces a CASE with no ELSE.
        SqlExpr whenFalse = Fold(variable, write.ElseWrites, prior, scope.Writes);

        return BuildCase(
            Within(scope, () => TransformExpression(condition)),
            whenTrue,
            whenFalse);
    }

    /// <summary>
    /// Saves and restores the scope, so nested Within calls unwind correctly even when the
    /// conversion throws.
    /// </summary>
    private SqlExpr Within(ResolutionScope scope, Func<SqlExpr> convert)
    {
        ResolutionScope previous = resolutionScope;
        resolutionScope = scope;
        try
        {
            return convert();
        }
        finally
        {
            resolutionScope = previous;
        }
    }

    private static SqlExpr BuildCase(SqlExpr condition, SqlExpr whenValue, SqlExpr elseValue)
    {
        List<SqlCaseOption> options = [Sql.CaseWhen(condition, whenValue)];

        if (elseValue is not null)
        {
            options.Add(Sql.CaseElse(elseValue));
        }

        return Sql.CaseExpr(null, Sequence.Create<SqlCaseOption>(options));
    }

    private SqlExpr Store(
        TSqlFunctionVariableWrite write,
        SqlExpr source,
        SqlExpr converted)
    {
        // Wraps the converted value in TRUNC when storing into the target drops the fractional
        // part.
        return TSqlFunctionVariableStoreConversion.TruncatesFraction(write.TargetName, source, context)
            ? Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"TRUNC"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(converted) }))
            : converted;
    }

    /// <summary>
    /// Converts a write's expression through the context's expression transform, null read as
    /// SQL NULL.
    /// </summary>
    private SqlExpr TransformExpression(SqlExpr expr) =>
        Transform(expr) ?? NullLiteral();

    /// <summary>
    /// Falls back to the untransformed query when the transform yields null or a node that is not a
    /// SqlSelect.
    /// </summary>
    private SqlSelect TransformQuery(SqlSelect query) => Transform(query) ?? query;

    private T Transform<T>(T node) where T : class, IAst
    {
        IAst ast = node;
        // The transform may replace the node through ref. The as-cast then returns null when the
        // replacement is of a different type.
        TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref ast, context);
        return ast as T;
    }

    /// <summary>
    /// Pairs the writes visible to a read with the write being rendered; the point is half of every
    /// resolving key.
    /// </summary>
    private sealed record ResolutionScope(List<TSqlFunctionVariableWrite> Writes, TSqlFunctionVariableWrite Point);
}
