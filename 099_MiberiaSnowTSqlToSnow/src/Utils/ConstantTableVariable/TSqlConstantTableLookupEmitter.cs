using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Utils.ConstantTableVariable;

/// <summary>
/// Decides how a read of a constant columnar table variable is emitted, either
/// kept with a warning, as a membership check or as a CASE lookup.
/// </summary>
public static class TSqlConstantTableLookupEmitter
{
    private const string TableVariableReadInUdf =
        "A TABLE VARIABLE READ IN A SNOWFLAKE SCRIPTING USER DEFINED FUNCTION";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Decorates the read with a warning and keeps it unchanged.
    /// </summary>
    /// <param name="read">The read of the columnar table variable column.</param>
    /// <param name="context">The current convert replacer EWI processor context.</param>
    /// <param name="ewiProcessor">The EWI processor that adds the decoration.</param>
    /// <returns>The read, unchanged.</returns>
    public static SqlExpr KeepReported(
        SqlExpr read,
        IReplacerEwiProcessorContext context,
        IEwiProcessor ewiProcessor)
    {
        // The read is left as it is, with the decoration naming the unsupported context.
        ewiProcessor.AddEwiDecoration(
            read,
            context,
            IssueName.TSqlConstantTableVariableColumnRead,
            Zenletia.Common.AST.CommentPos.Undefined,
            TableVariableReadInUdf);
        return read;
    }

    /// <summary>
    /// Gets the value the read is compared against, that is, the operand that
    /// is not the read of the column.
    /// </summary>
    /// <param name="subQuery">The select subquery the read is the select list of.</param>
    /// <param name="lookup">The constant lookup transferred from the TSql script.</param>
    /// <returns>The compared operand, or null when no equality comparison consumes the read.</returns>
    public static SqlExpr? ComparedValue(SqlSubQuery subQuery, TSqlConstantTableLookup lookup)
    {
        // Only a select with a WHERE clause can hold the comparison that consumes the read.
        if (subQuery.QueryExpression is not SqlSelect
            {
                SelectBody.WhereClause: { } where,
            })
        {
            return null;
        }

        // Parentheses around the condition are ignored; any condition other than a single equality
        // yields null.
        if (TSqlConstantTableVariableRecognizer.Unparenthesized(where.Condition) is not SqlEql equality)
        {
            return null;
        }

        // The operand on the opposite side of the column is the value compared, for example with
        // the column on the left of "col = @x" the result is @x.
        return lookup.ColumnIsLeftOperand ? equality.Right : equality.Left;
    }

    /// <summary>
    /// Checks whether the value is the column value of one of the rows,
    /// emitted as value IN (key, ...).
    /// </summary>
    /// <param name="value">The value to check.</param>
    /// <param name="lookup">The constant lookup transferred from the TSql script.</param>
    /// <returns>The emitted membership check.</returns>
    public static SqlExpr Membership(SqlExpr value, TSqlConstantTableLookup lookup)
    {
        // Each key becomes a literal, in row order, inside the IN list.
        var keys = new List<SqlExpr>(lookup.Keys.Count);
        foreach (var key in lookup.Keys)
        {
            keys.Add(Sql.LiteralExpr(key));
        }

        return Sql.InPredicate(
            value,
            Sql.ParenthesizedExpr(keys),
            null);
    }

    /// <summary>
    /// Gets the value assigned with the column value of the row whose key the
    /// value is, emitted as a CASE expression returning NULL when no row
    /// matches.
    /// </summary>
    /// <param name="value">The key whose row is looked up.</param>
    /// <param name="lookup">The constant lookup transferred from the TSql script.</param>
    /// <returns>The emitted lookup.</returns>
    public static SqlExpr Lookup(SqlExpr value, TSqlConstantTableLookup lookup)
    {
        // One WHEN per row plus the ELSE, so with three rows the list holds four options.
        var rows = new List<SqlCaseOption>(lookup.Keys.Count + 1);
        for (var index = 0; index < lookup.Keys.Count; index++)
        {
            // Keys and values are paired by index, so Values needs at least as many entries as
            // Keys.
            rows.Add(
                Sql.CaseWhen(
                    Sql.LiteralExpr(lookup.Keys[index]),
                    Text(lookup.Values[index])));
        }

        // A value that matches no key yields NULL.
        rows.Add(Sql.CaseElse(Sql.LiteralExpr(SqlLiteral.Null)));
        return Sql.CaseExpr(value, Sequence.Create(rows));
    }

    /// <summary>
    /// A null assigned value becomes a NULL literal rather than a string literal.
    /// </summary>
    private static SqlExpr Text(string? text) =>
        text == null ? Sql.LiteralExpr(SqlLiteral.Null) : Sql.LiteralExpr(text);
}
