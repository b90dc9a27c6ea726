using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Utility methods for the SET ROWCOUNT statement.
/// </summary>
public static class TSqlSetRowcountUtils
{
    #region Constants

    public const string RowcountOption = "ROWCOUNT";
    private const string SnapshotVariablePrefix = "ROWCOUNT_LIMIT_";
    private const string GlobalVariablePrefix = "@@";

    #endregion Constants

    #region Public Methods

    /// <summary>
    /// Analyzes a statement sequence and governs the SELECT statements that follow a SET ROWCOUNT statement.
    /// </summary>
    /// <param name="statements">The statement sequence is analysed from.</param>
    /// <param name="container">The Ast node that owns the statement sequence.</param>
    /// <param name="ctx">The context used to migrate the specified node.</param>
    public static void AnalyzeStatementSequence(IReadOnlyList<ICompound> statements, IAst container, TSqlPreProcessContext ctx)
    {
        // Statements inside a TRY body are left unchanged, because an error could jump to the
        // CATCH block before the governed region ends.
        if (IsInsideTryBody(container, ctx))
            return;

        // Loops are handled first as a whole; when the loop conversion succeeds, the sequence
        // needs no statement-by-statement analysis.
        if (container is SqlBaseLoopBody loopBody && TSqlSetRowcountLoopUtils.TryConvertLoop(statements, loopBody, ctx))
            return;

        var instance = ctx.ItemInstance;

        for (int setIndex = 0; setIndex < statements.Count; setIndex++)
        {
            if (Unwrap(statements[setIndex]) is not TSqlSimpleSetStatement setStatement || !IsSetRowcount(setStatement))
                continue;

            if (IsZeroLimit(setStatement))
            {
                // SET ROWCOUNT 0 cancels a previously set limit, it is removed when the sequence holds other
                // statements.
                if (statements.Count > 1)
                    Decorations.SetShouldBeRemoved(setStatement, instance);
                continue;
            }

            // A SET ROWCOUNT directly followed by another one governs no statement.
            if (NextStatementIsSetRowcount(statements, setIndex))
            {
                Decorations.SetShouldBeRemoved(setStatement, instance);
                continue;
            }

            // A SET ROWCOUNT with nothing after it up to the next SET ROWCOUNT or the end of the
            // sequence governs nothing and is kept.
            if (!TryGetGovernedRegion(statements, setIndex, out var region, out var reachesEndOfSequence))
                continue;
            // When the governed statements reach the end of the sequence, an exit from the enclosing scope could
            // bypass it and so the limit is kept.
            if (reachesEndOfSequence && RegionEscapesEnclosingScope(container, setIndex, ctx))
                continue;

            // The order matters: the region and escape checks run before classification, so a
            // snapshot variable name is only taken for a SET ROWCOUNT that actually governs a
            // region.
            var kind = ClassifyLimit(setStatement, statements, setIndex, ctx);
            if (kind == RowLimitKind.Unknown)
                continue;

            var sourceLimit = setStatement.Argument.GetExpr();
            var targets = new List<ICompound>();
            // Every statement of the region must be accepted, not just some of them. One statement
            // that cannot carry the limit leaves the whole SET ROWCOUNT in place, and so does a
            // region with no SELECT to limit.
            if (!region.All(statement => TryCollectRegionTargets(statement, sourceLimit, ctx, targets)) || targets.Count == 0)
                continue;

            if (kind == RowLimitKind.Snapshot)
            {
                // The limit is copied to a variable where the SET ROWCOUNT is reached and the targets
                // reference that variable.
                var snapshotName = NextVariableName(SnapshotVariablePrefix, ctx);
                // The SET ROWCOUNT is not removed here; it becomes the point where the snapshot
                // variable gets its value.
                TSqlDecorations.SetRowcountSnapshotVariable(setStatement, snapshotName, instance);
                DecorateTargets(targets, BuildVariableReference(snapshotName), instance);
            }
            else
            {
                // A known limit is applied to each target as the same expression, so the SET
                // ROWCOUNT can be dropped afterwards.
                DecorateTargets(targets, sourceLimit, instance);
                Decorations.SetShouldBeRemoved(setStatement, instance);
            }
        }
    }

