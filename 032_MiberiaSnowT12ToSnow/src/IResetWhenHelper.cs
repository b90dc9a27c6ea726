/*
 * Declares a check that also outputs a string-keyed decoration dictionary, a method that takes
 * such a dictionary with a select body and returns a from clause, and a search that yields a
 * TdWindowUDF and a SqlName from a binary operation and a column list.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public interface IResetWhenHelper
    {
        SqlFromClause EmitSfFromClauseWithResetWhenFunctionality(SqlSelectBody selectBody, Dictionary<string, object> decoration);
        bool IsResetWhenTransformationRequired(SqlSelectBody node, T12ToSnowReplacerContext ctx, out Dictionary<string, object> decoration);
        bool FoundConditionalWindowFunction(SqlBinaryOperation sqlCalculationOperation, Sequence<SqlExpr, SqlComma> sourceColumnList, out TdWindowUDF conditionalWindowFunction, out SqlName conditionalExprName);
    }
}
