using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Reads the object name OBJECTPROPERTY is asked about from an OBJECT_ID('...') argument.
/// </summary>
public static class TSqlObjectPropertyObjectName
{
    /// <summary>
    /// Brackets and double quotes mark quoted identifiers, which this class declines to split.
    /// </summary>
    private static readonly char[] QuotingCharacters = ['[', ']', '"'];
    private const string ObjectIdFunction = "OBJECT_ID";
    private const string ObjectIdUdfSuffix = "OBJECT_ID_UDF";

    /// <summary>
    /// Recognizes the one-argument object identifier OBJECTPROPERTY takes and reads its
    /// 'schema.name' form; whether the name resolves to something is not read here.
    /// </summary>
    public static bool TryReadFromObjectId(SqlExpr expression, out string? schemaName, out string objectName)
    {
        schemaName = null;
        objectName = string.Empty;
        return TryReadObjectIdName(expression, out var written)
               && TrySplitWrittenName(written, out schemaName, out objectName);
    }

    /// <summary>
    /// Reads the name written between the parentheses of OBJECT_ID, leaving it unsplit. Shared with
    /// OBJECTPROPERTY after the runtime argument is traced back to the literal the variable holds.
    /// </summary>
    public static bool TryReadObjectIdName(SqlExpr expression, out string written)
    {
        written = string.Empty;
        // Only a call with exactly one argument is read; OBJECT_ID with an object type argument is
        // refused.
        if (expression is not SqlFunctionExpr functionExpr
            || functionExpr.ArgumentList?.Arguments.Count != 1
            || !IsObjectIdFunction(functionExpr))
        {
            return false;
        }
        return TryReadStringLiteral(functionExpr.ArgumentList.Arguments[0].GetExpression(), out written);
    }

    /// <summary>
    /// Whether the expression calls OBJECT_ID, also under a name that ends in OBJECT_ID_UDF.
    /// </summary>
    public static bool IsObjectIdFunction(SqlExpr expression)
    {
        if (expression is not SqlFunctionExpr functionExpr)
        {
            return false;
        }
        if (functionExpr.CompareFunctionName(ObjectIdFunction, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        var name = functionExpr.GetFunctionName();
        // A null function name counts as no match.
        return name is not null && name.EndsWith(ObjectIdUdfSuffix, StringComparison.OrdinalIgnoreCase);
    }

    private static bool TryReadStringLiteral(SqlExpr expression, out string written)
    {
        written = string.Empty;
        if (expression is not ISqlLiteral literal)
        {
            return false;
        }

        // A national literal spells N before the opening quote and still carries the quotes in its
        // value, so a value starting with N that has no quote after it is not a string at all.
        var spelling = literal.GetLiteral(LiteralFormat.Raw).TrimStart('N', 'n');
        // A quote must follow any leading N, and the spelling needs at least two characters to
        // hold both quotes.
        if (spelling.Length < 2 || spelling[0] != '\'')
        {
            return false;
        }

        // The literal's value, without the quotes. T-SQL names are case-insensitive, so the name
        // is upcased when it is split.
        written = literal.GetLiteral(LiteralFormat.Unquoted);
        return true;
    }

    /// <summary>
    /// Splits 'schema.name' into its parts. A name that carries quoting punctuation is not split:
    /// quoted identifiers are not folded the way SQL Server folds them, so matching one against
    /// INFORMATION_SCHEMA would answer for a different object.
    /// </summary>
    public static bool TrySplitWrittenName(string? written, out string? schemaName, out string objectName)
    {
        schemaName = null;
        objectName = string.Empty;

        if (string.IsNullOrWhiteSpace(written) || written.IndexOfAny(QuotingCharacters) >= 0)
        {
            return false;
        }

        var parts = written.Split('.');
        // Three- and four-part names, and empty parts as in 'dbo..T' or '.T', are refused.
        if (parts.Length > 2 || Array.Exists(parts, string.IsNullOrWhiteSpace))
        {
            return false;
        }

        // 'dbo . Orders' gives schema DBO and object ORDERS; a one-part name leaves the schema
        // null.
        objectName = parts[^1].Trim().ToUpperInvariant();
        if (parts.Length == 2)
        {
            schemaName = parts[0].Trim().ToUpperInvariant();
        }
        return true;
    }
}