    /// <summary>
    /// Checks whether the node is a SET ROWCOUNT statement.
    /// </summary>
    public static bool IsSetRowcount(TSqlSimpleSetStatement node) => TSqlSimpleSetStatementUtils.IsOption(node, RowcountOption);

    /// <summary>
    /// Checks whether the SET ROWCOUNT statement cancels any previously set-up limit.
    /// </summary>
    public static bool IsZeroLimit(TSqlSimpleSetStatement node) =>
        TryGetLiteralLimit(node.Argument.GetExpr(), out var limit) && limit == 0;

    /// <summary>
    /// Checks whether the expression is the integer literal 1.
    /// </summary>
    public static bool IsLiteralLimitOne(SqlExpr expr) => TryGetLiteralLimit(expr, out var limit) && limit == 1;

    /// <summary>
    /// Tries to obtain the integer value of an Ast node, only numeric literals are obtainable this way.
    /// </summary>
    /// <returns>True if the limit is defined by a literal without sign holding an integer, returns false otherwise.</returns>
    public static bool TryGetLiteralLimit(SqlExpr expr, out int limit)
    {
        // The out value is 0 on every failing path, so callers must check the return value before
        // reading it.
        limit = 0;
        // A literal with an explicit sign, such as -5 or +5, is rejected even when it parses as an
        // integer.
        if (expr is not SqlLiteralExpr literal || literal is SqlSignedNumericLiteral { Sign.HasValue: true })
            return false;

        // Values outside the int range, or with a decimal part, fail to parse and count as not
        // literal.
        return int.TryParse(literal.GetValue(), out limit);
    }

    /// <summary>
    /// Obtains the name of the next rowcount limit variable, names never repeat inside a migration.
    /// </summary>
    public static string NextVariableName(string prefix, TSqlPreProcessContext ctx)
    {
        // The counter lives on the context, so it is shared by every sequence of the migration.
        // The first call with prefix ROWCOUNT_LIMIT_ yields ROWCOUNT_LIMIT_1, and the next yields
        // ROWCOUNT_LIMIT_2.
        ctx.RowcountVariableCounter += 1;
        return prefix + ctx.RowcountVariableCounter;
    }

    /// <summary>
    /// Creates a reference to the local variable with the specified name, the name is treated as a variable.
    /// </summary>
    public static SqlExpr BuildVariableReference(string name) =>
        SqlEmit.Instance.HostParameterName(SqlEmit.Instance.SingleNameExpr(name));

    /// <summary>
    /// Checks whether the node ends a single unit of flow, a procedure or function body, or the last batch
    /// of a script unit.
    /// </summary>
    public static bool IsScopeBoundary(IAst node, TSqlPreProcessContext ctx) =>
        node is TSqlRoutineBody || (node is TSqlsBatch batch && IsLastBatchOfUnit(batch, ctx));

    /// <summary>
    /// Tries to obtain the statement sequence owned by the node: script batches, procedure and function
    /// bodies, blocks and loop bodies.
    /// </summary>
    public static bool TryGetStatements(IAst node, out IReadOnlyList<ICompound> statements)
    {
        var sequence = node switch
        {
            TSqlsBatch batch => batch.Statements.OfType<ICompound>(),
            TSqlRoutineBody routineBody => routineBody.Statements.OfType<ICompound>(),
            SqlCompoundStat compound => compound.GetStatements().OfType<ICompound>(),
            SqlBaseLoopBody loopBody => loopBody.Statements.OfType<ICompound>(),
            _ => null
        };

        // Unsupported nodes give an empty list together with false, so the list is never null.
        statements = sequence?.ToList() ?? [];
        return sequence is not null;
    }

