using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;

/// <summary>
/// The string-truncation fact of a scalar-UDF inline: the converted value (<paramref name="Value"/>), the
/// VARCHAR length n (<paramref name="Length"/>), and whether the value is cast when its bound fits
/// (<paramref name="CastsWhenBoundFits"/>).
/// </summary>
public sealed record TSqlFoldTruncation(SqlExpr Value, long Length, bool CastsWhenBoundFits);
