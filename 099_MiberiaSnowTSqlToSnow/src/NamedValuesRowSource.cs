using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// A single-row derived table built from named values.
/// </summary>
/// <param name="Correlation">Derived-table alias and optional column list.</param>
/// <param name="ColumnNames">Runtime column names bound to the parenthesized row.</param>
/// <param name="Rows">One SQL VALUES row containing one expression per column.</param>
public sealed record NamedValuesRowSource(
    SqlAsCorrelationName Correlation,
    IReadOnlyList<SqlName> ColumnNames,
    IReadOnlyList<SqlParenthesizedExpr> Rows);
