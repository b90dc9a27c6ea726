/*
 * Rewrites a T-SQL update that follows a WITH clause into a single update statement. The CTE chain
 * moves into a FROM subquery that selects everything from the last CTE, and the target, extra FROM
 * tables and WHERE clause are rebuilt around that subquery. Transform drives the work: it
 * classifies the query with IsFirstCase, lets hooks cut comments and rewrite CTE references, picks
 * the target, then builds the options with GetUpdateOptions. The base hooks return null, empty or
 * their input unchanged, so derived classes supply the target, alias, WHERE and table choices.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

public abstract class WithUpdateTransformerHelper : IWithUpdateHelper
{
    protected SqlEmit Sql { get; } = SqlEmit.Instance;
    protected TSqlEmit Tsql { get; } = TSqlEmit.Instance;

    public bool IsAppplicable(ISqlStatement query)
    {
        return query is SqlUpdateStatement;
    }

    public SqlUpdateStatement Transform(SqlWithCte withQuery)
    {

        SqlName? targetName;
        SqlAsCorrelationName? asCorrelationName;
        // IsFirstCase runs before CutComments because CutComments may replace withQuery through
        // its ref parameter, so the classification is made on the query as received.
        var isFirstCase = IsFirstCase(withQuery);
        var cutComments = CutComments(ref withQuery);
        // Throws InvalidCastException when the WITH body is not an update.
        var updateElement = (SqlUpdateStatement)withQuery.Statement;
        var updateStatement = ReadCteReferences(withQuery.CTEs, updateElement);

        // In the first case the update names a real table, so the derived class supplies it.
        // Otherwise the update targets a CTE, and the real table and its alias come from the first
        // CTE's FROM.
        if (isFirstCase)
        {
            targetName = GetTargetName(updateStatement, out asCorrelationName);
        }
        else
        {
            targetName = WithUpdateTransformerUtils.GetNameFromCte(withQuery, out asCorrelationName);
        }

        var updateOptions = GetUpdateOptions(withQuery, updateStatement, isFirstCase, targetName, asCorrelationName);

        SqlUpdateTargetName? updateTarget = Sql.UpdateTargetName(targetName, asCorrelationName);

        // The SET clause comes from the statement returned by ReadCteReferences, and the rebuilt
        // options replace the original ones.
        var updateStmt = Sql.UpdateStatement(Sql.UpdateKeywordStart(), Sequence.Create<ISqlUpdateTarget>(updateTarget), updateStatement.SetClause, updateOptions);
        return updateStmt.AddOriginalComments(cutComments);
    }


    /// <summary>
    /// True when the update target is not the last CTE. Example: WITH a AS (...), b AS (...) UPDATE
    /// t SET ... gives lastCteName "b" and target "t", so the result is true; UPDATE b SET ...
    /// gives false.
    /// </summary>
    private bool IsFirstCase(SqlWithCte withQuery)
    {
        var lastCteName = withQuery.CTEs.Last.GetName() ?? string.Empty;
        if (!(withQuery.Statement is SqlUpdateStatement updateStmt && updateStmt.TargetTable?.First is SqlUpdateTargetName update))
        {
            return false;
        }

        // A derived class may settle the answer from the FROM clause before any name is compared.
        if (CheckFromClauseInFirstCase(updateStmt, lastCteName, out var updateReturnValue))
        {
            return updateReturnValue;
        }

        // For a dotted name only the rightmost part is compared, and the first case also needs at
        // least one update option.
        if (update.NameTarget is SqlDotName dotTarget)
        {
            return !lastCteName.Equals(dotTarget.Right.GetName(NameFormat.Plain)) && updateStmt.UpdateOptions.Count > 0;
        }

        return !lastCteName.Equals(update.NameTarget.GetName(NameFormat.Plain));
    }

    protected virtual SqlName? GetTargetName(SqlUpdateStatement updateStatement, out SqlAsCorrelationName? asCorrelationName)
    {
        asCorrelationName = null;
        return null;
    }

    /// <summary>
    /// The returned comments are reattached to the final statement in Transform.
    /// </summary>
    protected virtual Dictionary<CommentPos, List<IComment>>? CutComments(ref SqlWithCte withQuery) => null;

    protected virtual SqlUpdateStatement ReadCteReferences(Sequence<SqlWithElement, SqlComma> ctes, SqlUpdateStatement updateStatement) => updateStatement;

    protected virtual List<SqlUpdateOption> GetUpdateOptions(SqlWithCte withQuery, SqlUpdateStatement updateStatement, bool isFirstCase, SqlName? targetName, SqlAsCorrelationName? asCorrelationName)
    {
        var options = updateStatement.UpdateOptions;
        var elements = new List<SqlFromElement>();
        var newWithQuery = GetNewWithQuery(withQuery, out var asCorrelationNameInFrom)!;
        var tableFactorOptions = TableFactorOptionEmitter.CreateSequence(asCorrelationNameInFrom);
        var queryFactorExpr = Sql.TableOrQueryFactorExpression(Sql.SubQuery(newWithQuery, true, true), tableFactorOptions);

        SqlUpdateWhereOption? whereClause;
        // In the first case the WHERE hook sees only the options. Otherwise tables named in the
        // original options join the FROM list, and the WHERE hook also gets the target alias and
        // the subquery alias so that CTE-qualified columns can be mapped.
        if (isFirstCase)
        {
            whereClause = GetWhereClause(options.ToList());
        }
        else
        {
            var updateFromOptions = GetTablesFromUpdateOptions(options.ToList(), asCorrelationNameInFrom);
            elements.AddRange(updateFromOptions);
            whereClause = GetWhereClause(options.ToList(), asCorrelationName, asCorrelationNameInFrom);
        }

        // The subquery factor always comes after any tables taken from the options.
        elements.Add(queryFactorExpr);

        var fromClause = Sql.UpdateFromOption(Sql.FromClause(true, elements));
        return WithUpdateTransformerUtils.GetOptions(fromClause, whereClause, options);
    }

    protected virtual bool CheckFromClauseInFirstCase(SqlUpdateStatement updateStatement, string lastCteName, out bool returnValue)
    {
        returnValue = false;
        return false;
    }

    protected virtual SqlUpdateWhereOption? GetWhereClause(List<SqlUpdateOption> options, SqlAsCorrelationName? correlationNameFromTable = null, SqlAsCorrelationName? correlationNameFromCte = null) => null;

    protected virtual SqlAsCorrelationName GetAsCorrelationName(SqlFromClause? fromClause =  null, SqlName? firstCteName = null) => null;

    protected virtual List<SqlFromElement> GetTablesFromUpdateOptions(Sequence<SqlUpdateOption> updateOptions, SqlAsCorrelationName? asCorrelationName = null) => [];

    /// <summary>
    /// Only one outer level of parentheses is removed for inspection. If either alias is missing or
    /// the condition is not an evaluation operation, the original expression is kept with its
    /// parentheses. Otherwise the unwrapped operation is rewritten, so the parentheses are dropped.
    /// </summary>
    protected SqlUpdateWhereOption? GetNewUpdateWhereOption(SqlExpr expr, SqlAsCorrelationName? correlationNameFromTable = null, SqlAsCorrelationName? correlationNameFromCte = null)
    {
        var whereExpr = expr;
        if (expr is SqlParenthesizedExpr parenthesizedExpr)
        {
            whereExpr = parenthesizedExpr.Expr.First;
        }

        if (correlationNameFromTable == null || correlationNameFromCte == null
            || whereExpr is not SqlEvaluationOperation operation)
        {
            return Sql.UpdateWhereOption(Sql.WhereClause(expr));
        }

        var tableName = correlationNameFromTable.CorrelationName!.Value.GetName(NameFormat.Plain);
        var cteName = correlationNameFromCte.CorrelationName!.Value.GetName(NameFormat.Plain);
        var newOperation = WithUpdateTransformerUtils.ResolveConditionalSymbols(operation, tableName, cteName);
        return Sql.UpdateWhereOption(Sql.WhereClause(newOperation));
    }

    /// <summary>
    /// Returns the clause of the first FROM option, or null when there is none.
    /// </summary>
    protected SqlFromClause? GetFromClause(List<SqlUpdateOption> options)
    {
        foreach (var option in options)
        {
            if (option is SqlUpdateFromOption updateFromOption)
            {
                return updateFromOption.FromClause;
            }
        }

        return null;
    }

    private SqlWithCte? GetNewWithQuery(SqlWithCte withQuery, out SqlAsCorrelationName? asCorrelationNameInFrom)
    {
        var embeddedCommentsBehavior = EmbeddedCommentsBehavior.AttachNode;
        // Only the local withQuery is replaced here, and the cut comments are reattached to the
        // new WITH node.
        var cutComments = CommentUtils.CutNodeComments(ref withQuery, embeddedCommentsBehavior);
        asCorrelationNameInFrom = null;
        if (withQuery.Statement is SqlUpdateStatement)
        {
            var selectCte = GetSelectCteFromUpdateStatement(withQuery, out asCorrelationNameInFrom);
            // The new WITH keeps every original CTE but swaps the update body for a SELECT.
            var withNode = Sql.WithCte(selectCte, default, withQuery.CTEs);
            return withNode.AddOriginalComments(cutComments);
        }

        return null;
    }

    private SqlSelect GetSelectCteFromUpdateStatement(SqlWithCte withQuery, out SqlAsCorrelationName? asCorrelationNameInFrom)
    {
        // firstNodeName holds the last CTE's name and is the table the SELECT reads. cteName holds
        // the first CTE's name and is only passed to the alias hook.
        var firstNodeName = SqlEmit.Instance.SimpleName(withQuery.CTEs.Last.GetName())!;
        var cteName = SqlEmit.Instance.SimpleName(withQuery.CTEs.First.GetName())!;
        var updateStmt = (SqlUpdateStatement)withQuery.Statement;
        var options = updateStmt.UpdateOptions;
        var fromClause = GetFromClause(options.ToList());
        // GetUpdateOptions receives this alias, attaches it to the subquery and passes it to the
        // WHERE and table hooks.
        asCorrelationNameInFrom = GetAsCorrelationName(fromClause, cteName);
        var tableFactor = Sql.TableOrQueryFactor(firstNodeName);
        var elements = new List<SqlFromElement> { tableFactor };
        var fromClauseSelect = Sql.FromClause(true, elements);
        return WithUpdateTransformerUtils.GetNewSelect(fromClauseSelect);
    }
}