    /// <summary>
    /// Checks whether the statements are migrated to Snowflake Scripting inside a stored procedure.
    /// </summary>
    public static bool IsInsideScriptingProcedure(TSqlPreProcessContext ctx) =>
        ctx.ShouldMigrateToSnowScript && ctx.GetParents().HasOfType<SqlCreateProcedure>(ctx);

    /// <summary>
    /// Checks whether the select body can carry a rowcount limit: only set quantifiers and INTO as start
    /// options, only plain query clauses, and variable assignments only when migrating to Snowflake
    /// Scripting with a limit of 1.
    /// </summary>
    public static bool IsLimitableSelectBody(TSqlSelectBody node, SqlExpr limit, TSqlPreProcessContext ctx)
    {
        foreach (var startOption in node.StartOptions)
        {
            // Start options such as TOP are rejected, because they already bound the result.
            if (startOption is not (SqlSetQuantifier or SqlInto))
                return false;
        }

        foreach (var clause in node.SelectBodyClauses)
        {
            // OFFSET or FETCH in the ORDER BY already bounds the result, so a second limit cannot
            // be combined with it.
            if (clause is TSqlOrderBy orderBy && (orderBy.ResultOffset.HasValue || orderBy.Fetch.HasValue))
                return false;

            if (clause is not (SqlFromClause or SqlWhereClause or SqlGroupBy or SqlHavingClause or SqlOrderBy
                or SqlAsClause or TSqlOptionClause or SqlInto))
                return false;
        }

        foreach (var column in node.Columns)
        {
            // Assigning variables from a SELECT only keeps the same meaning under a limit of
            // exactly 1, and only when migrating to Snowflake Scripting.
            if (column is TSqlLocalVariableAssignExpression
                && (!ctx.ShouldMigrateToSnowScript || !IsLiteralLimitOne(limit)))
                return false;
        }

        return true;
    }

    #endregion Public Methods

    #region Private Methods

    private static RowLimitKind ClassifyLimit(
        TSqlSimpleSetStatement setStatement, IReadOnlyList<ICompound> statements, int setIndex, TSqlPreProcessContext ctx)
    {
        var limit = setStatement.Argument.GetExpr();
        // A literal limit of zero or less is never turned into a known limit. Zero is handled
        // earlier by the caller as a cancel.
        if (TryGetLiteralLimit(limit, out var literalLimit))
            return literalLimit > 0 ? RowLimitKind.Known : RowLimitKind.Unknown;

        if (limit is not TSqlAtNameExpr { Name: Atom nameToken } atName)
            return RowLimitKind.Unknown;

        // Global variables are all prefixed by @@, and so the tokens match on the prefix.
        var name = atName.GetName(NameFormat.Unquoted);
        // Tokens starting with @@ are global variables, whose value cannot be tied to a
        // declaration.
        if (string.IsNullOrEmpty(name) || nameToken.Text.StartsWith(GlobalVariablePrefix, StringComparison.OrdinalIgnoreCase))
            return RowLimitKind.Unknown;

        // A variable declared before the SET ROWCOUNT with a positive literal, whose name is only used by the
        // declaration and this reference, is limited in place as the values always match.
        if (IsDeclaredPositive(statements, setIndex, name) && CountVariableOccurrences(statements, name) == 2)
            return RowLimitKind.Known;

        // Any other variable only gets a snapshot inside a Snowflake Scripting procedure;
        // everywhere else the limit is left unknown.
        return IsInsideScriptingProcedure(ctx) ? RowLimitKind.Snapshot : RowLimitKind.Unknown;
    }

