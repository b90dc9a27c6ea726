using System;
using System.Linq;
using System.Numerics;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Recognizes the TOP 1 over an ascending ROW_NUMBER() key idiom and rewrites it as a QUALIFY
/// filter.
/// </summary>
public static class TSqlRowNumberTiesQualify
{
    /// <summary>
    /// The qualifying ORDER BY key's only ordering qualifier — written as <c>ASC</c>, or the
    /// implicit default when no <c>ASC</c>/<c>DESC</c> is written. A written <c>DESC</c> makes
    /// the key not qualify.
    /// </summary>
    private const string AscKeyword = "ASC";

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// True when the guarded select is the deterministic tie-break read of the idiom:
    /// a row count of literal <c>1</c> over an ascending ROW_NUMBER() key.
    /// </summary>
    public static bool IsIdiom(SqlExpr rowCount, SqlOrderBy orderBy)
        => IsLiteralOne(TSqlTopRewriteUtils.UnwrapCount(rowCount))
           && TryGetSoleAscendingKey(orderBy, out var key)
           && IsRowNumberOverWindow(key);

    /// <summary>
    /// Admits only bodies whose start options are all <c>TOP</c> clauses, whose columns
    /// contain no local variable assignment, and whose clauses are FROM, WHERE, GROUP BY,
    /// HAVING or ORDER BY. Other shapes are rejected.
    /// </summary>
    public static bool HasAdmittedBodyShape(SqlSelectBody body)
    {
        // Start options in source order: only TOP is admitted.
        foreach (var startOption in body.StartOptions)
        {
            if (startOption is not TSqlTopClause)
            {
                return false;
            }
        }

        // Columns in source order: an assignment column would be lifted out of line and its
        // expression would land in two places, so assignment columns are rejected here.
        foreach (var column in body.Columns)
        {
            if (column is TSqlLocalVariableAssignExpression)
            {
                return false;
            }
        }

        // Any other clause kind could change which rows the QUALIFY filter sees, so the whole body
        // is rejected.
        foreach (var clause in body.SelectBodyClauses)
        {
            if (clause is not
                (SqlFromClause or SqlWhereClause or SqlGroupBy or SqlHavingClause or SqlOrderBy))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Builds the <c>QUALIFY key = count</c> predicate from the converted ORDER BY. False when
    /// the ORDER BY is not exactly one ascending ROW_NUMBER() key.
    /// </summary>
    public static bool TryBuildQualify(SqlOrderBy convertedOrderBy, SqlExpr rowCount,
        out SqlQualify qualify)
    {
        qualify = null!;
        if (!TryGetSoleAscendingKey(convertedOrderBy, out var key)
            || !IsRowNumberOverWindow(key))
        {
            return false;
        }

        // Equating the row number with the count keeps exactly the rows whose ROW_NUMBER equals
        // the unwrapped TOP value, e.g. row 1 for TOP 1.
        var isQualifyOne = Sql.Eql(key, TSqlTopRewriteUtils.UnwrapCount(rowCount));
        qualify = Sql.Qualify(isQualifyOne);
        return true;
    }

    /// <summary>
    /// Only an unsigned literal counts; "+1" or "-1" carry a sign and are rejected, while "01"
    /// parses to one and is accepted.
    /// </summary>
    private static bool IsLiteralOne(SqlExpr expr)
        => expr is SqlSignedNumericLiteral { Sign.HasValue: false, Literal: var literal }
           && BigInteger.TryParse(literal.Text, out var value)
           && value.IsOne;

    private static bool TryGetSoleAscendingKey(SqlOrderBy? orderBy, out SqlExpr key)
    {
        key = null!;
        var columns = orderBy?.Columns;
        // Exactly one ORDER BY key without an explicit NULLS ordering qualifies; zero or several
        // keys, or a null ORDER BY, fail.
        if (columns is null || columns.Count != 1
            || columns.First is not SqlOrderDirection { NullsDirec.HasValue: false } direction)
        {
            return false;
        }

        // No written direction means the default ascending order; a written direction must read
        // ASC in any letter case.
        if (direction.Direc.HasValue
            && (direction.Direc.Value is not SqlAscDescDirection ascDesc
                || !string.Equals(ascDesc.Direction.Text, AscKeyword,
                    StringComparison.OrdinalIgnoreCase)))
        {
            return false;
        }

        key = direction.Expr;
        return true;
    }

    /// <summary>
    /// Requires a single-name ROW_NUMBER with no arguments and exactly one OVER clause.
    /// </summary>
    private static bool IsRowNumberOverWindow(SqlExpr key)
        => key is SqlCompositeFunction
            {
                Name: ISqlSingleNameExpr,
                ArgumentList.Arguments.Count: 0,
                PostFunctions.Count: 1
            } function
           && string.Equals(function.GetNodeName(), "ROW_NUMBER", StringComparison.OrdinalIgnoreCase)
           && function.PostFunctions[0] is SqlOverExpression
           {
               // The OVER clause must be an inline specification with no referenced window name
               // and no frame clause.
               Expr: SqlWindowNameOrSpecification { NameOrSpec: { HasValue2: true, Value2: { ExistingWindowName.HasValue: false,
                   FrameClause.HasValue: false } } }
           };
}
