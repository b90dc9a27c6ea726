using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static class SystemColumnResultConsumer
{
    // Exact numeric types that keep the catalog's numeric domain under a cast.
    private static readonly HashSet<SqlType> ExactNumericTypes = new HashSet<SqlType>
    {
        (SqlType)568, (SqlType)516, (SqlType)269, (SqlType)270, (SqlType)40,
        (SqlType)143, (SqlType)145, (SqlType)380, (SqlType)799, (SqlType)909
    };

    // Whether a `CAST(<expr> AS <type>)` target is an exact numeric type.
    public static bool CastsToExactNumber(SqlCastSpecification cast)
    {
        SqlDataType typeTarget;
        var castTarget = cast.Target as SqlCastTargetType;
        // A cast to anything but a plain type target, such as a named or domain target, counts as
        // not exact numeric.
        if (castTarget == null || (typeTarget = castTarget.TypeTarget) == null)
        {
            return false;
        }
        var type = TSqlTypeAnalyzer.Instance.CreateType(typeTarget);
        // A type the analyzer cannot build yields null and is treated as not exact numeric.
        return type != null && ExactNumericTypes.Contains(type.Value);
    }

    // Whether the select body is the statement's result: the body of a SELECT without INTO, outside
    // dynamic SQL, whose statement (or its enclosing WITH) is the statement of the nearest batch
    // statement wrapper.
    public static bool IsStatementResult(
        SqlSelectBody body, ArrayList<Compound>.Array parents, TSqlToSnowContext ctx)
    {
        SqlSelect selectStatement;
        Compound statement;
        // A CTE-wrapped select's statement is the WITH statement.
        SqlWithCte withCte;
        // Dynamic SQL anywhere in the parents, or an INTO clause, means the rows are not returned
        // to the caller, so the body is not a result.
        if (!parents.HasOfType<SqlDynamicSqlBlockExpr>(ctx) &&
            (selectStatement = parents.FirstOfType<SqlSelect>(ctx)) != null &&
            ReferenceEquals(selectStatement.SelectBody, body) &&
            !selectStatement.TryGetIntoClause(out SqlInto _))
        {
            statement = selectStatement;
            // For WITH ... SELECT the batch wrapper holds the WITH statement, not the inner
            // SELECT, so comparison must use the WITH.
            withCte = parents.FirstOfType<SqlWithCte>(ctx);
            if (withCte != null && ReferenceEquals(withCte.Statement, selectStatement))
            {
                statement = withCte;
            }
            // Only the nearest batch statement wrapper counts; a select nested deeper in another
            // statement, such as an IF condition, fails the reference check.
            var statementParent = parents.FirstOrDefault(ctx, (_, parent) =>
                parent is TSqlsStat or TSqlStat);
            switch (statementParent)
            {
                case TSqlsStat sqlsStat:
                    return ReferenceEquals(sqlsStat.Statement, statement);
                case TSqlStat tsqlStat:
                    return ReferenceEquals(tsqlStat.Stat, statement);
            }
        }
        return false;
    }

    // Whether the select body is the query of an enclosing cursor declaration.
    public static bool IsCursorQuery(
        SqlSelectBody body, ArrayList<Compound>.Array parents, TSqlToSnowContext ctx)
    {
        SqlSelect selectStatement;
        // Same guards as IsStatementResult: no dynamic SQL, the body belongs to the nearest
        // SELECT, and there is no INTO.
        if (!parents.HasOfType<SqlDynamicSqlBlockExpr>(ctx) &&
            (selectStatement = parents.FirstOfType<SqlSelect>(ctx)) != null &&
            ReferenceEquals(selectStatement.SelectBody, body) &&
            !selectStatement.TryGetIntoClause(out SqlInto _))
        {
            var cursor = parents.FirstOfType<SqlCursorDeclare>(ctx);
            // A cursor declared by name rather than by query has no expression to compare and
            // never matches.
            if (cursor != null && cursor.SetQueryOrName.HasValue && cursor.getExpr().HasValue1)
            {
                return ReferenceEquals(cursor.getExpr().Value1, selectStatement);
            }
        }
        return false;
    }
}
