// Added: the DataStage BASIC expression translator's concrete class, its context and the two kinds it reads
// are in no file; written from their callers (DsxExpressionTranslation, DsxFilterPredicate and the
// BaseDsBasicExpressionTranslator parts), only the members they call; and, at the end, the members of
// BaseDsBasicExpressionTranslator that its parts call and none holds. The context's boolean argument is false
// at both callers and read by no member.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.Ds.DsBasicExpr.AST;
using Keyword = Snowflake.Ds.DsBasicExpr.AST.Keyword;
using LiteralKind = Snowflake.Ds.DsBasicExpr.AST.LiteralKind;
using Operator = Snowflake.Ds.DsBasicExpr.AST.Operator;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

/// <summary>
/// Translates DataStage BASIC expressions into the SQL of dbt models.
/// </summary>
public sealed class DsBasicExpressionToDbtSqlTranslator : BaseDsBasicExpressionTranslator
{
}

/// <summary>The comparison a BASIC operator or keyword stands for.</summary>
public enum ComparisonKind
{
    Equal,
    NotEqual,
    Less,
    LessOrEqual,
    Greater,
    GreaterOrEqual,
}

/// <summary>The kind of the target column's type, as the date-difference translation reads it.</summary>
public enum DsBasicTargetKind
{
    Unknown,
    Temporal,
    Numeric,
}

/// <summary>
/// What one translation knows of its surroundings: the types and columns of the identifiers in scope, the
/// target column, the declared job parameters, and the first reason found for an unsupported part.
/// </summary>
public sealed class DsxBasicExpressionTranslationContext(
    IReadOnlyDictionary<string, string>? identifierTypes,
    Func<SqlCompound, IssueName, object[], SqlCompound>? addEwi = null,
    string? characterSet = null,
    IReadOnlyDictionary<string, string>? linkRenames = null,
    IReadOnlyDictionary<string, string>? columnRenames = null,
    Column? targetColumn = null,
    Func<string, bool>? isDeclaredParameter = null,
    bool unusedFlag = false,
    IReadOnlyDictionary<string, Column>? identifierColumns = null)
{
    public string? CharacterSet { get; } = characterSet;

    public Column? TargetColumn { get; } = targetColumn;

    public IReadOnlyDictionary<string, Column> IdentifierColumns { get; } =
        identifierColumns ?? new Dictionary<string, Column>(StringComparer.OrdinalIgnoreCase);

    public string? UnsupportedReason { get; private set; }

    /// <summary>Keeps the first reason, so the outcome names the first unsupported part.</summary>
    public void MarkUnsupported(string reason) => UnsupportedReason ??= reason;

    public bool IsJobParameterDeclared(string name) => isDeclaredParameter?.Invoke(name) ?? false;

    public string RenameLinkNameIfRequired(string linkName) =>
        linkRenames != null && linkRenames.TryGetValue(linkName, out var renamed) ? renamed : linkName;

    public string RenameColumnNameIfRequired(string columnName) =>
        columnRenames != null && columnRenames.TryGetValue(columnName, out var renamed) ? renamed : columnName;

    /// <summary>With no handler the expression comes back unchanged, as in the SSIS translation context.</summary>
    public T AddEwiToExpression<T>(T expression, IssueName issueName, params object[] args)
        where T : SqlCompound
        => addEwi != null ? (T)addEwi(expression, issueName, args) : expression;

    /// <summary>
    /// The declared type of an identifier (by its whole name, then by its column part), VARCHAR for a string
    /// literal or a concatenation; null where nothing declares one.
    /// </summary>
    public string? ResolveType(DsBasicExprExpression expression) => expression switch
    {
        DsBasicExprIdentRef identRef => LookUpType(identRef.Id.Text),
        DsBasicExprNestedExpr nested => ResolveType(nested.Expr),
        DsBasicExprLiteralExpr { Value.Kind: LiteralKind.SingleQuoteString or LiteralKind.DoubleQuoteString or LiteralKind.BackslashString } => "VARCHAR",
        DsBasicExprBinaryExpr { Operator.Kind: Operator.Concat } => "VARCHAR",
        DsBasicExprKeywordBinaryExpr { Operator.Kind: Keyword.Cat } => "VARCHAR",
        _ => null,
    };

    public bool ResolvedTypeIsString(DsBasicExprExpression expression)
    {
        var type = ResolveType(expression);
        return type != null
            && (type.StartsWith("VARCHAR", StringComparison.OrdinalIgnoreCase)
                || type.StartsWith("CHAR", StringComparison.OrdinalIgnoreCase)
                || type.StartsWith("STRING", StringComparison.OrdinalIgnoreCase)
                || type.StartsWith("TEXT", StringComparison.OrdinalIgnoreCase));
    }

    private string? LookUpType(string name)
    {
        if (identifierTypes == null)
        {
            return null;
        }
        if (identifierTypes.TryGetValue(name, out var type))
        {
            return type;
        }
        var dot = name.LastIndexOf('.');
        return dot >= 0 && identifierTypes.TryGetValue(name[(dot + 1)..], out var columnType) ? columnType : null;
    }
}