    private static bool IsDeclaredPositive(IReadOnlyList<ICompound> statements, int setIndex, string name)
    {
        var assignmentIndex = -1;
        for (int index = 0; index < statements.Count; index++)
        {
            foreach (var assignment in AssignmentsTo(statements[index], name))
            {
                var values = assignment.GetAssignedValues().ToList();
                // Every assignment to the name must be a single-value declaration placed before
                // the SET ROWCOUNT, holding a positive literal. Any other assignment fails the
                // whole check, even one that comes after it.
                if (assignment is not SqlLocalVariableDeclare
                    || index >= setIndex
                    || values.Count != 1
                    || !TryGetLiteralLimit(values[0], out var declaredLimit)
                    || declaredLimit <= 0)
                {
                    return false;
                }

                assignmentIndex = index;
            }
        }

        // A name that is never assigned in the sequence is not treated as declared.
        return assignmentIndex >= 0;
    }

    /// <summary>
    /// Obtains the local variable assignments that target the specified variable, alone or as part of a
    /// multi-assignment.
    /// </summary>
    private static IEnumerable<ISqlVariableAssignment> AssignmentsTo(ICompound statement, string name)
    {
        // Descendants do not include the statement itself, so a statement that is itself an
        // assignment is added in front.
        var assignments = statement.Descendants().OfType<ISqlVariableAssignment>();
        if (statement is ISqlVariableAssignment self)
            assignments = assignments.Prepend(self);

        return assignments.Where(assignment =>
            assignment.GetAssignedVariableNames().Any(assigned =>
                assigned.GetName(NameFormat.Unquoted).Equals(name, StringComparison.OrdinalIgnoreCase)));
    }

    private static int CountVariableOccurrences(IReadOnlyList<ICompound> statements, string name)
    {
        var occurrences = 0;
        foreach (var statement in statements)
        {
            foreach (var node in statement.Descendants())
            {
                // Names are compared case-insensitively in unquoted form, so @Limit and @LIMIT
                // count as the same variable.
                if (node is (TSqlAtName or TSqlAtNameExpr) and ISqlName sqlName
                    && sqlName.GetName(NameFormat.Unquoted).Equals(name, StringComparison.OrdinalIgnoreCase))
                    occurrences++;
            }
        }

        return occurrences;
    }

    /// <summary>
    /// Obtains the statements governed by the SET ROWCOUNT statement, the ones between it and the next SET
    /// ROWCOUNT statement, a flag in the out parameter reports whether those are the last statements of the
    /// owning sequence.
    /// </summary>
    private static bool TryGetGovernedRegion(
        IReadOnlyList<ICompound> statements, int setIndex, out List<ICompound> region, out bool reachesEndOfSequence)
    {
        region = [];
        // The flag stays true unless a later SET ROWCOUNT is found, and only such a statement ends
        // the region.
        reachesEndOfSequence = true;

        for (int index = setIndex + 1; index < statements.Count; index++)
        {
            var statement = Unwrap(statements[index]);
            if (statement is TSqlSimpleSetStatement nextSetStatement && IsSetRowcount(nextSetStatement))
            {
                reachesEndOfSequence = false;
                break;
            }

            region.Add(statement);
        }

        // An empty region returns false, which leaves the SET ROWCOUNT unchanged.
        return region.Count > 0;
    }

    /// <summary>
    /// Confirms that a statement of the governed region can carry the limit, variable declarations and
    /// assignments are accepted and the limitable SELECT statements are collected into the targets, any other
    /// kind of statement disqualifies the region.
    /// </summary>
    private static bool TryCollectRegionTargets(
        ICompound statement, SqlExpr limit, TSqlPreProcessContext ctx, List<ICompound> targets)
    {
        switch (statement)
        {
            case SqlDeclareStatement declare:
                return DeclaresOnlyLocalVariables(declare);
            case SqlLocalVariableDeclare or TSqlSetLocalVariableStatement:
                return true;
            // A SELECT that only assigns variables is skipped rather than limited, so its values
            // are not cut by the limit.
            case SqlSelect select when AssignsWithoutSource(select):
                return true;
            case SqlBaseIf ifStatement:
                // IF and ELSE IF branches and the ELSE are checked the same way, so every path is
                // required to be limitable.
                return BranchStatements(ifStatement).All(nested =>
                    nested is not null && TryCollectRegionTargets(Unwrap(nested), limit, ctx, targets));
            // A block with an exception handler is not descended into and falls through to the
            // target check, which rejects it.
            case SqlCompoundStat compound when !compound.Exception.HasValue:
                return compound.Statements.All(nested =>
                    nested is not null && TryCollectRegionTargets(Unwrap(nested), limit, ctx, targets));
        }

        return TryCollectLimitTarget(statement, limit, ctx, targets);
    }

