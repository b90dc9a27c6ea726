/*
 * Builds one Snow query from a block of T-SQL statements nested in a function. Each statement's
 * inner Stat is dispatched by its exact runtime type to an imported INestedStatementTransformer.
 * Without a match, the statement is commented out as an expression with a NotTransformedStatement
 * issue. Every produced expression goes into a queue, which CreateQuery drains into a chain of
 * SELECTs. Each SELECT after the first reads FROM the previous SELECT as a derived table, aliased
 * by the table name manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export]
public partial class TSqlNestedTransformationProvider
{
    /// <summary>
    /// Built lazily from Transformers and keyed by each transformer's Type. ToDictionary throws if
    /// two transformers report the same Type. The map stays null while Transformers is null.
    /// </summary>
    private Dictionary<Type, INestedStatementTransformer> delegates;
    private readonly IEnumerable<INestedStatementTransformer> Transformers;
    private SqlEmit Sql
    {
        get;
    } = SqlEmit.Instance;
    /// <summary>
    /// Filled by TransformStatements and emptied by CreateQuery. The queue is an instance field, so
    /// it persists across calls.
    /// </summary>
    private readonly Queue<SqlExpr> transformedExpressions = new Queue<SqlExpr>();
    
    [ImportingConstructor]
    public TSqlNestedTransformationProvider([ImportMany] IEnumerable<INestedStatementTransformer> transformers)
    {
        Transformers = transformers;
    }
    
    private Dictionary<Type, INestedStatementTransformer> Delegates
    {
        get
        {
            if (delegates == null)
            {
                if (Transformers != null)
                {
                    delegates = Transformers
                        .ToDictionary(@delegate => @delegate.Type,
                            @delegate => @delegate);
                }
            }

            return delegates;
        }
    }
    
    public SqlSetQuery CreateQuery(
        Zenletia.Common.AST.Sequence<ISqlStatement> statements,
        NestedStatementContext context)
    {
        TransformStatements(statements, context);
        SqlSetQuery selectQuery = null;
        // Starts at -1 so the first SELECT has no FROM and no alias. Trace with two statements
        // yielding e1 and e2: the first pass builds SELECT e1 and sets the index to 0. The second
        // pass builds SELECT e2 FROM (SELECT e1) AS <name of statements[0]>.
        var statementIndex = -1;
        while (transformedExpressions.Count > 0)
        {
            var tableName = string.Empty;
            if (statementIndex > -1)
            {
                tableName = context.TableNameManager.GetObjectInfoName(statements[statementIndex]);
            }
            var expresion = transformedExpressions.Dequeue();
            // The previous query becomes the FROM source of the next query, so the last expression
            // dequeued ends up outermost.
            var selectBody = BuildSelectBody(expresion, selectQuery, tableName);
            selectQuery = Sql.Select(selectBody);
            statementIndex++;
        }
        return selectQuery ?? NotTransformedQuery(statements);
    }
    
    /// <summary>
    /// The query of a block whose statements gave no expression: SELECT NULL, the value a statement left
    /// untransformed stands for (CommentNodeAsExpression).
    /// </summary>
    private SqlSetQuery NotTransformedQuery(Zenletia.Common.AST.Sequence<ISqlStatement> statements) =>
        Sql.Select(BuildSelectBody(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)), null));

    private void TransformStatements(
        Zenletia.Common.AST.Sequence<ISqlStatement> statements,
        NestedStatementContext context)
    {
        foreach (var statement in statements)
        {
            // The cast requires each statement to be a TSqlStat. The lookup uses the exact
            // GetType, so a subclass does not match a transformer registered for its base type.
            if (Delegates != null && Delegates.TryGetValue(((TSqlStat)statement).Stat.GetType(), out var transformer))
            {
                foreach (var newStatement in transformer.Transform(((TSqlStat)statement).Stat, context))
                {
                    // A transformer may yield several expressions for one statement. They are
                    // queued in the order yielded.
                    transformedExpressions.Enqueue(newStatement);
                }
            }
            else
            {
                var issueName = IssueName.NotTransformedStatement;
                var functionToSqlContext = context.FunctionToSqlContext;
                // An unmatched statement still adds an expression, so it keeps its place in the
                // SELECT chain.
                transformedExpressions.Enqueue(((TSqlStat)statement).Stat.CommentNodeAsExpression(issueName, functionToSqlContext, false));
            }
        }
    }
    
    private SqlSelectBody BuildSelectBody(
        SqlExpr selectExpression,
        SqlQuery fromQuery,
        string tableName = "")
    {
        // Stays null when there is no source query, so the first SELECT is built without a FROM
        // clause.
        List<SqlSelectBodyClause> selectBodyClauses = null;
        if (fromQuery != null)
        {
            var fromTable = Sql.SubQuery(fromQuery);
            var derivedTableOptions = new List<ISqlTableFactorOption>();
            if (!string.IsNullOrEmpty(tableName))
            {
                // The alias is added only for a non-empty name. An empty name leaves the derived
                // table unaliased.
                derivedTableOptions.Add(Sql.AsCorrelationName(null, Sql.SimpleName(tableName)));
            }
            var derivedTableFactor = Sql.DerivedTableFactor(fromTable, derivedTableOptions);
            var fromClause = Sql.FromClause(true, new List<SqlFromElement> { derivedTableFactor });
            selectBodyClauses = new List<SqlSelectBodyClause> { fromClause };
        }
        else
        {
            // With no source query, an expression that already wraps a SqlSelect contributes its
            // own select body instead of becoming one item in a new select list.
            if (selectExpression is SqlSelectExpr selectExpr && selectExpr.Select is SqlSelect sqlSelect)
            {
                return sqlSelect.SelectBody;
            }
        }
        // Yields SELECT expr, followed by FROM (previous query) AS name when clauses were built.
        return Sql.SelectBody(null, new List<SqlExpr> { selectExpression }, selectBodyClauses);
    }
}