/// <summary>
/// The members of the shared translation logic that its other parts call and no part holds: the fallback for
/// a call it cannot translate, the date-conversion tables of ICONV and OCONV, the NUMBER(p,s) pattern, and the
/// string functions its dispatch table names.
/// </summary>
public abstract partial class BaseDsBasicExpressionTranslator
{
    /// <summary>NUMBER(p[,s]), NUMERIC(p[,s]) or DECIMAL(p[,s]), with groups p and s.</summary>
    private static readonly Regex NumberPrecisionScalePattern = new(
        @"^\s*(?:NUMBER|NUMERIC|DECIMAL)\s*\(\s*(?<p>\d+)\s*(?:,\s*(?<s>\d+)\s*)?\)\s*$",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

    /// <summary>ICONV date conversions (D, separator, field order, widths) and the TRY_TO_DATE format each reads.</summary>
    private static readonly IReadOnlyDictionary<string, string> IconvDateFormats = BuildDateFormats();

    /// <summary>OCONV date conversions and the TO_CHAR format each writes: the same table as ICONV's.</summary>
    private static readonly IReadOnlyDictionary<string, string> OconvDateFormats = IconvDateFormats;

    private static Dictionary<string, string> BuildDateFormats()
    {
        var formats = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var separator in new[] { "-", "/", "." })
        {
            formats[$"D{separator}YMD[4,2,2]"] = $"YYYY{separator}MM{separator}DD";
            formats[$"D{separator}DMY[2,2,4]"] = $"DD{separator}MM{separator}YYYY";
            formats[$"D{separator}MDY[2,2,4]"] = $"MM{separator}DD{separator}YYYY";
        }
        formats["DYMD[4,2,2]"] = "YYYYMMDD";
        return formats;
    }

    /// <summary>A call the translator has no SQL for marks the translation unsupported, naming the function.</summary>
    private SqlExpr EmitUnsupportedCall(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => Unsupported(ctx, "Unsupported function: " + call.FunctionName.Text);

    /// <summary>CONVERT(from, to, string): each character of from in string becomes the one of to at its place.</summary>
    private SqlExpr TranslateConvert(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => call.Args.Count == 3
            ? CallFn("TRANSLATE", Translate(call.Args[2], ctx), Translate(call.Args[0], ctx), Translate(call.Args[1], ctx))
            : EmitUnsupportedCall(call, ctx);

    /// <summary>Snowflake strings are Unicode, so the conversion keeps the value.</summary>
    private SqlExpr TranslateUstringToString(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => call.Args.Count == 1 ? Translate(call.Args[0], ctx) : EmitUnsupportedCall(call, ctx);

    private SqlExpr TranslateStringToUstring(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => TranslateUstringToString(call, ctx);

    /// <summary>FIELD(string, delimiter, occurrence [, fields]), as the substring access with three indices.</summary>
    private SqlExpr TranslateField(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx) => call.Args.Count switch
    {
        3 => CallFn("SPLIT_PART", Translate(call.Args[0], ctx), Translate(call.Args[1], ctx), Translate(call.Args[2], ctx)),
        4 => TranslateFieldExtraction(call.Args[0], call.Args[1], call.Args[2], call.Args[3], ctx),
        _ => EmitUnsupportedCall(call, ctx),
    };

    /// <summary>SUBSTRINGS(string, start, length), as the substring access with two indices.</summary>
    private SqlExpr TranslateSubstrings(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => call.Args.Count == 3
            ? TranslateSubstringSlice(call.Args[0], call.Args[1], call.Args[2], ctx)
            : EmitUnsupportedCall(call, ctx);

    /// <summary>INDEX(string, substring, 1): the position of the first occurrence; other occurrences are not translated.</summary>
    private SqlExpr TranslateIndex(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => call.Args.Count == 3
           && call.Args[2] is DsBasicExprLiteralExpr { Value: { Kind: LiteralKind.Integer, Text: "1" } }
            ? CallFn("POSITION", Translate(call.Args[1], ctx), Translate(call.Args[0], ctx))
            : EmitUnsupportedCall(call, ctx);

    /// <summary>CHANGE(string, substring, replacement): every occurrence replaced; the occurrence and start forms are not translated.</summary>
    private SqlExpr TranslateChange(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => call.Args.Count == 3
            ? CallFn("REPLACE", Translate(call.Args[0], ctx), Translate(call.Args[1], ctx), Translate(call.Args[2], ctx))
            : EmitUnsupportedCall(call, ctx);

    /// <summary>EREPLACE(string, substring, replacement), as CHANGE.</summary>
    private SqlExpr TranslateEreplace(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => TranslateChange(call, ctx);
}