    /// <summary>
    /// An IF with no ELSE IF and no ELSE yields only its own statements.
    /// </summary>
    private static IEnumerable<ISqlStatement> BranchStatements(SqlBaseIf ifStatement) =>
        ifStatement.Statements
            .Concat(ifStatement.ElseIf.SelectMany(elseIf => elseIf.Statements))
            .Concat(ifStatement.Else.HasValue ? ifStatement.Else.Value.Statements : Enumerable.Empty<ISqlStatement>());

    /// <summary>
    /// Only declarations of local variables like <c>DECLARE @Name varchar(10)</c> are accepted, any other
    /// declared item disqualifies the region.
    /// </summary>
    private static bool DeclaresOnlyLocalVariables(SqlDeclareStatement declare) =>
        declare.Value.HasValue && declare.Value.Value switch
        {
            SqlDeclarationItemCommaList commaList => commaList.List.Any() && commaList.List.All(item => item is SqlLocalVariableDeclare),
            SqlDeclarationItemList itemList => itemList.List.Any() && itemList.List.All(item => item.Item is SqlLocalVariableDeclare),
            _ => false
        };

    /// <summary>
    /// SELECT statements that only assign variables without querying any data are accepted in the region.
    /// </summary>
    private static bool AssignsWithoutSource(SqlSelect select) =>
        select.SelectBody is TSqlSelectBody selectBody && selectBody.FromClause is null
            && !selectBody.SelectBodyClauses.Any() && selectBody.Columns.Any()
            && selectBody.Columns.All(column => column is TSqlLocalVariableAssignExpression);

    private static void DecorateTargets(
        List<ICompound> targets, SqlExpr limit, IDecorable instance)
    {
        foreach (var target in targets)
        {
            // Only select bodies and set operations are given a limit; any other target is
            // ignored.
            switch (target)
            {
                case TSqlSelectBody selectBody:
                    TSqlDecorations.SetRowcountLimit(selectBody, limit, instance);
                    break;
                case SqlSetOperation setOperation:
                    TSqlDecorations.SetRowcountLimit(setOperation, limit, instance);
                    break;
            }
        }
    }

    /// <summary>
    /// Climbs the tree above the sequence looking for a way to leave it without passing by its end, a loop
    /// or a statement that follows in an enclosing sequence; reaching a scope boundary first means the
    /// region cannot escape.
    /// </summary>
    private static bool RegionEscapesEnclosingScope(IAst container, int setIndex, TSqlPreProcessContext ctx)
    {
        // When the sequence itself ends a routine or the last batch, leaving it ends execution, so
        // the limit cannot leak.
        if (IsScopeBoundary(container, ctx))
            return false;

        // In a loop body, a SET ROWCOUNT that is not the first statement runs again on the next
        // pass, after the region's end. Its limit would then apply to the statements before it.
        if (container is SqlBaseLoopBody && setIndex > 0)
            return true;

        var child = container;
        foreach (var parent in ctx.GetParents())
        {
            // The parent chain can start with the container itself, so that entry is skipped.
            if (ReferenceEquals(parent, child))
                continue;

            // An enclosing loop repeats the region, so the limit would carry over into the next
            // pass.
            if (parent is SqlBaseLoopBody)
                return true;

            // When the child is not the last statement of the enclosing sequence, execution continues after
            // the region.
            if (TryGetStatements(parent, out var siblings) && !IsLastStatement(siblings, child))
                return true;

            if (IsScopeBoundary(parent, ctx))
                return false;

            child = parent;
        }

        // Running out of parents without meeting a scope boundary is treated as an escape.
        return true;
    }

