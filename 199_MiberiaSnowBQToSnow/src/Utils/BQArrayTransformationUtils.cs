using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.Sql.Ast;
using Miberia.BQ.SymbolTable;

namespace Miberia.Snow.BQToSnow.Utils;

/// <summary>
/// Utilities for transforming array operations from BigQuery
/// </summary>
public static class BQArrayTransformationUtils
{
    /// <summary>
    /// Determines whether an expression requires an IfNull function validation based on its type.
    /// </summary>
    /// <param name="expr">The SQL expression to validate</param>
    /// <param name="resolver">The symbol resolver for type determination</param>
    /// <returns>True if the expression is an array type, false otherwise</returns>
    public static bool HasToAddIfNullValidation(SqlExpr expr, IAnsiSymbolResolver resolver)
    {
        // Array literals are never null, so only other array-typed expressions get wrapped.
        return expr is not BQArrayLiteralExpr && IsArrayType(expr, resolver);
    }

    /// <summary>
    /// Determines whether an expression is of array type.
    /// </summary>
    /// <param name="expr">The SQL expression to validate</param>
    /// <param name="resolver">The symbol resolver for type determination</param>
    /// <returns>True if the expression is of array type, false otherwise</returns>
    public static bool IsArrayType(SqlExpr expr, IAnsiSymbolResolver resolver)
    {
        var type = BQTypeSolver.Instance.GetType(expr, x => resolver.GetSymbol(x));

        return type == SqlType.Array;
    }

    /// <summary>
    /// Wraps the expression as IFNULL(expr, []) so a null array becomes an empty array.
    /// </summary>
    public static SqlFunctionExpr AddIfNullValidation(SqlExpr arrayExpr)
    {
        var emit = SqlEmit.Instance;
        List<SqlArgumentBase> ifNullArguments =
        [
            emit.Argument(arrayExpr),
            emit.Argument(BQEmit.Instance.ArrayLiteralExpr())
        ];

        return emit.FunctionExpr(
            emit.SingleNameExpr("IFNULL"),
            emit.ArgumentList(ifNullArguments)
        );
    }

    /// <summary>
    /// Returns indexes rather than rewriting in place, so callers can decide later whether to apply
    /// the wrapping; an empty list yields no indexes.
    /// </summary>
    public static IEnumerable<int> GetExpressionsRequiringNullValidationIndexes(IList<SqlExpr> expressions, IAnsiSymbolResolver resolver)
    {
        var arrayExpressionIndexes = new List<int>();

        for (int i = 0; i < expressions.Count; i++)
        {
            if (HasToAddIfNullValidation(expressions[i], resolver))
                arrayExpressionIndexes.Add(i);
        }

        return arrayExpressionIndexes;
    }

    /// <summary>
    /// Mutates and returns the same list; every index must be within its bounds, and a duplicate
    /// index wraps that expression twice.
    /// </summary>
    public static List<SqlExpr> AddIfNullValidationToExpressionsAtIndexes(List<SqlExpr> expressions, IEnumerable<int> indexes)
    {
        foreach (var index in indexes)
        {
            expressions[index] = AddIfNullValidation(expressions[index]);
        }

        return expressions;
    }
}
