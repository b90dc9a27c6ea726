using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Named DBCC surface shared across the Transact converter. Syntax lives here
/// exactly once; each feature builds its set from these constants.
/// </summary>
public static class TSqlDbccSyntax
{
    public const string CheckIdent = "CHECKIDENT";
    public const string CheckDb = "CHECKDB";

    /// <summary>
    /// Reports whether <paramref name="argument"/> is an option keyword token, case
    /// insensitively. Shared by the DBCC option classifier and the CHECKIDENT
    /// rewrite recognizer.
    /// </summary>
    public static bool IsOptionKeyword(SqlArgumentBase argument, string keyword)
        => argument.ToRegularArgument()?.Expr is SqlExprName name
            && string.Equals(name.GetName(NameFormat.UseTextWithBracketsIfNonTrivial), keyword, StringComparison.OrdinalIgnoreCase);
}