    private static bool IsInsideTryBody(IAst container, TSqlPreProcessContext ctx)
    {
        var child = container;
        foreach (var parent in ctx.GetParents())
        {
            if (ReferenceEquals(parent, child))
                continue;

            // Being inside the CATCH block does not count; only the TRY part of the statement
            // does.
            if (parent is TSqlTryCatchStatement tryCatch && !ContainsStatement(tryCatch.CatchStatement, child))
                return true;

            // The search stops at the routine body, so a TRY that encloses the routine is not
            // considered.
            if (parent is TSqlRoutineBody)
                return false;

            child = parent;
        }

        return false;
    }

    /// <summary>
    /// Checks whether the node is one of the statements, directly or wrapped by its termination.
    /// </summary>
    private static bool ContainsStatement(IEnumerable<ISqlStatement?> statements, IAst node) =>
        statements.Any(statement => statement is not null
            && (ReferenceEquals(statement, node) || ReferenceEquals(Unwrap(statement), node)));

    private static bool IsLastBatchOfUnit(TSqlsBatch batch, TSqlPreProcessContext ctx)
    {
        foreach (var parent in ctx.GetParents())
        {
            if (parent is TSqlsUnit unit)
            {
                var batches = unit.Batches.ToList();
                // A unit with no batches never makes a batch the last one.
                return batches.Count > 0 && ReferenceEquals(batches[^1], batch);
            }
        }

        return false;
    }

    private static bool IsLastStatement(IReadOnlyList<ICompound> statements, IAst node)
    {
        for (int index = 0; index < statements.Count; index++)
        {
            if (ReferenceEquals(statements[index], node) || ReferenceEquals(Unwrap(statements[index]), node))
                return index == statements.Count - 1;
        }

        // A node that is not in the list is treated as not last.
        return false;
    }

    #endregion Private Methods

    #region Limit Targets

