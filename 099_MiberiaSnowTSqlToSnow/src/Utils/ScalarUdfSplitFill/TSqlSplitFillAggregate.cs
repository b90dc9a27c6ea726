/*
 * Immutable record bundling a separator expression, its length and a descending flag.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfSplitFill;

public sealed record TSqlSplitFillAggregate(
    SqlExpr Separator,
    int SeparatorLength,
    bool Descending);
