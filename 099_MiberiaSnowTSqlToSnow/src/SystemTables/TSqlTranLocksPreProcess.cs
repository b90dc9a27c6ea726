/*
 * Finds a statement containing a single table factor that TSqlTranLocksSupport.IsTranLocksFactor
 * accepts, used as the only table of a query filtered by RESOURCE_ASSOCIATED_ENTITY_ID =
 * OBJECT_ID('literal'), and attaches TSqlTranLocksDecorations marks for a later rewrite. Visit
 * runs its gates in a fixed order: the query and result shape (EXISTS or a lone MIN/MAX), the
 * allowed column references, the host statement kinds, the transaction statements that can run
 * before the read, and ownership by other lowerings. TryPlanReEvaluation and
 * TryPlanAssignmentDefault then choose a WHILE re-injection anchor, a split point in an IF/ELSE IF
 * chain or searched CASE assignment, or a default for an ELSE-less CASE assignment. A failed gate
 * returns before any mark is written. All helpers are static and read only the AST and the
 * context's parent chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    /// <summary>
    /// MEF export under the pre-process contract; Visit receives SqlStat nodes together with a
    /// TSqlPreProcessContext.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlTranLocksPreProcess : BaseSearchAstDelegate<SqlStat, TSqlPreProcessContext>
    {
        /// <summary>
        /// Passed to TSqlTranLocksSupport.IsTranLocksFactor to decide which factors count as the
        /// targeted system table; set once by the importing constructor.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructorAttribute]
        public TSqlTranLocksPreProcess(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override void Visit(SqlStat node, TSqlPreProcessContext ctx)
        {
            // Only statements in a statement sequence are considered: a TSqlStat wrapper, or a
            // node whose context parent is a TSqlsStat.
            if (!IsStatementSequenceElement(node, ctx))
            {
                return;
            }

            var references = node.DescendentCompounds(includeSelf: false)
                .OfType<SqlTableOrQueryFactor>()
                .Where(factor => TSqlTranLocksSupport.IsTranLocksFactor(factor, ctx.SymbolResolver, systemCatalogMapper))
                .ToList();
            // Zero matches means nothing to do, and two or more are left untouched.
            if (references.Count != 1)
            {
                return;
            }

            var tranLocks = references[0];
            // If a nested TSqlStat also encloses the factor, that inner statement's own visit
            // handles it, so only the innermost enclosing statement marks it.
            if (IsHandledByInnerStatement(node, tranLocks))
            {
                return;
            }

            // The read must be the only table in the single FROM of the innermost select body
            // containing it.
            var body = FindOwningSelectBody(node, tranLocks);
            if (body == null || !IsSoleTableFactor(body, tranLocks))
            {
                return;
            }

            // The outcome must not depend on how many matching rows exist.
            if (!IsMultiplicityInvariant(node, body))
            {
                return;
            }

            if (!TryGetObjectMatch(body, out var objectMatch, out var qualifiedObjectName))
            {
                return;
            }

            // Filled by TryValidateColumnSurface with each DB_NAME call over the database-id
            // column, and marked below with the same resource qualifier.
            var lockDatabaseCalls = new List<SqlFunctionExpr>();
            if (!TryValidateColumnSurface(body, objectMatch, lockDatabaseCalls))
            {
                return;
            }

            if (IsInsideDeferredDefinition(node, ctx))
            {
                return;
            }

            if (!HasNonLockingHost(node))
            {
                return;
            }

            // Rejects reads that can be preceded by a transaction-ending statement after BEGIN
            // TRANSACTION, or by any statement the scan cannot classify.
            if (!HasLockLifetimePreservingSpan(node, ctx))
            {
                return;
            }

            if (IsOwnedByStatementLowering(node, ctx))
            {
                return;
            }

            if (!TryPlanReEvaluation(node, tranLocks, body, ctx, out var reExecutionAnchor, out var splitStatement, out var splitArmIndex))
            {
                return;
            }

            // Runs after TryPlanReEvaluation because it needs splitStatement: a default is only
            // returned when no split was planned.
            if (!TryPlanAssignmentDefault(node, body, splitStatement, ctx, out var defaultedAssignment))
            {
                return;
            }

            // From here on only marks are written, all keyed by ctx.ItemInstance; the qualifier
            // read from the factor is copied to the object match and to every recorded DB_NAME
            // call.
            var resourceQualifier = TSqlTranLocksSupport.GetFactorQualifier(tranLocks);
            TSqlTranLocksDecorations.MarkTranLocksReroute(tranLocks, ctx.ItemInstance);
            TSqlTranLocksDecorations.MarkTranLocksObjectMatch(objectMatch, ctx.ItemInstance, qualifiedObjectName);
            TSqlTranLocksDecorations.MarkTranLocksResourceQualifier(objectMatch, ctx.ItemInstance, resourceQualifier);
            foreach (var lockDatabaseCall in lockDatabaseCalls)
            {
                TSqlTranLocksDecorations.MarkTranLocksLockDatabase(lockDatabaseCall, ctx.ItemInstance, resourceQualifier);
            }

            // Without a split the whole statement gets the show-injection mark; with a split the
            // owning chain is marked with the arm index at which it is divided.
            if (splitStatement == null)
            {
                TSqlTranLocksDecorations.MarkTranLocksShowInjection(node, ctx.ItemInstance);
            }
            else
            {
                TSqlTranLocksDecorations.MarkTranLocksBranchSplit(splitStatement, ctx.ItemInstance, splitArmIndex);
            }

            if (reExecutionAnchor != null)
            {
                TSqlTranLocksDecorations.MarkTranLocksShowReinjection(reExecutionAnchor, ctx.ItemInstance);
            }

            if (defaultedAssignment != null)
            {
                TSqlTranLocksDecorations.MarkTranLocksAssignmentDefault(defaultedAssignment, ctx.ItemInstance);
            }
        }

        /// <summary>
        /// Returns true with no output when the read is not under an ELSE-less searched CASE
        /// assigned to a variable. When it is, the migration must target Snow Script,
        /// TryGetSearchedCaseAssignment must accept the assignment, and the assignment must be the
        /// sequenced statement itself rather than one nested deeper; otherwise false.
        /// </summary>
        private static bool TryPlanAssignmentDefault(
            SqlStat node,
            SqlSelectBody body,
            SqlStat? splitStatement,
            TSqlPreProcessContext ctx,
            out SqlStat? defaultedAssignment)
        {
            defaultedAssignment = null;
            var assignment = FindOwningElselessCaseAssignment(node, body);
            if (assignment == null)
            {
                return true;
            }

            if (!ctx.ShouldMigrateToSnowScript
                || !TSqlTranLocksBranchSplitter.TryGetSearchedCaseAssignment(assignment, out _)
                || assignment != GetSequencedStatement(node))
            {
                return false;
            }

            // With a split planned the assignment is still accepted but not returned, so Visit
            // writes no default mark.
            if (splitStatement == null)
            {
                defaultedAssignment = assignment;
            }

            return true;
        }

        private static SqlStat? FindOwningElselessCaseAssignment(SqlStat node, SqlSelectBody body)
        {
            // Candidates are the nested SET @variable statements, with the sequenced statement
            // itself inserted first so it is tested before them.
            var assignments = node.DescendentCompounds(includeSelf: false).OfType<TSqlSetLocalVariableStatement>().ToList();
            if (GetSequencedStatement(node) is TSqlSetLocalVariableStatement self)
            {
                assignments.Insert(0, self);
            }

            foreach (var candidate in assignments)
            {
                // A candidate qualifies when NeedsSynthesizedDefault accepts it and its assigned
                // expression contains the read's select body.
                if (TSqlTranLocksBranchSplitter.NeedsSynthesizedDefault(candidate) && candidate.Expr.Value.DescendentCompounds(includeSelf: false).Any(descendant => descendant == body))
                {
                    return candidate;
                }
            }

            return null;
        }

        private static bool IsStatementSequenceElement(SqlStat node, TSqlPreProcessContext ctx)
        {
            return node is TSqlStat || ctx.Parent is TSqlsStat;
        }

        /// <summary>
        /// True when some TSqlStat strictly inside node also encloses the factor.
        /// </summary>
        private static bool IsHandledByInnerStatement(SqlStat node, SqlTableOrQueryFactor factor)
        {
            return node.DescendentCompounds(includeSelf: false)
                .OfType<TSqlStat>()
                .Any(inner => inner != node
                    && inner.DescendentCompounds(includeSelf: false).Any(descendant => descendant == factor));
        }

        private static SqlSelectBody? FindOwningSelectBody(SqlStat node, SqlTableOrQueryFactor factor)
        {
            var candidates = node.DescendentCompounds(includeSelf: false)
                .OfType<SqlSelectBody>()
                .Where(body => body.DescendentCompounds(includeSelf: false).Any(descendant => descendant == factor))
                .ToList();

            // Among the bodies containing the factor, returns one that contains no other such
            // body, i.e. the innermost; null when none contains it.
            return candidates.FirstOrDefault(body => !candidates.Any(other =>
                other != body && body.DescendentCompounds(includeSelf: false).Any(descendant => descendant == other)));
        }

        /// <summary>
        /// Requires exactly one FROM clause whose only SqlTableFactor is the read's factor; a
        /// second table factor in that FROM, as in a join, fails.
        /// </summary>
        private static bool IsSoleTableFactor(SqlSelectBody body, SqlTableOrQueryFactor factor)
        {
            var fromClauses = body.SelectBodyClauses.OfType<SqlFromClause>().ToList();
            if (fromClauses.Count != 1)
            {
                return false;
            }

            var factors = fromClauses[0].DescendentCompounds(includeSelf: false).OfType<SqlTableFactor>().ToList();
            return factors.Count == 1 && factors[0] == factor;
        }

        private static bool IsMultiplicityInvariant(SqlStat node, SqlSelectBody body)
        {
            if (!HasMultiplicityInvariantRowSet(node, body))
            {
                return false;
            }

            // When the body sits anywhere under an EXISTS predicate, the row count cannot change
            // the result, so the column list is not examined.
            if (node.DescendentCompounds(includeSelf: false)
                .OfType<SqlExistsPredicate>()
                .Any(exists => exists.DescendentCompounds(includeSelf: false).Any(descendant => descendant == body)))
            {
                return true;
            }

            var columns = body.Columns.ToList();
            return columns.Count == 1
                && GetReducedExpression(columns[0]) is SqlFunctionExpr aggregate
                && IsExtremumAggregate(aggregate);
        }

        /// <summary>
        /// The body itself may hold only FROM and WHERE clauses, must not feed a FROM, WITH element
        /// or USING as a row source, and no query between it and the statement may filter or shape
        /// rows.
        /// </summary>
        private static bool HasMultiplicityInvariantRowSet(SqlStat node, SqlSelectBody body)
        {
            if (body.SelectBodyClauses.Any(clause => clause is not SqlFromClause and not SqlWhereClause))
            {
                return false;
            }

            if (IsRowSetReadableAsTable(node, body))
            {
                return false;
            }

            // Each descendant of node that contains body is one of the body's ancestors inside
            // this statement; the body itself is skipped.
            foreach (var enclosing in node.DescendentCompounds(includeSelf: false))
            {
                if (enclosing == body
                    || !enclosing.DescendentCompounds(includeSelf: false)
                        .Any(descendant => descendant == body))
                {
                    continue;
                }

                // An enclosing body with GROUP BY, HAVING, QUALIFY, WINDOW or any OFFSET, FETCH
                // FIRST or LIMIT would make the result depend on row counts.
                if (enclosing is SqlSelectBody enclosingBody
                    && enclosingBody.SelectBodyClauses.Any(IsRowSetFilteringClause))
                {
                    return false;
                }

                // A plain SqlSelect without OFFSET and FETCH FIRST is passed through; any other
                // set query rejects.
                if (enclosing is SqlSetQuery setQuery)
                {
                    if (setQuery is SqlSelect && !setQuery.ResultOffset.HasValue && !setQuery.FetchFirstClause.HasValue)
                    {
                        continue;
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True when a FROM clause, WITH element or USING inside node encloses the body, i.e. its
        /// rows are consumed as a table.
        /// </summary>
        private static bool IsRowSetReadableAsTable(SqlStat node, SqlSelectBody body)
        {
            foreach (var enclosing in node.DescendentCompounds(includeSelf: false))
            {
                if (enclosing == body
                    || !enclosing.DescendentCompounds(includeSelf: false)
                        .Any(descendant => descendant == body))
                {
                    continue;
                }

                if (enclosing is SqlFromClause or SqlWithElement or SqlUsing)
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsRowSetFilteringClause(SqlSelectBodyClause clause)
        {
            // Direct clause kinds are tested first; otherwise the clause's subtree is searched for
            // OFFSET, FETCH FIRST or LIMIT.
            return clause is SqlGroupBy or SqlHavingClause or SqlQualify or SqlWindowClause
                || clause.DescendentCompounds(includeSelf: false).Any(descendant =>
                    descendant is SqlResultOffsetClause or SqlFetchFirstClause or SqlLimitClause);
        }

        private static SqlExpr GetReducedExpression(SqlExpr column)
        {
            var expression = column;
            if (expression is SqlExprAliasBase alias)
            {
                expression = alias.Expr;
            }

            if (expression is TSqlLocalVariableAssignExpression assignment)
            {
                expression = assignment.Expression;
            }

            return expression;
        }

        private static bool IsExtremumAggregate(SqlFunctionExpr function)
        {
            // Comparison ignores case; a call whose name cannot be read yields null and fails.
            var functionName = FunctionArgumentUtils.GetFunctionName(function, NameFormat.Return)?.ToUpperInvariant();
            return functionName == "MIN" || functionName == "MAX";
        }

        /// <summary>
        /// Succeeds only when the body has one WHERE clause whose whole condition is a single
        /// equality between the entity-id column and OBJECT_ID of one literal, in either order;
        /// conjunctions or extra predicates fail, as does a literal that TryNormalizeObjectName
        /// rejects.
        /// </summary>
        private static bool TryGetObjectMatch(SqlSelectBody body, out SqlEql objectMatch, out string qualifiedObjectName)
        {
            objectMatch = default!;
            qualifiedObjectName = default!;

            var whereClauses = body.SelectBodyClauses.OfType<SqlWhereClause>().ToList();
            if (whereClauses.Count != 1 || whereClauses[0].Condition is not SqlEql equality)
            {
                return false;
            }

            if (!TryGetEntityIdAndObjectId(equality, out var objectId))
            {
                return false;
            }

            // OBJECT_ID must take exactly one argument whose expression is a literal with non-null
            // text; a variable or a second argument fails.
            var objectIdArguments = objectId.ArgumentList?.Arguments?.ToList();
            if (objectIdArguments?.Count != 1
                || objectIdArguments[0].GetExpr() is not SqlLiteralExpr { Literal.Text: { } objectLiteral })
            {
                return false;
            }

            if (!TSqlTranLocksSupport.TryNormalizeObjectName(objectLiteral, out var normalizedName))
            {
                return false;
            }

            objectMatch = equality;
            qualifiedObjectName = normalizedName;
            return true;
        }

        /// <summary>
        /// Tries column = call first, then call = column.
        /// </summary>
        private static bool TryGetEntityIdAndObjectId(SqlEql equality, out SqlFunctionExpr objectId)
        {
            objectId = null!;
            if (IsEntityIdColumn(equality.Left) && IsObjectIdCall(equality.Right, out objectId))
            {
                return true;
            }

            return IsEntityIdColumn(equality.Right) && IsObjectIdCall(equality.Left, out objectId);
        }

        private static bool IsEntityIdColumn(SqlExpr expr)
        {
            return expr is SqlExprName name
                && TSqlTranLocksSupport.GetColumnName(name) == "RESOURCE_ASSOCIATED_ENTITY_ID";
        }

        /// <summary>
        /// objectId is set to any function call before its name is checked; callers read it only
        /// when this returns true.
        /// </summary>
        private static bool IsObjectIdCall(SqlExpr expr, out SqlFunctionExpr objectId)
        {
            if (expr is SqlFunctionExpr function)
            {
                objectId = function;
                return FunctionArgumentUtils.GetFunctionName(objectId, NameFormat.Return)?.ToUpperInvariant()
                    == "OBJECT_ID";
            }

            objectId = null!;
            return false;
        }

        /// <summary>
        /// Fails when any name in the body falls outside the permitted set: entity-id columns
        /// inside the object match, the database-id column inside a single-argument DB_NAME, names
        /// inside FROM, names of called functions, and @-names. Example: SELECT MAX(other_col) ...
        /// fails because other_col is none of these.
        /// </summary>
        private static bool TryValidateColumnSurface(
            SqlSelectBody body,
            SqlEql objectMatch,
            List<SqlFunctionExpr> lockDatabaseCalls)
        {
            var lockDatabaseColumns = new HashSet<ICompound>();
            // Every single-argument DB_NAME must take the database-id column, or the whole check
            // fails; calls with zero or several arguments are neither recorded nor rejected here.
            foreach (var function in body.DescendentCompounds(includeSelf: false).OfType<SqlFunctionExpr>())
            {
                if (FunctionArgumentUtils.GetFunctionName(function, NameFormat.Return)?.ToUpperInvariant()
                    != "DB_NAME")
                {
                    continue;
                }

                var arguments = function.ArgumentList?.Arguments?.ToList();
                if (arguments?.Count != 1)
                {
                    continue;
                }

                if (arguments[0].GetExpr() is not SqlExprName { } databaseColumn
                    || TSqlTranLocksSupport.GetColumnName(databaseColumn) != "RESOURCE_DATABASE_ID")
                {
                    return false;
                }

                // The column and its parts are accepted by identity, and the call is recorded for
                // marking.
                AddWithDescendants(lockDatabaseColumns, databaseColumn);
                lockDatabaseCalls.Add(function);
            }

            var acceptedColumns = new HashSet<ICompound>();
            // Only entity-id columns under the object match are accepted; the same column
            // elsewhere, such as in the select list, still fails.
            foreach (var entityIdColumn in objectMatch.DescendentCompounds(includeSelf: false)
                .OfType<SqlExprName>()
                .Where(IsEntityIdColumn))
            {
                AddWithDescendants(acceptedColumns, entityIdColumn);
            }

            // Names inside FROM, including the table factor's own name parts, are exempt.
            var fromFactorNames = new HashSet<ICompound>(body.SelectBodyClauses.OfType<SqlFromClause>()
                .SelectMany(from => from.DescendentCompounds(includeSelf: false))
                .OfType<SqlExprName>());

            foreach (var name in body.DescendentCompounds(includeSelf: false).OfType<SqlExprName>())
            {
                if (!acceptedColumns.Contains(name)
                    && !lockDatabaseColumns.Contains(name)
                    && !fromFactorNames.Contains(name)
                    && !IsFunctionName(body, name)
                    && name is not TSqlAtNameExpr)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the name and every compound under it, so the nested parts of a multi-part name are
        /// accepted too.
        /// </summary>
        private static void AddWithDescendants(HashSet<ICompound> accepted, SqlExprName name)
        {
            accepted.Add(name);
            foreach (var descendant in name.DescendentCompounds(includeSelf: false))
            {
                accepted.Add(descendant);
            }
        }

        /// <summary>
        /// Matches the name node of a function call in the body, which lets identifiers such as
        /// DB_NAME, OBJECT_ID, MIN and MAX pass the surface check.
        /// </summary>
        private static bool IsFunctionName(SqlSelectBody body, SqlExprName name)
        {
            return body.DescendentCompounds(includeSelf: false)
                .OfType<SqlFunctionExpr>()
                .Any(function => function.Name == name);
        }

        private static bool HasNonLockingHost(SqlStat node)
        {
            var statement = GetSequencedStatement(node);
            // The sequenced statement and every statement nested in it must be a non-locking kind.
            return statement.DescendentCompounds(includeSelf: false).OfType<SqlStat>().Append(statement).All(IsNonLockingStatementKind);
        }

        private static bool IsNonLockingStatementKind(SqlStat statement)
        {
            return statement is TSqlStat
                || statement is SqlSelect select && !select.TryGetIntoClause(out _)
                || statement is SqlBaseIf or SqlWhile or SqlCompoundStat or TSqlSetLocalVariableStatement or SqlFlowInterruptionStatement;
        }

        private static bool IsOwnedByStatementLowering(SqlStat node, TSqlPreProcessContext ctx)
        {
            var statement = GetSequencedStatement(node);
            // Declarations, cursor statements, RETURN and INSERT are left to their own lowerings.
            if (statement is SqlDeclareStatement or SqlCursorDeclare or TSqlSetCursor or TSqlFetchStatement
                or SqlReturnStatement or SqlInsertStatement)
            {
                return true;
            }

            // A cursor declaration, SET cursor or FETCH anywhere under the statement also hands it
            // over.
            if (node.DescendentCompounds(includeSelf: false).Any(descendant =>
                    descendant is SqlCursorDeclare or TSqlSetCursor or TSqlFetchStatement))
            {
                return true;
            }

            return statement is SqlSelect select && IsBlockResultSetQuery(select, ctx);
        }

        /// <summary>
        /// True for a SELECT that returns a result set from a top-level anonymous block, outside
        /// procedures and dynamic SQL, with no variable-assigning columns and no INTO clause.
        /// </summary>
        private static bool IsBlockResultSetQuery(SqlSelect select, TSqlPreProcessContext ctx)
        {
            var body = select.SelectBody;
            return ctx.NeedsAnonymousBlock
                && !ctx.IsInsideProcedure
                && !ctx.DynamicSqlBlock.IsInside
                && body != null
                && !body.Columns.Any(column => column is TSqlLocalVariableAssignExpression)
                && !body.SelectBodyClauses.Any(clause => clause is SqlInto);
        }

        /// <summary>
        /// Statements that create views, functions or triggers, or sit under one in the context's
        /// parent chain, are not rewritten.
        /// </summary>
        private static bool IsInsideDeferredDefinition(SqlStat node, TSqlPreProcessContext ctx)
        {
            var statement = GetSequencedStatement(node);
            if (statement is SqlCreateView or SqlCreateFunction or SqlCreateTrigger)
            {
                return true;
            }

            var parents = ctx.GetParents();
            return parents.HasOfType<SqlCreateView>(ctx)
                || parents.HasOfType<SqlCreateFunction>(ctx)
                || parents.HasOfType<SqlCreateTrigger>(ctx);
        }

        /// <summary>
        /// Decides how queries that run before the read are handled. A WHILE whose condition holds
        /// the read yields a re-injection anchor; other queries earlier in an IF chain or CASE
        /// yield a split at the read's arm. Returns false when neither plan fits.
        /// </summary>
        private static bool TryPlanReEvaluation(
            SqlStat node,
            SqlTableOrQueryFactor factor,
            SqlSelectBody body,
            TSqlPreProcessContext ctx,
            out SqlStat? reExecutionAnchor,
            out SqlStat? splitStatement,
            out int splitArmIndex)
        {
            reExecutionAnchor = null;
            splitStatement = null;
            splitArmIndex = -1;
            var statement = GetSequencedStatement(node);
            SqlBaseLoopBody? coveredBody = null;
            if (statement is ISqlLoopStatement)
            {
                // Of the loop kinds, only a WHILE whose condition contains the read and whose body
                // is a BEGIN...END block is accepted.
                if (statement is not SqlWhile loop
                    || !loop.Condition.DescendentCompounds(includeSelf: false).Any(descendant => descendant == factor)
                    || loop.Body is not SqlWhileBeginEndBody beginEndBody)
                {
                    return false;
                }

                var loopStatements = beginEndBody.Statements.ToList();
                // The body's last statement must be a TSqlStat; it becomes the anchor Visit marks
                // for re-injection.
                if (loopStatements.Count == 0 || loopStatements[^1] is not TSqlStat tail)
                {
                    return false;
                }

                // A GOTO anywhere in the body, or any flow interruption other than CONTINUE, could
                // leave before the last statement runs, so the loop is rejected.
                if (SkipsTrailingStatement(beginEndBody))
                {
                    return false;
                }

                reExecutionAnchor = tail;
                coveredBody = beginEndBody;
            }

            // conditions lists the IF/ELSE IF or CASE WHEN arms in evaluation order; readArm is
            // the arm holding the read, or -1 when the read lies in no arm, as inside a WHILE
            // condition.
            var conditions = GetOrderedBranchConditions(statement);
            var readArm = IndexOfConditionContaining(conditions, body);
            var uncoveredBodies = FindQueriesEvaluatedBeforeTheRead(node, body, coveredBody, conditions, readArm);
            // No other query runs before the read, so no split is needed.
            if (uncoveredBodies.Count == 0)
            {
                return true;
            }

            // Uncovered queries are rejected inside a loop, or when the read is in the first arm
            // or in no arm, since no earlier arm exists to split off; the anchor is cleared so no
            // partial plan leaks out.
            if (coveredBody != null || readArm < 1)
            {
                reExecutionAnchor = null;
                return false;
            }

            // Every uncovered query must sit in an arm strictly before the read's arm; one in the
            // read's arm, in a branch body, or outside the arms fails. Example: IF EXISTS(q1) ...
            // ELSE IF EXISTS(read) gives readArm 1 with q1 in arm 0, so the chain is split at 1.
            if (!uncoveredBodies.All(other =>
                    {
                        var armIndex = IndexOfConditionContaining(conditions, other);
                        return armIndex >= 0 && armIndex < readArm;
                    })
                || !IsSplittableChain(statement, readArm, ctx))
            {
                reExecutionAnchor = null;
                return false;
            }

            splitStatement = statement;
            splitArmIndex = readArm;
            return true;
        }

        /// <summary>
        /// Splitting needs Snow Script output. For an IF chain readArm must be at most its own ELSE
        /// IF count (arm 0 is the IF, 1..Count its ELSE IFs), so an arm flattened from a nested IF
        /// in the ELSE is refused; any other statement is left to IsSplittableAssignment.
        /// </summary>
        private static bool IsSplittableChain(SqlStat statement, int readArm, TSqlPreProcessContext ctx)
        {
            if (!ctx.ShouldMigrateToSnowScript)
            {
                return false;
            }

            return statement is SqlBaseIf chain
                ? readArm <= chain.ElseIf.Count
                : TSqlTranLocksBranchSplitter.IsSplittableAssignment(statement);
        }

        /// <summary>
        /// Returns the select bodies of the statement, other than the read, those inside or
        /// enclosing it, and those in the covered loop body, that lie in an arm at or before
        /// readArm or in no arm (index -1). With readArm -1 every remaining body counts.
        /// </summary>
        private static List<SqlSelectBody> FindQueriesEvaluatedBeforeTheRead(
            SqlStat node,
            SqlSelectBody body,
            SqlBaseLoopBody? coveredBody,
            List<SqlExpr> conditions,
            int readArm)
        {
            var uncoveredBodies = new List<SqlSelectBody>();
            var readSubtree = new HashSet<ICompound>(body.DescendentCompounds(includeSelf: false)) { body };
            var coveredSubtree = coveredBody == null
                ? new HashSet<ICompound>()
                : new HashSet<ICompound>(coveredBody.DescendentCompounds(includeSelf: false));
            foreach (var other in node.DescendentCompounds(includeSelf: false).OfType<SqlSelectBody>())
            {
                if (readSubtree.Contains(other) || coveredSubtree.Contains(other))
                {
                    continue;
                }

                // Bodies that enclose the read are part of the same evaluation and are skipped.
                if (other.DescendentCompounds(includeSelf: false).Any(descendant => descendant == body))
                {
                    continue;
                }

                if (readArm < 0 || IndexOfConditionContaining(conditions, other) <= readArm)
                {
                    uncoveredBodies.Add(other);
                }
            }

            return uncoveredBodies;
        }

        private static List<SqlExpr> GetOrderedBranchConditions(SqlStat statement)
        {
            var conditions = new List<SqlExpr>();
            // A searched CASE assignment yields its WHEN conditions in order; its ELSE adds
            // nothing.
            if (TSqlTranLocksBranchSplitter.TryGetSearchedCaseAssignment(statement, out var searchedCase))
            {
                foreach (var arm in searchedCase.CaseOption.OfType<SqlCaseWhen>())
                {
                    conditions.Add(arm.Condition);
                }

                return conditions;
            }

            // Walks an IF chain, then continues into an ELSE holding exactly one statement,
            // unwrapping a TSqlStat. Example: IF a ... ELSE IF b ... ELSE, with IF c ... as the
            // single ELSE statement, yields [a, b, c].
            var current = statement;
            while (current is SqlBaseIf chain)
            {
                conditions.Add(chain.ConditionalExpression);
                foreach (var elseIf in chain.ElseIf)
                {
                    conditions.Add(elseIf.ConditionalExpression);
                }

                if (!chain.Else.HasValue)
                {
                    break;
                }

                var finalStatements = chain.Else.Value.Statements.ToList();
                if (finalStatements.Count != 1 || finalStatements[0] is not SqlStat lowered)
                {
                    break;
                }

                current = GetSequencedStatement(lowered);
            }

            return conditions;
        }

        /// <summary>
        /// Returns the first arm equal to or containing node, or -1.
        /// </summary>
        private static int IndexOfConditionContaining(List<SqlExpr> conditions, ICompound node)
        {
            for (var index = 0; index < conditions.Count; index++)
            {
                if (conditions[index] == node
                    || conditions[index].DescendentCompounds(includeSelf: false).Any(descendant => descendant == node))
                {
                    return index;
                }
            }

            return -1;
        }

        private static bool SkipsTrailingStatement(SqlBaseLoopBody body)
        {
            if (!body.DescendentCompounds(includeSelf: false).OfType<SqlGoto>().Any())
            {
                return body.DescendentCompounds(includeSelf: false).OfType<SqlFlowInterruptionStatement>()
                    .Any(interruption => interruption.Action.Kind != Miberia.AnsiSql.AST.Keyword.Continue);
            }

            return true;
        }

        /// <summary>
        /// Scans the statements that can run before the read, in order. An ending statement before
        /// any BEGIN TRANSACTION is allowed, but after one has been seen any ending statement
        /// fails, and an opaque statement fails anywhere. Example: [CREATE TABLE, BEGIN TRAN,
        /// SELECT] passes; [BEGIN TRAN, COMMIT] fails.
        /// </summary>
        private static bool HasLockLifetimePreservingSpan(SqlStat node, TSqlPreProcessContext ctx)
        {
            if (!TryCollectSpanBeforeTheRead(node, ctx, out var span))
            {
                return false;
            }

            var transactionOpen = false;
            foreach (var statement in span)
            {
                var effect = ClassifyTransactionEffect(statement);
                if (effect == TransactionEffect.Neutral)
                {
                    continue;
                }

                if (effect == TransactionEffect.Opens)
                {
                    // The open flag is never cleared, so a later ending statement always fails.
                    transactionOpen = true;
                    continue;
                }

                if (effect == TransactionEffect.Opaque || transactionOpen)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Climbs ctx.GetParents() expecting the nearest parent first, recording each
        /// statement-list container with the position of the child on the path, until the
        /// TSqlsUnit's batch list is reached. Wrappers, loop statements and an IF above its own
        /// ELSE IF or ELSE pass through without a level; any other parent, a child missing from its
        /// list, or running out of parents fails.
        /// </summary>
        private static bool TryCollectSpanBeforeTheRead(SqlStat node, TSqlPreProcessContext ctx, out List<SqlStat> span)
        {
            var levels = new List<SpanLevel>();
            IAst child = node;
            span = null!;

            var parents = ctx.GetParents();
            for (var index = 0; index < parents.Count; index++)
            {
                var parent = parents[index];
                if (parent is TSqlsUnit unit)
                {
                    var inUnitIndex = IndexOfChild(unit.Batches, child);
                    if (inUnitIndex < 0)
                    {
                        return false;
                    }

                    levels.Add(new SpanLevel(unit.Batches.Cast<IAst>().ToList(), inUnitIndex, isLoopBody: false));
                    span = FlattenLevels(levels, node);
                    return true;
                }

                if (TryGetStatementList(parent, out var statements)
                    && IndexOfChild(statements!, child) is { } position
                    && position >= 0)
                {
                    levels.Add(new SpanLevel(statements!, position, parent is SqlBaseLoopBody));
                    child = parent;
                    continue;
                }

                if (IsTransparentToStatementPosition(parent, child))
                {
                    child = parent;
                    continue;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// levels run innermost first, so innermostLoop ends at the highest index holding a loop
        /// body, the outermost loop; that level and every level inside it are taken whole, since a
        /// later iteration can run all of them before the read. The result is reversed to put outer
        /// statements first.
        /// </summary>
        private static List<SqlStat> FlattenLevels(List<SpanLevel> levels, SqlStat read)
        {
            var innermostLoop = -1;
            for (var index = 0; index < levels.Count; index++)
            {
                if (levels[index].IsLoopBody)
                {
                    innermostLoop = index;
                }
            }

            var areas = new List<List<SqlStat>>();
            for (var index = 0; index < levels.Count; index++)
            {
                areas.Add(FlattenLevel(levels[index], index <= innermostLoop, read));
            }

            areas.Reverse();
            return areas.SelectMany(level => level).ToList();
        }

        /// <summary>
        /// Takes the statements before Position, or all of them, each followed by its nested
        /// statements; entries that are not ICompound are skipped. When all are taken, the read and
        /// everything under it are removed by identity.
        /// </summary>
        private static List<SqlStat> FlattenLevel(SpanLevel level, bool everythingCanPrecedeTheRead, SqlStat read)
        {
            var span = new List<SqlStat>();
            var preceding = everythingCanPrecedeTheRead ? level.Statements.Count : level.Position;
            for (var index = 0; index < preceding; index++)
            {
                if (level.Statements[index] is not ICompound whole)
                {
                    continue;
                }

                if (whole is SqlStat statement)
                {
                    span.Add(statement);
                }

                span.AddRange(whole.DescendentCompounds(includeSelf: false).OfType<SqlStat>());
            }

            if (everythingCanPrecedeTheRead)
            {
                var own = SubtreeOf(read);
                span.RemoveAll(statement => own.Contains(statement));
            }

            return span;
        }

        /// <summary>
        /// Reference equality keeps structurally equal nodes elsewhere distinct.
        /// </summary>
        private static HashSet<object> SubtreeOf(IAst node)
        {
            var subtree = new HashSet<object>(ReferenceEqualityComparer.Instance) { node };
            if (node is ICompound compound)
            {
                foreach (var descendant in compound.DescendentCompounds(includeSelf: false))
                {
                    subtree.Add(descendant);
                }
            }

            return subtree;
        }

        /// <summary>
        /// Maps each container kind to its direct statement list; any other parent gives null.
        /// </summary>
        private static bool TryGetStatementList(ICompound parent, out List<IAst>? statements)
        {
            statements = parent switch
            {
                TSqlsBatch batch => batch.Statements.Cast<IAst>().ToList(),
                SqlCompoundStat block => block.Statements.Cast<IAst>().ToList(),
                SqlBaseIf chain => chain.Statements.Cast<IAst>().ToList(),
                SqlElseIf elseIf => elseIf.Statements.Cast<IAst>().ToList(),
                SqlElse final => final.Statements.Cast<IAst>().ToList(),
                SqlBaseLoopBody loop => loop.Statements.Cast<IAst>().ToList(),
                _ => null
            };

            return statements != null;
        }

        private static bool IsTransparentToStatementPosition(ICompound parent, IAst child)
        {
            if (parent is TSqlStat or TSqlsStat or ISqlLoopStatement)
            {
                return true;
            }

            // The pattern reads child is (SqlElseIf or SqlElse), so an IF is passed through only
            // above its own ELSE IF and ELSE parts.
            return parent is SqlBaseIf && child is SqlElseIf or SqlElse;
        }

        /// <summary>
        /// Position by reference identity, or -1.
        /// </summary>
        private static int IndexOfChild(IEnumerable<IAst> statements, IAst child)
        {
            var index = 0;
            foreach (var statement in statements)
            {
                if (ReferenceEquals(statement, child))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        private static TransactionEffect ClassifyTransactionEffect(SqlStat statement)
        {
            if (statement is TSqlBeginTransaction)
            {
                return TransactionEffect.Opens;
            }

            if (statement is TSqlTransaction or ISqlDdl or SqlTruncateTableStatement)
            {
                return TransactionEffect.Ends;
            }

            if (statement is SqlSelect select)
            {
                return select.TryGetIntoClause(out _) ? TransactionEffect.Ends : TransactionEffect.Neutral;
            }

            if (statement is SqlDeclareStatement declaration)
            {
                return DeclaresOnlyScalarVariables(declaration) ? TransactionEffect.Neutral : TransactionEffect.Ends;
            }

            if (statement is TSqlStat or SqlCompoundStat or SqlBaseIf or SqlWhile or TSqlSetLocalVariableStatement
                or SqlFlowInterruptionStatement or ISqlTransactionalDml)
            {
                return TransactionEffect.Neutral;
            }

            return TransactionEffect.Opaque;
        }

        /// <summary>
        /// True when the declaration has a comma list whose every item is a local variable with a
        /// non-table data type; a table variable, an item without a data type, another item kind or
        /// no value gives false, while an empty list gives true.
        /// </summary>
        private static bool DeclaresOnlyScalarVariables(SqlDeclareStatement declaration)
        {
            if (!declaration.Value.HasValue || declaration.Value.Value is not SqlDeclarationItemCommaList commaList)
            {
                return false;
            }

            foreach (var item in commaList.List)
            {
                if (item is TSqlLocalVariableDeclare localVariable)
                {
                    SqlLocalVariableDeclare variable = localVariable;
                    if (variable.DataType.HasValue
                        && variable.DataType.Value is SqlDataTypeAttribute { DataType: not SqlTableType })
                    {
                        continue;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Unwraps a TSqlStat to the statement it holds; any other node, or a wrapper whose Stat is
        /// not a SqlStat, is returned as is.
        /// </summary>
        private static SqlStat GetSequencedStatement(SqlStat node)
        {
            return node is TSqlStat tsqlStat && tsqlStat.Stat is SqlStat statement ? statement : node;
        }

        /// <summary>
        /// One statement list on the path from the read up to the unit: the list, the index of the
        /// child leading toward the read, and whether the list is a loop body.
        /// </summary>
        private readonly struct SpanLevel
        {
            public SpanLevel(List<IAst> statements, int position, bool isLoopBody)
            {
                Statements = statements;
                Position = position;
                IsLoopBody = isLoopBody;
            }

            public List<IAst> Statements { get; }

            public int Position { get; }

            public bool IsLoopBody { get; }
        }

        /// <summary>
        /// Effect of a statement before the read on the open-transaction scan; Opaque marks kinds
        /// the scan cannot classify and always fails it.
        /// </summary>
        private enum TransactionEffect
        {
            Neutral,
            Opens,
            Ends,
            Opaque
        }
    }
}