    /// <summary>
    /// Collects the select body or set operation that a governed statement limits.
    /// </summary>
    private static bool TryCollectLimitTarget(
        ICompound statement, SqlExpr limit, TSqlPreProcessContext ctx, List<ICompound> targets)
    {
        switch (statement)
        {
            case SqlSelect { SelectBody: TSqlSelectBody selectBody } when IsLimitableSelectBody(selectBody, limit, ctx):
                targets.Add(selectBody);
                return true;
            // A WITH clause is looked through to its inner statement, so the limit lands on the
            // final query.
            case SqlWithCte withCte when withCte.Statement is { } inner:
                return TryCollectLimitTarget(Unwrap(inner), limit, ctx, targets);
            // A parenthesized query is only unwrapped inside a scripting procedure, and only when
            // it has no ordering or bounds of its own.
            case TSqlParenthesizedSelect { SetQuery: { } setQuery } parenthesized
                when !BoundsOrOrdersItsResult(parenthesized) && IsInsideScriptingProcedure(ctx):
                return TryCollectLimitTarget(setQuery, limit, ctx, targets);
            case SqlSetOperation setOperation:
                return TryCollectSetOperationTarget(setOperation, limit, ctx, targets);
            case SqlInsertStatement insertStatement
                when TryGetInsertSelectBody(insertStatement, out var selectBody) && IsLimitableSelectBody(selectBody, limit, ctx):
                targets.Add(selectBody);
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Collects the target of a set operation without bounds of its own: the last select when the operation
    /// is not ordered, or the whole operation when it is ordered and its last part is nested.
    /// </summary>
    private static bool TryCollectSetOperationTarget(
        SqlSetOperation setOperation, SqlExpr limit, TSqlPreProcessContext ctx, List<ICompound> targets)
    {
        // A set operation that already has an offset or fetch, whether on itself or in its ORDER
        // BY, has its own bounds, so it is not limited again.
        if (setOperation.ResultOffset.HasValue || setOperation.FetchFirstClause.HasValue
            || setOperation.OrderBy.Value is TSqlOrderBy { ResultOffset.HasValue: true }
            || setOperation.OrderBy.Value is TSqlOrderBy { Fetch.HasValue: true })
            return false;

        if (setOperation.Parts.LastOrDefault() is SqlSetOperationPart { Query: var lastQuery })
        {
            switch (lastQuery)
            {
                // Without an ORDER BY, the limit goes on the last select of the operation.
                case SqlSelect { SelectBody: TSqlSelectBody selectBody }
                    when !setOperation.OrderBy.HasValue && IsLimitableSelectBody(selectBody, limit, ctx):
                    targets.Add(selectBody);
                    return true;
                // With an ORDER BY and a nested last part, the whole operation is limited, but
                // only when the first query has no INTO.
                case SqlNestedQuery or TSqlParenthesizedSelect
                    when setOperation.OrderBy.Value is TSqlOrderBy && IsQueryWithoutInto(setOperation):
                    targets.Add(setOperation);
                    return true;
            }
        }

        return false;
    }

    private static bool IsQueryWithoutInto(SqlSetOperation setOperation)
    {
        IAst left = setOperation.Left;
        // The loop follows the leftmost operand down through nested set operations and parentheses
        // until it reaches a SELECT. Any other shape makes the check fail.
        while (left is not SqlSelect)
        {
            switch (left)
            {
                case SqlSetOperation innerSetOperation:
                    left = innerSetOperation.Left;
                    break;
                case TSqlParenthesizedSelect { SetQuery: { } setQuery }:
                    left = setQuery;
                    break;
                case SqlNestedQuery { Select: var nestedSelect }:
                    left = nestedSelect;
                    break;
                default:
                    return false;
            }
        }

        return left is SqlSelect select && !select.TryGetIntoClause(out _);
    }

    /// <summary>
    /// A parenthesized query that bounds or orders its own result caps the limit on its own.
    /// </summary>
    private static bool BoundsOrOrdersItsResult(TSqlParenthesizedSelect parenthesized) =>
        parenthesized.OrderBy.HasValue || parenthesized.ResultOffset.HasValue || parenthesized.FetchFirstClause.HasValue;

    private static bool TryGetInsertSelectBody(
        SqlInsertStatement insertStatement, [NotNullWhen(true)] out TSqlSelectBody? selectBody)
    {
        selectBody = null;
        // An INSERT with its own TOP, or with no query body, is not given the limit.
        if (insertStatement.Body is TSqlInsertBodyStatement { Top.HasValue: false, IntoBody: { InsertBody.HasValue: true } intoBody }
            && intoBody.InsertBody.Value is SqlInsertValuesSubQuery { QueryExpression: SqlSelect { SelectBody: TSqlSelectBody bodySelectBody } })
        {
            selectBody = bodySelectBody;
            return true;
        }

        return false;
    }

    #endregion Limit Targets

    private static bool NextStatementIsSetRowcount(IReadOnlyList<ICompound> statements, int setIndex) =>
        setIndex + 1 < statements.Count
        && Unwrap(statements[setIndex + 1]) is TSqlSimpleSetStatement setStatement && IsSetRowcount(setStatement);

    public static ICompound Unwrap(ICompound statement)
    {
        ICompound? inner = statement switch
        {
            ISqlStatementWithTermination withTermination => withTermination.GetStatement(),
            IScriptStatWithTermination scriptStatWithTermination => scriptStatWithTermination.GetStat(),
            _ => null
        };

        // Unwrapping repeats through every layer of termination. It stops when no inner statement
        // exists or when the statement returns itself, which prevents endless recursion.
        return inner is null || ReferenceEquals(inner, statement) ? statement : Unwrap(inner);
    }

    private enum RowLimitKind
    {
        /// <summary>
        /// Unknown leaves the SET ROWCOUNT in place, Known applies the limit expression directly,
        /// and Snapshot copies the value into a variable first.
        /// </summary>
        Unknown,
        Known,
        Snapshot
    }
}
