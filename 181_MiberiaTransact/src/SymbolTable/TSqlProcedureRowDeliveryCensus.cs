using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Linq;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Classifies the ORDINARY body of a <c>CREATE PROCEDURE</c> statement into one of
/// the row-delivery shapes documented on <see
/// cref="TSqlProcedureRowDeliveryDeclaration"/>: no row-producing statement,
/// exactly one row-producing statement that is a plain <c>SELECT</c>, or anything
/// else that is not yet tied to an isolated SQL Server witness.
/// </summary>
public static class TSqlProcedureRowDeliveryCensus
{
    public static TSqlProcedureRowDelivery Classify(
        SqlCreateProcedure node,
        bool hasExplicitScalarReturn,
        out ImmutableList<string> forwardedCalleeNames)
    {
        forwardedCalleeNames = ImmutableList<string>.Empty;
        // Bodies other than a T-SQL routine body, such as external ones, are never classified.
        if (node.RoutineBody is not TSqlRoutineBody body)
            return TSqlProcedureRowDelivery.Unproven;

        var only = GetOnlyBlock(body);
        var walk = new Walk(only);
        walk.VisitChildren(body);

        // Dynamic SQL is accepted only as one non-query statement; if the body can also write any
        // variable, that text could be assembled at run time, so the whole body is unproven.
        if (walk.IsUnproven || (walk.HasDynamicExecution && AssignsAnyVariable(body)))
            return TSqlProcedureRowDelivery.Unproven;
        if (walk.ResultSetCount == 0)
        {
            // Callee names are reported only when the body itself returns no rows; the migration
            // can then inspect those callees.
            forwardedCalleeNames = walk.CalleeNames.ToImmutableList();
            return TSqlProcedureRowDelivery.None;
        }
        // A callee may itself be a multi-SELECT or row-conditional procedure, so its
        // rows could reach the caller independently of the body's own result sets.
        // The output test names every parameter position a caller could transmit
        // through: a self-assigning OUTPUT is observable exactly as much as a
        // caller-assigned one, and the temporary assigned-before-execute model has
        // no existing SQL-Server witness in this lane.
        if (walk.ResultSetCount == 1 && walk.CalleeNames.Count == 0 &&
            !hasExplicitScalarReturn && !HasOutputParameter(node))
            return TSqlProcedureRowDelivery.SingleResultSet;
        return TSqlProcedureRowDelivery.Unproven;
    }

    /// <summary>
    /// Whether an <see cref="ISqlSetQuery"/> is a plain <c>SELECT</c> or set
    /// operation producing a result set (as opposed to <c>SELECT ... INTO</c>, which
    /// populates a table/variable and returns no rows). <paramref name="canClassify"/>
    /// reports whether the query shape can be classified at all.
    /// </summary>
    public static bool IsResultSetQuery(ISqlSetQuery query, out bool canClassify)
    {
        // Only the leftmost SELECT of a set operation is inspected, since INTO and variable
        // assignment can appear only there.
        SqlSelect? select = query switch
        {
            SqlSelect { SelectBody: not null } s => s,
            SqlSetOperation op => GetLeftSelect(op),
            TSqlParenthesizedSelect { SetQuery: SqlSelect { SelectBody: not null } s } => s,
            TSqlParenthesizedSelect { SetQuery: SqlSetOperation op } => GetLeftSelect(op),
            SqlWithCte { Statement: SqlSelect { SelectBody: not null } s } => s,
            SqlWithCte { Statement: SqlSetOperation op } => GetLeftSelect(op),
            _ => null,
        };
        canClassify = select is not null;
        // SELECT @v = ... and SELECT ... INTO both consume rows instead of returning them.
        return canClassify &&
            !select.SelectBody.Columns.Any(column => column is TSqlLocalVariableAssignExpression) &&
            !select.SelectBody.SelectBodyClauses.Any(clause => clause is SqlInto);
    }

    private static SqlCompoundStat? GetOnlyBlock(TSqlRoutineBody body)
    {
        // Null unless the body is exactly one BEGIN...END statement.
        return body.Statements.Count == 1
            && body.Statements[0] is TSqlStat { Stat: SqlCompoundStat block }
            ? block
            : null;
    }

