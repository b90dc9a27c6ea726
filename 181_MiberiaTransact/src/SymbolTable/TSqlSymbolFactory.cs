/*
 * Builds T-SQL procedure, custom type and function symbols from their syntax nodes. For a
 * procedure, one walk over the body gathers the literal callees of EXEC @variable and also feeds
 * every node to a TSqlProcedureCallFacts. The call facts then decide whether the body was fully
 * read. Only a fully read body gets a row-delivery classification and per-column result-set
 * sources. Column sources are kept only when exactly one query sends rows and every column maps to
 * a named table that is not local to the procedure. Table-returning functions are split into
 * inline and multi-statement kinds.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

public class TSqlSymbolFactory : SqlSymbolFactory
{
    public override SqlSymbolKeyFactory KeyFactory { get; } = TSqlSymbolKeyFactory.Instance;

    protected override SqlTypeAnalyzer TypeAnalyzer { get; } = TSqlTypeAnalyzer.Instance;

    public override IProcedureSymbol CreateProcedure(ISymbolKey key, SqlCreateProcedure node, SqlSymbolLoaderContext ctx)
    {
        var parameters = GetProcedureParameters(node);
        var callFacts = new TSqlProcedureCallFacts(node);
        // This call must come before any callFacts property is read, because it is the walk that
        // passes each descendant to callFacts.Observe.
        var dynamicCalleeNames = GetLiteralDynamicCalleeNames(
            node,
            callFacts,
            out var hasNestedLiteralDynamicProcedureExecute,
            out var hasExplicitScalarReturn);
        var resultSetQueries = GetResultSetQueries(node);
        var allStatementsRead = !callFacts.HasUnreadStatementList;
        // An unread statement list counts as a possible result set, so the flag errs toward true
        // when the body was not fully examined.
        var mayReturnResultSet = resultSetQueries.Count > 0 || !allStatementsRead;
        var rowDelivery = TSqlProcedureRowDelivery.Unproven;
        var forwardedCalleeNames = ImmutableList<string>.Empty;
        var resultSetColumnSources = ImmutableList<(string Column, ImmutableList<string> Tables)>.Empty;
        // Row delivery stays Unproven and the column sources stay empty unless every statement was
        // read, since a partial view could miss a query.
        if (allStatementsRead)
        {
            rowDelivery = TSqlProcedureRowDeliveryCensus.Classify(node, hasExplicitScalarReturn, out forwardedCalleeNames);
            resultSetColumnSources = GetResultSetColumnSources(resultSetQueries);
        }

        return new TSqlProcedureSymbol(
            key,
            ctx.CurrentTopLevelName,
            ctx.CurrentTopLevelSchema,
            parameters,
            ctx.CurrentTopLevelDatabase,
            node.ContainsCommit(),
            mayReturnResultSet,
            dynamicCalleeNames,
            hasNestedLiteralDynamicProcedureExecute,
            hasExplicitScalarReturn)
        {
            HasSimpleName = node.SchemaQualifiedRoutineName is SqlSimpleName,
            ResultSetColumnSources = resultSetColumnSources,
            IsKnownToSendNoResultSet = allStatementsRead && resultSetQueries.Count == 0 && TSqlProcedureResultSetSilence.SendsNoResultSet(node),
            TableUsage = TSqlProcedureTableUsage.Collect(node.RoutineBody, dynamicCalleeNames),
            RowDelivery = rowDelivery,
            ForwardedCalleeNames = forwardedCalleeNames,
            HasCatchWithoutLeadingRollback = callFacts.HasCatchWithoutLeadingRollback,
            HasDynamicExecute = callFacts.HasDynamicExecute,
            HasTransactionStatement = callFacts.HasTransactionStatement,
            ExecutedProcedureNames = callFacts.ExecutedProcedureNames
        };
    }

    private static ImmutableList<string> GetLiteralDynamicCalleeNames(
        SqlCreateProcedure node,
        TSqlProcedureCallFacts callFacts,
        out bool hasNestedLiteralDynamicProcedureExecute,
        out bool hasExplicitScalarReturn)
    {
        hasNestedLiteralDynamicProcedureExecute = false;
        hasExplicitScalarReturn = false;
        // A body that is not a T-SQL routine body yields no callees, leaves both flags false and
        // is never passed to callFacts.
        if (node.RoutineBody is not TSqlRoutineBody body)
        {
            return ImmutableList<string>.Empty;
        }

        var statements = body.Statements;
        // A body that is a single compound statement is unwrapped, so its inner statements count
        // as top level.
        if (statements.Count == 1 && statements[0] is TSqlStat { Stat: SqlCompoundStat compound })
        {
            statements = compound.Statements;
        }

        // Reference equality marks the exact top-level EXEC @variable nodes, so an
        // identical-looking EXEC nested inside another statement is still seen as nested.
        var topLevelDynamicExecutes = statements
            .OfType<TSqlStat>()
            .Select(statement => statement.Stat)
            .OfType<SqlExecute>()
            .Where(execute => execute.ExecuteBody is TSqlExecuteBody { ModuleName.Name: TSqlAtName })
            .ToHashSet<object>(ReferenceEqualityComparer.Instance);

        var dynamicVariableNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var descendant in body.Descendants(false))
        {
            callFacts.Observe(descendant);
            // Only a RETURN carrying a value sets the flag; a bare RETURN leaves it unchanged.
            hasExplicitScalarReturn |= descendant is TSqlStat { Stat: SqlReturnStatement returnStatement }
                && returnStatement.ReturnValue.HasValue;
            if (descendant is SqlExecute execute
                && execute.ExecuteBody is TSqlExecuteBody { ModuleName.Name: TSqlAtName variableName })
            {
                dynamicVariableNames.Add(variableName.GetName(NameFormat.SimpleQualified));
                hasNestedLiteralDynamicProcedureExecute |= !topLevelDynamicExecutes.Contains(execute);
            }
        }

        if (!dynamicVariableNames.Any())
        {
            return ImmutableList<string>.Empty;
        }

        // Second pass: any literal stored into one of the executed variables counts as a possible
        // callee, wherever the assignment occurs, whether it comes from a DECLARE initializer, a
        // SET or an assignment expression. For DECLARE @p varchar(50) = 'dbo.Load'; EXEC @p, the
        // result is dbo.Load. Names are deduplicated ignoring case.
        var calleeNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var descendant in body.Descendants(false))
        {
            if (descendant is TSqlLocalVariableDeclare declare)
            {
                var assignment = declare.AssignExpression;
                if (assignment.HasValue && assignment.Value?.Value is ISqlLiteral declaredValue)
                {
                    // One initializer is credited to every listed variable that is executed.
                    foreach (SqlName name in declare.VariablesNames.Names)
                    {
                        if (dynamicVariableNames.Contains(name.GetName(NameFormat.SimpleQualified)))
                        {
                            calleeNames.Add(declaredValue.GetLiteral(LiteralFormat.Unquoted));
                        }
                    }
                }
            }
            else if (descendant is TSqlSetLocalVariableStatement setStatement)
            {
                var expression = setStatement.Expr;
                if (expression.HasValue
                    && expression.Value is ISqlLiteral setValue
                    && dynamicVariableNames.Contains(setStatement.VariableName.GetName(NameFormat.SimpleQualified)))
                {
                    calleeNames.Add(setValue.GetLiteral(LiteralFormat.Unquoted));
                }
            }
            else if (descendant is TSqlLocalVariableAssignExpression assignExpression
                && assignExpression.Variable is TSqlAtNameExpr variable
                && assignExpression.Expression is ISqlLiteral assignedValue
                && dynamicVariableNames.Contains(variable.GetName(NameFormat.SimpleQualified)))
            {
                calleeNames.Add(assignedValue.GetLiteral(LiteralFormat.Unquoted));
            }
        }

        // Sorting gives an order that does not depend on where the assignments appear.
        return calleeNames
            .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
            .ToImmutableList();
    }

    private static List<ISqlSetQuery> GetResultSetQueries(SqlCreateProcedure node)
    {
        // Take(2) is enough to tell none, one and several queries apart, and callers only compare
        // the count with 0 and 1.
        return node.RoutineBody.Descendants(false)
            .OfType<TSqlStat>()
            .Select(statement => statement.Stat)
            .OfType<ISqlSetQuery>()
            .Where(QueryProducesResultSet)
            .Take(2)
            .ToList();
    }

    private static ImmutableList<(string Column, ImmutableList<string> Tables)> GetResultSetColumnSources(List<ISqlSetQuery> resultSetQueries)
    {
        var none = ImmutableList<(string Column, ImmutableList<string> Tables)>.Empty;
        // Column sources are attempted only for a single SELECT; a second result-set query, or any
        // other query type, gives none.
        if (resultSetQueries.Count != 1 || resultSetQueries[0] is not SqlSelect { SelectBody: not null } select)
        {
            return none;
        }

        var sources = new List<(string Column, ImmutableList<string> Tables)>();
        foreach (SqlExpr column in select.SelectBody.Columns)
        {
            // An aliased column is traced through its expression, so SELECT o.Id AS OrderId
            // reports the source column Id.
            var expression = column is ISqlColumnAlias alias ? alias.GetExpression() : column;
            if (!TSqlProjectedColumnSource.TryGetSource(expression, select, out var columnName, out var sourceTables)
                || sourceTables.Any(IsProcedureLocalTable))
            {
                return none;
            }

            sources.Add((columnName, sourceTables));
        }

        return sources.ToImmutableList();
    }

    private static bool IsProcedureLocalTable(string tableName)
    {
        // In T-SQL, names beginning with # are temporary tables and names beginning with @ are
        // table variables.
        return tableName.StartsWith('#') || tableName.StartsWith('@');
    }

    private static bool QueryProducesResultSet(ISqlSetQuery query)
    {
        return TSqlProcedureRowDeliveryCensus.IsResultSetQuery(query, out _);
    }

    protected override ISqlSymbolType GetCustomTypeKind(SqlCreateType node)
    {
        // CREATE TYPE with a FROM clause takes its kind from the underlying type; every other form
        // falls back to the base factory.
        if (node is SqlCreateType createType && createType.CreateTypeBody.Value is TSqlCreateTypeFromBody fromBody)
        {
            return TypeAnalyzer.CreateType(fromBody.Type);
        }

        return base.GetCustomTypeKind(node);
    }

    public override IFunctionSymbol CreateFunction(ISymbolKey key, SqlCreateFunction node, SqlSymbolLoaderContext ctx)
    {
        if (node.ReturnsClause.Value?.ReturnsType is not TSqlReturnsTableType tableType)
        {
            return base.CreateFunction(key, node, ctx);
        }

        // A body of more than one statement, or a declared column list, marks a multi-statement
        // function. RETURNS TABLE AS RETURN (SELECT ...) has neither and becomes inline, while
        // RETURNS @t TABLE (Id int) has a column list. A missing body compares as null and counts
        // as false.
        var isMultiStatement = ((TSqlRoutineBody?)node.Body.Value)?.Statements.Count > 1
            || tableType.TableElementList.HasValue;
        if (!isMultiStatement)
        {
            return new InlineTableValuedFunction(
                key,
                ctx.CurrentTopLevelName,
                ctx.CurrentTopLevelSchema,
                GetParameterNames(node),
                false,
                ctx.CurrentTopLevelDatabase);
        }

        return new MultiStatementTableValuedFunction(
            key,
            ctx.CurrentTopLevelName,
            ctx.CurrentTopLevelSchema,
            false,
            ctx.CurrentTopLevelDatabase);
    }
}
