using System;
using System.Text;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Shared check that a function call names <c>DIFFERENCE</c> directly, as a single ASCII identifier
/// compared case-insensitively.
/// </summary>
public static class TSqlDifferenceFunctionProof
{
    /// <summary>
    /// A qualified name such as dbo.DIFFERENCE is not a single name and fails; the length check and
    /// ASCII check come before the case-insensitive comparison.
    /// </summary>
    public static bool HasDirectAsciiName(SqlFunctionExpr node)
        => node.Name is TSqlSingleNameExpr { Name: { } name } &&
           name.Text is { Length: 10 } text &&
           Ascii.IsValid(text.AsSpan()) &&
           text.Equals("DIFFERENCE", StringComparison.OrdinalIgnoreCase);
}
