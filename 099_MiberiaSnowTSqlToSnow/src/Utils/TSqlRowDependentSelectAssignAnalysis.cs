namespace Miberia.Snow.TSqlToSnow.Utils;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

/// <summary>
/// Finds the T-SQL scalar-assignment SELECTs whose result depends on the rows
/// they read.
/// </summary>
public static class TSqlRowDependentSelectAssignAnalysis
{
    /// <summary>
    /// The aggregates that yield a single value for an ungrouped query:
    /// <c>COUNT</c>, <c>SUM</c>, <c>MIN</c>, <c>MAX</c> and <c>AVG</c>.
    /// </summary>
    private static readonly HashSet<string> AggregateNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "COUNT",
        "SUM",
        "MIN",
        "MAX",
        "AVG",
    };

    /// <summary>
    /// The T-SQL scalar-assignment SELECTs in <paramref name="body"/> that can
    /// yield several rows and whose per-row evaluation may be observed.
    /// </summary>
    /// <remarks>
    /// A candidate that always yields one row is skipped. In a body with a
    /// <c>GOTO</c> every other candidate is kept. Otherwise a candidate is kept
    /// when it sits inside a loop, or when not all of its targets are declared
    /// without a default and named nowhere else in the body.
    /// </remarks>
    public static List<SqlSelect> FindRowDependentAssignments(ICompound body)
    {
        var candidates = Descendants(body)
            .OfType<SqlSelect>()
            .Where(IsAssignmentFromSource)
            .ToList();
        // With no candidates the body is not scanned further.
        if (candidates.Count == 0) return candidates;

        // With a `GOTO` the order in which statements run cannot be followed,
        // so every candidate that can yield several rows is kept.
        if (Descendants(body).OfType<SqlGoto>().Any())
        {
            return candidates.Where(candidate => !AlwaysYieldsOneRow(candidate)).ToList();
        }

        // Aggregate-only selects are dropped before the costlier name counting, and when none
        // remain the body is not scanned again.
        candidates = candidates
            .Where(candidate => !AlwaysYieldsOneRow(candidate))
            .ToList();
        // No multi-row candidate is left, so the declarations and names are not collected.
        if (candidates.Count == 0)
        {
            return candidates;
        }

        var repeatable = CollectRepeatableSelects(body);
        var nameOccurrences = CountNames(body);
        var declaredWithoutDefault = new HashSet<string>(NameComparer);
        var declaredWithDefault = new HashSet<string>(NameComparer);

        foreach (var declare in Descendants(body).OfType<SqlLocalVariableDeclare>())
        {
            // A name declared both with and without a default ends up in both sets, and
            // AllTargetsProvablyNull then treats it as having a default.
            var declared = declare.AssignExpression.HasValue
                ? declaredWithDefault
                : declaredWithoutDefault;
            foreach (var variable in declare.VariablesNames.Names)
            {
                declared.Add(Key(variable));
            }

            // Names mentioned by a declaration are not counted as uses.
            Subtract(nameOccurrences, CountNames(declare));
        }

        return candidates
            .Where(candidate => repeatable.Contains(candidate)
                || !AllTargetsProvablyNull(candidate, nameOccurrences, declaredWithoutDefault, declaredWithDefault))
            .ToList();
    }

    /// <summary>
    /// Whether <paramref name="select"/> is a T-SQL scalar assignment
    /// (<c>SELECT &#64;var = column FROM ...</c>): a <c>SELECT</c> with a
    /// <c>FROM</c> clause whose output list contains a local variable
    /// assignment.
    /// </summary>
    public static bool IsAssignmentFromSource(SqlSelect select)
    {
        // A SELECT without FROM assigns exactly once, so it is never a candidate.
        return select.SelectBody?.FromClause is not null
            && select.SelectBody.Columns.Any(column => column is TSqlLocalVariableAssignExpression);
    }

    /// <summary>
    /// Whether the output list or the clauses of <paramref name="select"/> read
    /// a variable it assigns. An assignment with an operator other than
    /// <c>=</c> or <c>+=</c> counts as such a read.
    /// </summary>
    public static bool ReadsAssignedVariable(SqlSelect select)
    {
        if (select.SelectBody is null) return false;

        var targets = new HashSet<string>(NameComparer);
        var reads = new List<ICompound>();
        foreach (var column in select.SelectBody.Columns)
        {
            if (column is not TSqlLocalVariableAssignExpression assignment)
            {
                reads.Add(column);
                continue;
            }

            // Any other compound operator reads the target implicitly, so it counts as a read.
            if (!IsPlainOrAddAssignment(assignment))
            {
                return true;
            }

            if (assignment.Variable is ISqlName variable)
            {
                targets.Add(Key(variable));
            }
            // The assignment's expression is read even though its target is not, so @x = @y + 1
            // with @y also assigned reads a target.
            reads.Add(assignment.Expression);
        }
        reads.AddRange(select.SelectBody.SelectBodyClauses);

        return reads.Any(read => ReadsAnyTarget(read, targets));
    }

    /// <summary>
    /// Collects in <paramref name="perRow"/> the assignments of
    /// <paramref name="select"/> whose expression reads an assigned variable,
    /// and tells whether the select can be evaluated row by row.
    /// </summary>
    public static bool TryFindPerRowAssignments(SqlSelect select, out List<TSqlLocalVariableAssignExpression> perRow)
    {
        perRow = new List<TSqlLocalVariableAssignExpression>();
        var body = select.SelectBody;
        if (body is null) return false;

        var targets = new HashSet<string>(NameComparer);
        var targetOccurrences = new Dictionary<string, int>(NameComparer);
        foreach (var column in body.Columns)
        {
            if (column is not TSqlLocalVariableAssignExpression assignment)
            {
                continue;
            }

            // Compound operators other than += and assignments to something other than a plain
            // name cannot be evaluated row by row, so the whole select is rejected.
            if (!IsPlainOrAddAssignment(assignment)
                || assignment.Variable is not ISqlName variable)
            {
                return false;
            }

            var key = Key(variable);
            targets.Add(key);
            // Counts how often each variable is assigned in this select, so a self-assignment is
            // skipped only when it is the variable's sole assignment.
            targetOccurrences[key] = Occurrences(targetOccurrences, key) + 1;
        }

        foreach (var column in body.Columns)
        {
            if (column is not TSqlLocalVariableAssignExpression assignment)
            {
                // A column that is not an assignment must not read a target.
                if (ReadsAnyTarget(column, targets)) return false;
                // Non-assignment columns that read no target are left unchanged.
                continue;
            }

            var target = assignment.Variable as ISqlName;
            if (target is null) return false;

            var targetKey = Key(target);
            // Only assignments whose expression depends on another or the same target need the
            // per-row form; the rest keep the plain translation.
            if (ReadsAnyTarget(assignment.Expression, targets))
            {
                // A variable assigned to itself, once, needs no per-row form.
                if (IsIdentity(assignment, targetKey) && targetOccurrences[targetKey] == 1) continue;

                // Only a plain assignment qualifies, and it may read its own
                // target through an operator only when it is a `CASE`.
                if (!IsPlainAssignment(assignment)
                    || (FoldsTargetThroughOperator(assignment.Expression, targetKey)
                        && !IsChosenByCase(assignment.Expression)))
                {
                    return false;
                }

                perRow.Add(assignment);
            }
        }

        // The start options, the offset and the fetch-first clause must not
        // read a target, and the ordering only where it is allowed to.
        if (body.StartOptions.Any(option => ReadsAnyTarget(option, targets))
            || (select.ResultOffset.HasValue
                && ReadsAnyTarget(select.ResultOffset!.Value, targets))
            || (select.FetchFirstClause.HasValue
                && ReadsAnyTarget(select.FetchFirstClause!.Value, targets))
            || (select.OrderBy.HasValue
                && !ReadsTargetsOnlyOnce(select.OrderBy!.Value, targets)))
        {
            return false;
        }

        // A per-row rewrite re-projects the select, which is possible only for the simple shape
        // checked in AdmitsReprojection.
        if (perRow.Count > 0 && !AdmitsReprojection(select, body))
        {
            return false;
        }

        // Reads of targets in FROM or other clauses are allowed only in conditions and orderings
        // outside nested queries, which are evaluated once per row.
        return body.SelectBodyClauses.All(clause => ReadsTargetsOnlyOnce(clause, targets));
    }

    /// <summary>
    /// Whether the select only has <c>TOP</c> or <c>ALL</c> start options,
    /// only <c>FROM</c>, <c>WHERE</c>, <c>OPTION</c> clauses and orderings by
    /// source columns.
    /// </summary>
    private static bool AdmitsReprojection(SqlSelect select, SqlSelectBody body)
    {
        var shape = body.StartOptions.All(option =>
                option is TSqlTopClause or SqlSetQuantifierAll)
            && body.SelectBodyClauses.All(clause =>
                clause is SqlFromClause or SqlWhereClause or TSqlOptionClause
                    || (clause is SqlOrderBy order && OrdersBySourceColumns(order)))
            && (!select.OrderBy.HasValue
                || OrdersBySourceColumns(select.OrderBy!.Value));
        return shape;
    }

    /// <summary>
    /// Whether every <c>ORDER BY</c> key reads a source column.
    /// </summary>
    private static bool OrdersBySourceColumns(SqlOrderBy orderBy)
        => orderBy.Columns.All(key => key is SqlOrderDirection { Expr: { } expr } && ReadsColumn(expr));

    private static bool ReadsColumn(ICompound root)
        => Descendants(root).Any(node => node is ISqlSingleNameExpr or SqlQualifiedNameExprBase);

    /// <summary>
    /// The selects among <paramref name="selects"/> that sit inside a loop
    /// whose condition reads <c>&#64;&#64;ROWCOUNT</c>, or that are followed by
    /// a statement reading it. In a body with a <c>GOTO</c> all of them are
    /// returned.
    /// </summary>
    public static HashSet<SqlSelect> FindSelectsFollowedByRowCountRead(
        ICompound body,
        IReadOnlyCollection<SqlSelect> selects)
    {
        var result = new HashSet<SqlSelect>();
        // When the body never reads @@ROWCOUNT, no select can be followed by such a read.
        if (selects.Count == 0 || !ReadsRowCount(body))
        {
            return result;
        }

        // With a GOTO, control flow cannot be followed, so every select is reported.
        if (Descendants(body).OfType<SqlGoto>().Any())
        {
            result.UnionWith(selects);
            return result;
        }

        var parents = MapParents(body);
        foreach (var select in selects)
        {
            if (IsInLoopTestingRowCount(select, parents) || IsFollowedByRowCountRead(select, parents))
            {
                result.Add(select);
            }
        }
        return result;
    }

    /// <summary>
    /// Whether <paramref name="select"/> is an ungrouped query without start
    /// options, ordering, offset or fetch-first clause whose columns all assign
    /// an aggregate, so it always yields one row.
    /// </summary>
    private static bool AlwaysYieldsOneRow(SqlSelect select)
    {
        var body = select.SelectBody!;
        if (select.OrderBy.HasValue
            || select.ResultOffset.HasValue
            || select.FetchFirstClause.HasValue)
        {
            return false;
        }

        if (body.StartOptions.Count > 0) return false;

        foreach (var clause in body.SelectBodyClauses)
        {
            // A GROUP BY or HAVING clause could yield zero or many rows, so any other clause
            // disqualifies the select.
            if (clause is not (SqlFromClause or SqlWhereClause or TSqlOptionClause))
            {
                return false;
            }
        }

        foreach (var column in body.Columns)
        {
            // Every column must be an assignment of an aggregate call; one plain column makes the
            // row count depend on the source.
            if (column is not TSqlLocalVariableAssignExpression { Expression: SqlFunctionExpr function }
                || !IsAggregateName(function))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Whether <paramref name="function"/> is one of the aggregates in
    /// <see cref="AggregateNames"/>.
    /// </summary>
    private static bool IsAggregateName(SqlFunctionExpr function)
        => AggregateNames.Contains(function.GetName()?.GetName(Miberia.AnsiSql.AST.NameFormat.Full) ?? string.Empty);

    /// <summary>
    /// Every scalar-assignment <c>SELECT</c> inside a <c>WHILE</c> or
    /// <c>FOR</c> statement in <paramref name="body"/>.
    /// </summary>
    private static HashSet<SqlSelect> CollectRepeatableSelects(ICompound body)
    {
        var repeatable = new HashSet<SqlSelect>();
        foreach (var node in Descendants(body))
        {
            if (node is not SqlWhile and not SqlForStatement) continue;

            foreach (var select in Descendants(node).OfType<SqlSelect>()
                .Where(IsAssignmentFromSource))
            {
                repeatable.Add(select);
            }
        }
        return repeatable;
    }

    private static readonly StringComparer NameComparer = StringComparer.OrdinalIgnoreCase;

    /// <summary>
    /// Whether every variable <paramref name="candidate"/> assigns is declared
    /// only without a default and is named nowhere else in the body.
    /// </summary>
    private static bool AllTargetsProvablyNull(
        SqlSelect candidate,
        Dictionary<string, int> nameOccurrences,
        HashSet<string> declaredWithoutDefault,
        HashSet<string> declaredWithDefault)
    {
        bool DeclaredWithoutDefault(ISqlName name)
        {
            var key = Key(name);
            return declaredWithoutDefault.Contains(key) && !declaredWithDefault.Contains(key);
        }

        foreach (var column in candidate.SelectBody!.Columns)
        {
            if (column is TSqlLocalVariableAssignExpression { Variable: ISqlName variable })
            {
                if (!DeclaredWithoutDefault(variable)) return false;

                // CountNames(variable) counts the names inside the target node itself, usually
                // one, so a target that appears only as this assignment's left side leaves zero
                // outside it. Example: 3 occurrences in the body minus 1 in the target leaves 2,
                // so the candidate is kept.
                var outsideCandidate = Occurrences(nameOccurrences, Key(variable))
                    - Occurrences(CountNames(variable), Key(variable));
                if (outsideCandidate != 0) return false;
            }
        }
        return true;
    }

    private static Dictionary<string, int> CountNames(ICompound root)
    {
        var counts = new Dictionary<string, int>(NameComparer);
        foreach (var node in Descendants(root))
        {
            if (node is not ISqlName name) continue;
            var key = Key(name);
            counts[key] = Occurrences(counts, key) + 1;
        }
        return counts;
    }

    private static void Subtract(Dictionary<string, int> counts, Dictionary<string, int> toRemove)
    {
        foreach (var entry in toRemove)
        {
            counts[entry.Key] = Occurrences(counts, entry.Key) - entry.Value;
        }
    }

    private static int Occurrences(Dictionary<string, int> counts, string name)
    {
        return counts.TryGetValue(name, out var count) ? count : 0;
    }

    /// <summary>
    /// Whether <paramref name="assignment"/> uses <c>=</c> or <c>+=</c>.
    /// </summary>
    private static bool IsPlainOrAddAssignment(TSqlLocalVariableAssignExpression assignment)
    {
        var op = (CompoundAssignmentOperator)assignment.Operator.Kind;
        return op == CompoundAssignmentOperator.Assignment
            || op == CompoundAssignmentOperator.AddAssignment;
    }

    /// <summary>
    /// Whether <paramref name="assignment"/> uses <c>=</c>.
    /// </summary>
    private static bool IsPlainAssignment(TSqlLocalVariableAssignExpression assignment)
        => assignment.Operator.Kind == Operator.Assignment;

    /// <summary>
    /// Whether <paramref name="assignment"/> assigns a variable to itself,
    /// <c>SELECT &#64;x = &#64;x</c>.
    /// </summary>
    private static bool IsIdentity(TSqlLocalVariableAssignExpression assignment, string target)
    {
        return IsPlainAssignment(assignment)
            && assignment.Expression is ISqlName name
            && NameComparer.Equals(Key(name), target);
    }

    private static bool ReadsAnyTarget(ICompound root, HashSet<string> targets)
        => Descendants(root).OfType<ISqlName>().Any(name => targets.Contains(Key(name)));

    private static bool ReadsRowCount(ICompound root)
        => Descendants(root).OfType<ISqlName>().Any(name => string.Equals(
            Key(name),
            "@@ROWCOUNT",
            StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Whether <paramref name="expression"/> reads <paramref name="target"/>
    /// beneath an arithmetic or string operator — <c>id - &#64;v</c>,
    /// <c>&#64;v * 2</c>.
    /// </summary>
    private static bool FoldsTargetThroughOperator(SqlExpr expression, string target)
    {
        // The flag tells whether the node lies beneath a calculation operator.
        var pending = new Stack<(ICompound Node, bool Nested)>();
        pending.Push((expression, false));
        while (pending.TryPop(out var entry))
        {
            if (entry.Nested
                && entry.Node is ISqlName name
                && NameComparer.Equals(Key(name), target))
            {
                return true;
            }

            // Only the top-level path decides nesting: once under an operator, every descendant
            // stays nested, so a target anywhere below, e.g. in id - @v, is found.
            var link = !entry.Nested
                && entry.Node is SqlCalculationOperation or TSqlCalculationOperation;
            foreach (Compound child in entry.Node.Children(false))
            {
                pending.Push((child, link || entry.Nested));
            }
        }

        return false;
    }

    /// <summary>
    /// Whether <paramref name="expression"/>, parentheses aside, is a
    /// <c>CASE</c>.
    /// </summary>
    private static bool IsChosenByCase(SqlExpr expression)
    {
        var chosen = expression;
        // Only single-expression parentheses are unwrapped; a list in parentheses is not treated
        // as a CASE.
        while (chosen is SqlParenthesizedExpr { Expr.Count: 1 } wrapped)
        {
            chosen = wrapped.Expr[0];
        }

        return chosen is SqlCaseExpr;
    }

    /// <summary>
    /// Whether every read of a target in <paramref name="clause"/> lies inside
    /// a <c>WHERE</c> clause, an <c>ON</c> condition or an ordering value, and
    /// outside any nested query.
    /// </summary>
    private static bool ReadsTargetsOnlyOnce(
        ICompound clause,
        HashSet<string> targets)
    {
        var pending = new Stack<(ICompound Node, bool InsideCondition, bool InsideClosedQuery)>();
        pending.Push((clause, false, false));
        while (pending.TryPop(out var entry))
        {
            // Flags are inherited downward, so a target inside a nested query is rejected even
            // when it sits in a WHERE of that query.
            var closed = entry.InsideClosedQuery || entry.Node is ISqlQuery;
            var condition = entry.InsideCondition
                || entry.Node is SqlWhereClause or SqlOnCondition or SqlOrderByValue;
            // A target read outside a condition, or inside a nested query, fails the check.
            if (entry.Node is ISqlName name
                && targets.Contains(Key(name))
                && (closed || !condition))
            {
                return false;
            }

            foreach (Compound child in entry.Node.Children(false))
            {
                pending.Push((child, condition, closed));
            }
        }

        return true;
    }

    private static Dictionary<ICompound, ICompound> MapParents(ICompound root)
    {
        // Keys are compared by reference so structurally equal nodes in different places get their
        // own parents.
        var parents = new Dictionary<ICompound, ICompound>(ReferenceEqualityComparer.Instance);
        var stack = new Stack<ICompound>();
        stack.Push(root);
        while (stack.TryPop(out var node))
        {
            foreach (Compound child in node.Children(false))
            {
                parents[child] = node;
                stack.Push(child);
            }
        }
        return parents;
    }

    private static bool IsInLoopTestingRowCount(SqlSelect select, Dictionary<ICompound, ICompound> parents)
    {
        ICompound node = select;
        while (parents.TryGetValue(node, out var parent))
        {
            if (parent is SqlWhile loop && ReadsRowCount(loop.Condition))
            {
                return true;
            }
            node = parent;
        }
        return false;
    }

    private static bool IsFollowedByRowCountRead(SqlSelect select, Dictionary<ICompound, ICompound> parents)
    {
        ICompound node = select;
        while (parents.TryGetValue(node, out var parent))
        {
            var statementLists = StatementListsOf(parent);
            if (statementLists is not null)
            {
                foreach (var statements in statementLists)
                {
                    var index = IndexOf(statements, node);
                    if (index < 0) continue;

                    var next = index + 1;
                    // A DECLARE without initial values is passed over, so the next statement that
                    // could set the row count is the one examined; when the list ends, the search
                    // climbs to the enclosing statement.
                    while (next < statements.Count && KeepsRowCount(statements[next]))
                    {
                        next++;
                    }
                    if (next < statements.Count)
                    {
                        // Only the first statement that counts is examined, and its answer is
                        // final for this select.
                        return ReadsRowCount(statements[next]);
                    }
                }
            }
            else if (ReadsRowCountAfter(parent, node))
            {
                return true;
            }
            node = parent;
        }
        return false;
    }

    /// <summary>
    /// The statement lists directly held by <paramref name="node"/>, or
    /// <see langword="null"/> for any other kind of node.
    /// </summary>
    private static IList<ISqlStatement>[]? StatementListsOf(ICompound node) => node switch
    {
        TSqlRoutineBody routine => [routine.Statements],
        SqlCompoundStat compound => [compound.Statements],
        SqlBaseIf branch => [branch.Statements],
        SqlElseIf branch => [branch.Statements],
        SqlElse branch => [branch.Statements],
        TSqlTryCatchStatement tryCatch => [tryCatch.TryStatement, tryCatch.CatchStatement],
        _ => null,
    };

    /// <summary>
    /// Whether <paramref name="statement"/> is a <c>DECLARE</c> without initial
    /// values that does not read <c>&#64;&#64;ROWCOUNT</c>, so it is skipped
    /// when looking for the statement that reads the row count.
    /// </summary>
    private static bool KeepsRowCount(ISqlStatement statement)
    {
        // A wrapped statement is unwrapped so the DECLARE inside a TSqlStat is recognised.
        var body = statement is TSqlStat { Stat: { } inner } ? inner : statement;

        return body is SqlDeclareStatement
            && !ReadsRowCount(body)
            && !Descendants(body).OfType<SqlLocalVariableDeclare>()
                .Any(variable => variable.AssignExpression.HasValue);
    }

    private static int IndexOf(IList<ISqlStatement> statements, ICompound statement)
    {
        for (var i = 0; i < statements.Count; i++)
        {
            if (ReferenceEquals(statements[i], statement)) return i;
        }
        return -1;
    }

    private static bool ReadsRowCountAfter(ICompound parent, ICompound child)
    {
        // The comparison is by reference, so the scan starts just after child itself; siblings
        // that only equal it structurally do not stop the skip early.
        return parent.Children(false).SkipWhile(sibling => sibling != child).Skip(1).Any(ReadsRowCount);
    }

    private static IEnumerable<ICompound> Descendants(ICompound root)
    {
        yield return root;
        foreach (var compound in root.DescendentCompounds(false))
        {
            yield return compound;
        }
    }

    private static string Key(ISqlName name)
        => name.GetName(Miberia.AnsiSql.AST.NameFormat.Full);
}
