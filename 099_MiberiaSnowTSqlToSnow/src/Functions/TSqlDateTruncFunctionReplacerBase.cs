/*
 * Decides whether a TSQL DATETRUNC call can be rewritten for Snowflake, and supplies the helpers
 * that the datepart-specific subclasses use to build the replacement. IsApplicable needs two
 * things: the subclass must claim the datepart through HandlesDatepart, and the shared Rewrites
 * checks must pass. The datepart name in the first argument is looked up either in CalendarParts,
 * which folds TSQL abbreviations onto one part name, or in IsoWeekParts. The operand must then be
 * shown to be a date/time value: an untyped NULL, an ISO-like string literal, a nested DATETRUNC
 * that itself qualifies, or an expression whose solved type is a datetime type, with columns
 * resolved directly or through synonyms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Synonyms;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions;

public abstract class TSqlDateTruncFunctionReplacerBase : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Index of the date/time operand; index 0 holds the datepart name.
    /// </summary>
    protected const int ValuePosition = 1;

    /// <summary>
    /// Keys match case-insensitively, so "YYYY", "yy" and "Year" all give "year"; "dayofyear", "dy"
    /// and "y" fold onto "day" as well.
    /// </summary>
    private static readonly Dictionary<string, string> CalendarParts = new(StringComparer.OrdinalIgnoreCase)
    {
        { "year", "year" },
        { "yyyy", "year" },
        { "yy", "year" },
        { "quarter", "quarter" },
        { "qq", "quarter" },
        { "q", "quarter" },
        { "month", "month" },
        { "mm", "month" },
        { "m", "month" },
        { "day", "day" },
        { "dd", "day" },
        { "d", "day" },
        { "dayofyear", "day" },
        { "dy", "day" },
        { "y", "day" },
        { "hour", "hour" },
        { "hh", "hour" },
        { "minute", "minute" },
        { "mi", "minute" },
        { "n", "minute" },
        { "second", "second" },
        { "ss", "second" },
        { "s", "second" },
        { "millisecond", "millisecond" },
        { "ms", "millisecond" },
        { "microsecond", "microsecond" },
        { "mcs", "microsecond" }
    };

    /// <summary>
    /// ISO week names get no single target part here; subclasses detect them through IsIsoWeek and
    /// build their own expression.
    /// </summary>
    private static readonly HashSet<string> IsoWeekParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "iso_week",
        "isowk",
        "isoww"
    };

    /// <summary>
    /// Rewrites requires exactly this many arguments (datepart and value) before it indexes
    /// ValuePosition.
    /// </summary>
    private const int DateTruncArgumentCount = 2;

    /// <summary>
    /// Used only by GetSymbol, as the fallback when a symbol key does not resolve directly.
    /// </summary>
    private readonly ITSqlSynonymTransformerManager synonymManager;

    protected TSqlDateTruncFunctionReplacerBase(ITSqlSynonymTransformerManager synonymManager)
    {
        this.synonymManager = synonymManager;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override object SelectionKey => "DATETRUNC";

    /// <summary>
    /// HandlesDatepart lets each subclass claim its own datepart family, while Rewrites holds the
    /// checks they all share.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => HandlesDatepart(node) && Rewrites(node, context);

    /// <summary>
    /// Each subclass returns true only for the datepart names it can translate.
    /// </summary>
    protected abstract bool HandlesDatepart(SqlFunctionExpr node);

    /// <summary>
    /// Returns false and leaves targetPart empty when the datepart is missing or not a known
    /// calendar name; for example, "qq" yields "quarter", while "Month" already equals "month"
    /// ignoring case and is returned as written.
    /// </summary>
    protected static bool TryGetCalendarPart(SqlFunctionExpr node, out string targetPart)
    {
        targetPart = string.Empty;

        var sourceDatepart = GetSourceDatepart(node);
        if (sourceDatepart is null ||
            !CalendarParts.TryGetValue(sourceDatepart, out var snowPart))
        {
            return false;
        }

        targetPart = sourceDatepart.Equals(snowPart, StringComparison.OrdinalIgnoreCase)
            ? sourceDatepart
            : snowPart;
        return true;
    }

    /// <summary>
    /// True only for a datepart written as one of the IsoWeekParts names, in any letter case.
    /// </summary>
    protected static bool IsIsoWeek(SqlFunctionExpr node)
    {
        var sourceDatepart = GetSourceDatepart(node);
        return sourceDatepart is not null && IsoWeekParts.Contains(sourceDatepart);
    }

    /// <summary>
    /// Snowflake's DATE_TRUNC, DATEADD and DAYOFWEEKISO all require a
    /// DATE/TIME/TIMESTAMP first operand and reject a bare (collation-bearing) string
    /// literal, so a TSQL string literal is wrapped in an explicit casting function to
    /// give it an unambiguous type. The Snow casting function is fixed per literal kind:
    /// character-string literals -> TO_TIMESTAMP_NTZ. Non-literal operands pass through
    /// unchanged (which keeps the date typed by their own datatype). This applies
    /// regardless of the date-part kind, because every datepart mapping relies on these
    /// Snow functions.
    /// </summary>
    protected static SqlExpr NormalizeValue(SqlExpr value)
    {
        if (value is SqlLiteralExpr literal && IsCharacterStringKind(literal.Literal.Kind))
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_TIMESTAMP_NTZ"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(literal) }));
        }

        return value;
    }

    /// <summary>
    /// A datepart is found only when the first argument is a plain SqlArgument holding a
    /// single-name expression; no arguments, other argument kinds or other expressions give null,
    /// and both lookups then fail.
    /// </summary>
    private static string? GetSourceDatepart(SqlFunctionExpr node)
    {
        if (node.ArgumentList.Arguments.Count == 0 ||
            node.ArgumentList.Arguments[0] is not SqlArgument datepartArgument ||
            datepartArgument.Expr is not ISqlSingleNameExpr datepartName)
        {
            return null;
        }

        return ((ISqlName)datepartName).GetName(NameFormat.Id);
    }

    // Character-string literal kinds as produced by the parser (char/varchar and their
    // National forms). TSQL datetime literals, which are character strings, land here;
    // numeric/binary/datetime-constructor literals stay on-dialect and are not wrapped.
    private static bool IsCharacterStringKind(LiteralKind kind)
        => kind is LiteralKind.String
            or LiteralKind.NlString or LiteralKind.UnicodeString;

    // Accepts text that starts with a YYYY-MM-DD date.
    private static bool IsIsoLikeDatetimeLiteral(string text)
    {
        const int YearDigits = 4;
        const int MonthDigits = 2;
        const int DayDigits = 2;
        const int MinLength = YearDigits + 1 + MonthDigits + 1 + DayDigits;

        // Stops short or empty text before the fixed-index checks below read past its end.
        if (text.Length < MinLength)
        {
            return false;
        }

        return char.IsAsciiDigit(text[0]) &&
            char.IsAsciiDigit(text[1]) &&
            char.IsAsciiDigit(text[2]) &&
            char.IsAsciiDigit(text[3]) &&
            text[4] == '-' &&
            char.IsAsciiDigit(text[5]) &&
            char.IsAsciiDigit(text[6]) &&
            text[7] == '-' &&
            char.IsAsciiDigit(text[8]) &&
            char.IsAsciiDigit(text[9]);
    }

    /// <summary>
    /// The argument count is checked before ValuePosition is indexed, and a call that resolves to a
    /// user-defined function is never rewritten.
    /// </summary>
    private bool Rewrites(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if (node.ArgumentList.Arguments.Count != DateTruncArgumentCount)
        {
            return false;
        }

        // An argument with no expression makes the call non-rewritable.
        if (FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[ValuePosition]) is not { } value)
        {
            return false;
        }

        var typeSolver = TSqlTypeSolver.Instance;
        if (typeSolver.IsUserDefinedFunction(node, key => context.SymbolResolver.GetSymbol(key), out _))
        {
            return false;
        }

        // For calendar parts, any operand that DenotesDateTimeValue accepts qualifies.
        if (TryGetCalendarPart(node, out _))
        {
            return DenotesDateTimeValue(value, context);
        }

        if (IsIsoWeek(node))
        {
            // ISO week is narrower: a function call or other expression qualifies only when it is
            // a column name or a literal.
            return value is SqlExprName or SqlLiteralExpr && DenotesDateTimeValue(value, context);
        }

        return false;
    }

    /// <summary>
    /// Decides from syntax first and falls back to type solving only for operands that are neither
    /// literals nor nested DATETRUNC calls.
    /// </summary>
    private bool DenotesDateTimeValue(SqlExpr value, TSqlToSnowContext context)
    {
        if (value is SqlLiteralExpr literal)
        {
            // An untyped NULL is accepted with no type check.
            if (ExpressionUtils.IsUntypedNullLiteral(literal))
            {
                return true;
            }

            // Other literals must be character strings that begin with a YYYY-MM-DD date; numeric
            // and binary literals are rejected.
            return IsCharacterStringKind(literal.Literal.Kind) &&
                IsIsoLikeDatetimeLiteral(literal.GetLiteral(LiteralFormat.Unquoted));
        }

        // The nested call goes through the full Rewrites checks, including its own datepart and
        // argument count.
        if (value is SqlFunctionExpr function &&
            FunctionArgumentUtils.GetFunctionName(function, NameFormat.Name).Equals("DATETRUNC", StringComparison.OrdinalIgnoreCase))
        {
            // A nested DATETRUNC still needs its own rewrite, so recurse instead of
            // accepting it as an already-normalized operand.
            return Rewrites(function, context);
        }

        // GetSymbol is used as the resolver so that columns reached through synonyms can also be
        // typed.
        var type = TSqlTypeSolver.Instance.GetType(
            value,
            key => GetSymbol(key, context));

        // A type that cannot be solved counts as not a date/time value, so the call is left
        // unchanged.
        return type is not null && context.Mappings.DatetimeTypes.Contains(type.Value);
    }

    /// <summary>
    /// The symbol resolver is tried first, and the synonym manager is asked only when it returns
    /// null.
    /// </summary>
    private ISymbol? GetSymbol(ISymbolKey key, TSqlToSnowContext context)
    {
        var symbol = context.SymbolResolver.GetSymbol(key);
        symbol ??= synonymManager.GetColumnThroughSynonym(key, context.SymbolResolver);
        return symbol;
    }
}