    /// <summary>The leftmost operand of a set operation resolves to a plain SELECT.</summary>
    private static SqlSelect? GetLeftSelect(SqlSetOperation setOperation) => setOperation.Left switch
    {
        SqlSelect { SelectBody: not null } s => s,
        TSqlParenthesizedSelect { SetQuery: SqlSelect { SelectBody: not null } s } => s,
        _ => null,
    };

    private static bool HasOutputParameter(SqlCreateProcedure node)
    {
        return node.ParameterList.HasValue &&
            node.ParameterList.Value.Descendants()
                .OfType<ISqlParameterMode>()
                .Any(parameter => parameter.Mode is ParameterModeKind.Out or ParameterModeKind.InOut);
    }

    /// <summary>
    /// Dynamic SQL text reaching the caller is unknowable, so the conservative test
    /// of whether it can is whether it can write any storage at all.
    /// </summary>
    private static bool AssignsAnyVariable(TSqlRoutineBody body)
    {
        return body.Descendants().Any(node => node switch
        {
            TSqlSetLocalVariableStatement or TSqlLocalVariableAssignExpression or SqlFetchStatementInto => true,
            TSqlExecuteProcedureArg { Output.HasValue: true } => true,
            TSqlExecuteBody { ReturnStatusName.HasValue: true } => true,
            ISqlColumnAssignment assignment => assignment.GetAssignedColumn() is TSqlAtName,
            _ => false,
        });
    }

    /// <summary>
    /// Visits the procedure body. Every AST node is reached so that a result-set
    /// query or a qualifying EXECUTE hidden anywhere does not make the census
    /// optimistic; anything whose execution count or row-delivery effect the census
    /// cannot prove marks the body unproven rather than being skipped.
    /// </summary>
    private sealed class Walk
    {
        private enum Position
        {
            Body,
            IfArm,
            Nested,
        }

        private readonly SqlCompoundStat? onlyBlock;
        private Position position;
        /// <summary>
        /// Case-insensitive so EXEC dbo.P and EXEC dbo.p count as one callee.
        /// </summary>
        private readonly HashSet<string> calleeNames = new(StringComparer.OrdinalIgnoreCase);

        public Walk(SqlCompoundStat? onlyBlock) => this.onlyBlock = onlyBlock;

        public bool IsUnproven { get; private set; }
        public bool HasDynamicExecution { get; private set; }
        public int ResultSetCount { get; private set; }
        public IReadOnlyCollection<string> CalleeNames => calleeNames;

        public void VisitChildren(ICompound node)
        {
            foreach (var child in node.Children())
            {
                // Once unproven the outcome cannot improve, so the walk stops early.
                if (IsUnproven)
                    return;
                if (child is ICompound compound)
                    Visit(compound);
            }
        }

        private void Visit(ICompound node)
        {
            switch (node)
            {
                // Expression internals cannot deliver rows or name a procedure target.
                case SqlExpr:
                    // Subqueries inside expressions feed values, not result sets, so they are not
                    // counted.
                    return;
                case TSqlStat { Stat: ICompound inner }:
                    VisitStatement(inner);
                    return;
                case SqlBaseLabeledStat labeled:
                    VisitStatement(labeled);
                    return;
                case SqlOutputClause output:
                    IsUnproven |= !output.Into.HasValue;
                    // An OUTPUT clause without INTO returns its rows to the caller, so its count
                    // is not proven here; OUTPUT INTO only writes a table.
                    return;
                default:
                    VisitChildren(node);
                    return;
            }
        }

