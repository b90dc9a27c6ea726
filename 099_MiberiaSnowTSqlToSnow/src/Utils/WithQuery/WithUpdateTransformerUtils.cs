/*
 * Static helpers for the WITH-update transformers: they rewrite conditions that qualify columns by
 * a CTE alias, order the rebuilt update options, find the first CTE's source table and build a
 * SELECT * query.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

public static class WithUpdateTransformerUtils
{
    public const string Transformer = "Transformer";
    public const string Replacer = "Replacer";

    private static SqlEmit Sql { get; } = SqlEmit.Instance;
    private static TSqlEmit Tsql { get; } = TSqlEmit.Instance;

    /// <summary>
    /// Recurses into nested operations first, then rewrites direct operands qualified by cteName to
    /// use tableName and keeps the original condition beside the rewritten one. Example: c.id = 5
    /// with cteName "c" and tableName "t" becomes c.id = 5 AND t.id = 5. When the right operand
    /// changes, the original is joined on the right instead.
    /// </summary>
    public static SqlEvaluationOperation ResolveConditionalSymbols(SqlEvaluationOperation operation, string tableName, string cteName)
    {
        var left = operation.Left;
        var right = operation.Right;
        if (operation.Left is SqlEvaluationOperation leftOperation)
        {
            left = ResolveConditionalSymbols(leftOperation, tableName, cteName);
        }

        if (operation.Right is SqlEvaluationOperation rightOperation)
        {
            right = ResolveConditionalSymbols(rightOperation, tableName, cteName);
        }

        // After recursion a nested operand is still an operation rather than a qualified name, so
        // only leaf operands can report a change here.
        left = ResolveTableReferenceSymbols(left, tableName, cteName, out var leftChanged);
        right = ResolveTableReferenceSymbols(right, tableName, cteName, out var rightChanged);
        var newOperation = SqlEvaluationOperationHelper.CreateTransformedEvaluationOperation(operation, left, right);
        if (leftChanged)
        {
            newOperation = Sql.And(operation, newOperation);
        }

        if (rightChanged)
        {
            newOperation = Sql.And(newOperation, operation);
        }

        return newOperation;
    }

    /// <summary>
    /// Options come out in this order: the new FROM, the new WHERE if there is one, then the
    /// remaining original options in their order. The original FROM and WHERE options are dropped.
    /// </summary>
    public static List<SqlUpdateOption> GetOptions(SqlUpdateFromOption updateFromOption, SqlUpdateWhereOption? updateWhereOption, Sequence<SqlUpdateOption> updateOptions)
    {
        var updateOptionsList = new List<SqlUpdateOption> { updateFromOption };
        if (updateWhereOption != null)
        {
            updateOptionsList.Add(updateWhereOption);
        }

        foreach (var option in updateOptions)
        {
            if (option is not SqlUpdateFromOption && option is not SqlUpdateWhereOption)
            {
                updateOptionsList.Add(option);
            }
        }

        return updateOptionsList;
    }

    /// <summary>
    /// Only a qualified name whose unquoted qualifier exactly equals cteName, case-sensitive, is
    /// rewritten. Its column part is reused.
    /// </summary>
    public static SqlExpr ResolveTableReferenceSymbols(SqlExpr expr, string tableName, string cteName, out bool hasChanged)
    {
        hasChanged = false;
        if (expr is TSqlQualifiedNameExpr qualifiedName && qualifiedName.Left.GetName(NameFormat.PlainUnquoted).Equals(cteName))
        {
            hasChanged = true;
            return Tsql.QualifiedNameExpr(Tsql.SingleNameExpr(tableName), (TSqlDotDoubleDotPunctuator)DotDoubleDotOperator.Dot, qualifiedName.Right);
        }

        return expr;
    }

    /// <summary>
    /// Throws if the first CTE's query is not a SELECT. If its first FROM element is a table
    /// factor, that table and its alias are returned. Otherwise the CTE's own name is returned with
    /// no alias.
    /// </summary>
    public static SqlName? GetNameFromCte(SqlWithCte withQuery, out SqlAsCorrelationName? asCorrelationName)
    {
        var cte = (SqlCommonTableExpression)withQuery.CTEs.First;
        var cteSelectBody = ((SqlSelect)cte.Query).SelectBody;
        asCorrelationName = null;
        if (cteSelectBody.FromClause.Tables.First is SqlTableOrQueryFactor tableOrQueryFactor)
        {
            asCorrelationName = tableOrQueryFactor.GetOption<SqlAsCorrelationName>()!;
            return tableOrQueryFactor.TableOrQuery;
        }
        return cte.QueryName;
    }

    /// <summary>
    /// Builds SELECT * FROM ..., with the WHERE clause placed after FROM when one is given.
    /// </summary>
    public static SqlSelect GetNewSelect(SqlFromClause fromClause, SqlWhereClause? whereClause = null)
    {
        var selectAll = new List<SqlExpr>() { Sql.SingleNameExpr("*") };
        var bodyClauses = new List<SqlSelectBodyClause>() { fromClause };
        if (whereClause != null)
        {
            bodyClauses.Add(whereClause);
        }
        var selectBody = Sql.SelectBody(null, selectAll, bodyClauses);

        return Sql.Select(selectBody);
    }
}
