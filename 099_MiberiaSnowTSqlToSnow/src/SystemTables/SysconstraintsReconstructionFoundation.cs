/*
 * Reads table-scoped sysconstraints filters of the form `id = OBJECT_ID(N'schema.table')` and
 * `OBJECT_NAME(constid) = 'name'`. The static matcher walks a conjunction, sorts each equality
 * into table comparisons or constraint names, and pairs them only when one constraint name is
 * present. The exported predicate combines a decorated constraint name with the same table
 * matcher. It then asks the injected constraint-target index whether that constraint is listed for
 * the table.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Reads a table-scoped sysconstraints OBJECT_ID predicate and checks that its constraint is listed
/// among the constraints of that table.
/// </summary>
[Export(typeof(ITSqlSysconstraintsObjectIdPredicate))]
public class TSqlSysconstraintsObjectIdPredicate : ITSqlSysconstraintsObjectIdPredicate
{
    /// <summary>
    /// Looks up whether a constraint name is recorded against a given schema and table.
    /// </summary>
    private readonly ITSqlDroppedConstraintTargetIndex constraintTargets;

    [ImportingConstructor]
    public TSqlSysconstraintsObjectIdPredicate(ITSqlDroppedConstraintTargetIndex constraintTargets)
    {
        this.constraintTargets = constraintTargets;
    }

    public bool TryRead(SqlEql comparison, TSqlToSnowContext ctx, out string schemaName, out string tableName)
    {
        var constraintName = TSqlDecorations.GetSysconstraintsObjectIdConstraintName(comparison, ctx.ItemInstance);
        // Both the constraint-name decoration and a two-part `OBJECT_ID` literal are required. If
        // either is missing, both outputs are reset to empty and the method returns false.
        if (string.IsNullOrEmpty(constraintName)
            || !TSqlSysconstraintsObjectIdTableMatch.TryRead(comparison, out schemaName, out tableName))
        {
            schemaName = string.Empty;
            tableName = string.Empty;
            return false;
        }

        // On this path the schema and table outputs stay filled even when the index lookup returns
        // false.
        return constraintTargets.IsListedInTableConstraints(
            schemaName,
            tableName,
            constraintName,
            ctx.SymbolResolver?.DefaultSchema ?? string.Empty);
    }
}

/// <summary>
/// Matching utilities for table-scoped <c>WHERE id = OBJECT_ID(N'schema.table')</c> in
/// sysconstraints queries. Does not assume column qualifier (<c>sc.</c> vs unqualified).
/// </summary>
public static class TSqlSysconstraintsObjectIdTableMatch
{
    private const string IdColumnName = "id";
    private const string ConstraintIdColumnName = "constid";
    private const int SchemaQualifiedPartCount = 2;

    /// <summary>
    /// Collects the <c>id = OBJECT_ID(...)</c> comparisons of a conjunction and pairs each with the constraint
    /// name compared against <c>OBJECT_NAME(constid)</c>. Returns no pairs unless exactly one constraint name is found.
    /// </summary>
    public static List<(SqlEql Comparison, string ConstraintName)> RowFilterComparisons(SqlExpr? condition)
    {
        // An explicit stack walks nested ANDs and parentheses without recursion.
        var comparisons = new List<SqlEql>();
        var constraintNames = new List<string>();
        var pending = new Stack<SqlExpr?>();
        pending.Push(condition);

        while (pending.Count > 0)
        {
            switch (pending.Pop().GetExpr())
            {
                case SqlAnd conjunction:
                    // Right is pushed before left, so left operands are popped first and
                    // comparisons keep their textual order.
                    pending.Push(conjunction.Right);
                    pending.Push(conjunction.Left);
                    break;
                case SqlParenthesizedBooleanValueExpression parenthesized:
                    pending.Push(parenthesized.BooleanValueExpression);
                    break;
                // Each equality is tried as a table comparison first and only otherwise as a
                // constraint name. Any other node, including OR, is not descended into.
                case SqlEql comparison:
                    if (TryRead(comparison, out _, out _))
                    {
                        comparisons.Add(comparison);
                    }
                    else if (TryReadConstraintName(comparison, out var constraintName))
                    {
                        constraintNames.Add(constraintName);
                    }
                    break;
            }
        }

        // `id = OBJECT_ID(N'dbo.T') AND OBJECT_NAME(constid) = 'PK_T'` yields one pair
        // `(comparison, "PK_T")`. Zero names, or two names, yield an empty list even if table
        // comparisons were found.
        return constraintNames.Count != 1
            ? []
            : comparisons.ConvertAll(comparison => (comparison, constraintNames[0]));
    }

    /// <summary>
    /// Reads the schema and object parts of <c>id = OBJECT_ID(N'schema.table')</c>, with the column on either side.
    /// </summary>
    public static bool TryRead(SqlEql comparison, out string schemaPart, out string objectPart)
    {
        schemaPart = string.Empty;
        objectPart = string.Empty;

        // The `id` column may sit on either side of the equality. Any other shape yields null and
        // fails the check below.
        SqlFunctionExpr? function = (comparison.Left, comparison.Right) switch
        {
            (TSqlSingleNameExpr column, SqlFunctionExpr call) when IsIdColumn(column) => call,
            (SqlFunctionExpr call, TSqlSingleNameExpr column) when IsIdColumn(column) => call,
            _ => null,
        };

        // The call must be a case-insensitive `OBJECT_ID` with exactly one string-literal
        // argument, and that literal must contain no double quote.
        if (function is null
            || function.ArgumentList is null
            || function.ArgumentList.Arguments is not { Count: 1 }
            || !function.GetFunctionName(NameFormat.FullyQualified).Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase)
            || !TSqlStringLiteral.TryGetValue(FunctionArgumentUtils.GetExpression(function.ArgumentList.Arguments[0]), out var objectName)
            || objectName.Contains('"'))
        {
            return false;
        }

        // Only exactly two name parts are accepted. `'dbo.T'` passes, while `'T'` or `'db.dbo.T'`
        // fail.
        var parts = TSqlObjectIdNameParts.Split(objectName);
        return parts.Count == SchemaQualifiedPartCount
            && TSqlObjectIdNameParts.TryReadSchemaAndObject(parts, out schemaPart, out objectPart);
    }

    /// <summary>
    /// Reads the constraint name compared against <c>OBJECT_NAME(constid)</c>, with the literal on either side.
    /// </summary>
    public static bool TryReadConstraintName(SqlEql comparison, out string constraintName)
    {
        constraintName = string.Empty;

        SqlFunctionExpr function;
        SqlExpr value;
        // When both sides are function calls, the left one is taken as the candidate, and the
        // right side is then treated as the literal.
        if (comparison.Left is SqlFunctionExpr left)
        {
            function = left;
            value = comparison.Right;
        }
        else if (comparison.Right is SqlFunctionExpr right)
        {
            function = right;
            value = comparison.Left;
        }
        else
        {
            return false;
        }

        // The call must be `OBJECT_NAME` over a single unqualified column whose normalized name
        // matches `constid` under the identifier comparer.
        if (function.ArgumentList is null
            || function.ArgumentList.Arguments is not { Count: 1 }
            || !function.GetFunctionName(NameFormat.FullyQualified).Equals(
                "OBJECT_NAME",
                StringComparison.OrdinalIgnoreCase)
            || FunctionArgumentUtils.GetExpression(function.ArgumentList.Arguments[0]) is not TSqlSingleNameExpr column
            || !TSqlSystemTablesUtilities.IdentifierComparer.Equals(
                column.GetName(NameFormat.Normalized), ConstraintIdColumnName))
        {
            return false;
        }

        // The other side must be a string literal; otherwise the method returns false.
        return TSqlStringLiteral.TryGetValue(value, out constraintName);
    }

    private static bool IsIdColumn(TSqlSingleNameExpr column)
    {
        return TSqlSystemTablesUtilities.IdentifierComparer.Equals(column.GetName(NameFormat.Normalized), IdColumnName);
    }
}