        private void VisitStatement(ICompound statement)
        {
            switch (statement)
            {
                case SqlCompoundStat block:
                    // The single top-level BEGIN...END wrapping the whole body is treated as the
                    // body itself, so its SELECT still counts as unconditional.
                    if (ReferenceEquals(block, onlyBlock))
                        VisitChildren(block);
                    else
                        VisitChildrenAt(block, position == Position.IfArm ? Position.IfArm : Position.Nested);
                    return;
                case SqlBaseIf ifStatement:
                    // An IF directly in the body or another IF arm stays countable, but once
                    // inside a nested construct it never climbs back to IfArm.
                    VisitChildrenAt(ifStatement, position == Position.Nested ? Position.Nested : Position.IfArm);
                    return;
                case ISqlLoopStatement:
                case TSqlTryCatchStatement:
                case SqlBaseLabeledStat:
                    VisitChildrenAt(statement, Position.Nested);
                    return;
                case SqlExecute execute:
                    VisitExecute(execute);
                    return;
                // A CTE in front of a DML statement is matched before the general query case so it
                // is walked as DML, not classified as a SELECT.
                case SqlWithCte { Statement: SqlInsertStatement or SqlUpdateStatement or SqlDelete or SqlMergeStatement } cte
                    when cte.Statement is ICompound cteAction:
                    // Callees inside are non-batch and irrelevant, but OUTPUT still forwards rows.
                    VisitChildren(cteAction);
                    return;
                case ISqlSetQuery query:
                    VisitQuery(query);
                    return;
                case SqlInsertStatement or SqlUpdateStatement or SqlDelete or SqlMergeStatement:
                    // DML returns no rows itself, but its children are walked so an OUTPUT clause
                    // is still checked.
                    VisitChildren(statement);
                    return;
                case SqlFetchStatement fetch:
                    // A FETCH without INTO returns the fetched row to the caller, so only FETCH
                    // ... INTO is accepted.
                    IsUnproven |= !(fetch.Action.HasValue && fetch.Action.Value is SqlFetchStatementInto);
                    return;
                case TSqlWaitFor waitForQuery:
                    // WAITFOR wrapping a statement (such as RECEIVE) may return rows; a plain
                    // delay does not.
                    IsUnproven |= waitForQuery
                        .Descendants()
                        .OfType<TSqlWaitForStatement>()
                        .Any();
                    return;
                case TSqlSetStatisticsStatement:
                    // SET STATISTICS makes the server emit extra result sets.
                    IsUnproven = true;
                    return;
                // None of these is a result set.
                case SqlTruncateTableStatement or
                    SqlDataDefinitionLanguage or
                    SqlDeclareStatement or SqlCursorDeclare or
                    TSqlSetStatement or SqlOpenStatement or SqlCloseStatement or TSqlDeallocate or
                    SqlReturnStatement or TSqlPrint or TSqlRaiserrorStatement or TSqlThrowStatement or
                    SqlTransactionControlLanguage or TSqlTransaction or
                    SqlGoto or TSqlEmptyStat:
                    return;
                default:
                    // Any statement not listed is treated as possibly row-producing rather than
                    // ignored.
                    IsUnproven = true;
                    return;
            }
        }

        private void VisitChildrenAt(ICompound node, Position childPosition)
        {
            var enclosing = position;
            position = childPosition;
            VisitChildren(node);
            // Restore the enclosing position so siblings after this construct are judged at their
            // own depth.
            position = enclosing;
        }

        private void VisitExecute(SqlExecute execute)
        {
            if (execute.ExecuteBody is TSqlExecuteBody body)
            {
                var name = body.ModuleName.Name.GetName(NameFormat.SimpleQualified);
                // A procedure named through a variable (EXEC @p) or with no usable name cannot be
                // followed, so it marks the body unproven.
                if (body.ModuleName.Name is TSqlAtName || string.IsNullOrWhiteSpace(name))
                    IsUnproven = true;
                else
                    calleeNames.Add(name);
                return;
            }

            VisitDynamicExecution(execute);
        }

        private void VisitDynamicExecution(ISqlDynamicSqlExecution execution)
        {
            HasDynamicExecution = true;
            IsUnproven |= !TSqlNonQueryDynamicSql.IsOneNonQueryStatement(execution.GetDynamicSqlExpression());
        }

        private void VisitQuery(ISqlSetQuery query)
        {
            if (TSqlProcedureRowDeliveryCensus.IsResultSetQuery(query, out var canClassify))
            {
                ResultSetCount++;
                // A SELECT inside a loop, TRY/CATCH, labeled statement or nested block may run
                // zero or many times; only the top level or an IF arm keeps the count provable.
                IsUnproven |= position == Position.Nested;
            }

            // An unrecognised query shape is unproven even when it was not counted.
            IsUnproven |= !canClassify;
        }
    }
}
