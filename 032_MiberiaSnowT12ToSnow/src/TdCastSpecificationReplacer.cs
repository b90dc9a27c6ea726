/*
 * Rewrites a cast specification from the T12 source tree into the form the SqlSnow target uses,
 * and is exported as an AST delegate for the "T12->SqlSnow" conversion. BeforeChildren runs first:
 * it saves integer and JSON target flags keyed by the cast operand, lets the binding manager mark
 * the operand, and lets two char-slice matchers cache a match. NewNode then tries those slice
 * rewrites. Otherwise it resolves the operand type, falling back on evidence from the FORMAT
 * picture, and applies the first entry of the static Rules table whose predicate accepts the node.
 * Casts whose operand type stays unknown take a separate path that handles FORMAT attributes,
 * integer truncation and string padding. Any FORMAT text of the incoming cast is stored as a
 * decoration on whatever node is returned.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using TdCastSpecification = Miberia.AnsiSql.AST.SqlCastSpecification;
using TdExpr = Miberia.AnsiSql.AST.SqlExpr;
using System.Diagnostics.CodeAnalysis;
using Miberia.Snow.Assessment;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.T12ToSnow.Utilities;
using TdNode = Miberia.AnsiSql.AST.SqlCompound;
using StringComparison = System.StringComparison;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// A composition container gathering delegates for this conversion matches this contract name
/// together with the IExtensibleAstDelegate contract type.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCastSpecificationReplacer
    : TdSingleReplaceAstDelegate<TdCastSpecification, TdExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Serves both as the threshold in TargetSizeShouldChange and as the new length
    /// TransformCastTargetType writes. For example, VARCHAR(10) over DATEADD becomes VARCHAR(40),
    /// while VARCHAR(40) is left alone because 40 is not below 40.
    /// </summary>
    private const int MaxTypeSize = 40;
    // The operand types the resolution and the picture evidence give: none found (what GetTypeCasts
    // returns for an unresolved operand), a numeric picture and a timestamp picture.
    private const SqlType EmptyType = SqlType.UnknownType;
    private const SqlType TypeNumeric = SqlType.Numeric;
    private const SqlType TypeTimeStampLiteral = SqlType.Timestamp;
    /// <summary>
    /// Compared, ignoring case and after the surrounding single quotes are trimmed, by
    /// TryRewriteResolvedMonthDayYearDisplay.
    /// </summary>
    private const string MonthDayYearPicture = "MM/DD/YYYY";
    /// <summary>
    /// IsProvenNumericExpression treats calls to these functions as numeric whatever their
    /// arguments are. Matching ignores case, so "sum" and "Sum" both count.
    /// </summary>
    private static readonly HashSet<string> NumericByConstructionFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "SUM",
        "COUNT",
        "CEILING",
        "CEIL"
    };

    /// <summary>
    /// Calls to these functions count as numeric only when their first argument is itself proven
    /// numeric. MAX(SUM(x)) qualifies; MAX(col) does not, because a plain column name is never
    /// proven numeric.
    /// </summary>
    private static readonly HashSet<string> FollowsFirstArgumentTypeFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "MAX",
        "MIN"
    };
    /// <summary>
    /// An ordered rule table: each entry pairs a predicate over the node, the resolved operand type
    /// and the context with the transform to apply. ProcessCastExpression and
    /// GetPictureEvidencedOperandType scan it in insertion order, and only the first accepting
    /// entry is used, so the order of the Add calls decides precedence when two predicates accept
    /// the same cast.
    /// </summary>
    private static readonly List<(Func<TdCastSpecification, SqlType, T12ToSnowReplacerContext, bool> rule,
        Func<TdCastSpecification, T12ToSnowReplacerContext, TdExpr> transform)> Rules = [];

    /// <summary>
    /// Fills the shared table once, before the class is first used; nothing shown changes it
    /// afterwards, so every instance sees the same rules in the same order.
    /// </summary>
    static TdCastSpecificationReplacer()
    {
        // Predicates that already take the context are passed as method groups, with the
        // null-forgiving operator to match the delegate signature; the other predicates are
        // wrapped in lambdas that discard the context.
        Rules.Add(
            (CastDateToString.IsCastDateToString!,
             CastDateToString.TransformCastDateToString
            )
        );
        Rules.Add(
            (CastTimeToString.IsCastTimeToString!,
             CastTimeToString.TransformCastTimeToString
            )
        );

        Rules.Add(
            (CastTimeStampToString.IsCastTimeStampToString!,
             CastTimeStampToString.TransformCastTimeStampToString
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastDateToDate.IsCastDateToDate(node, type),
                CastDateToDate.TransformCastDateToDate
            )
        );

        // This entry reuses TransformCastDateToDate with a second predicate, so date casts that
        // carry a format reach the same transform as plain date-to-date casts.
        Rules.Add(
            (
                (node, type, _) => CastDateToDate.IsCastDateToDateFormat(node, type),
                CastDateToDate.TransformCastDateToDate
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastDateToNumeric.IsCastDateToNumeric(node, type),
                CastDateToNumeric.TransformCastDateToNumeric
            )
        );

        // Each period-related entry is guarded by !ctx.UsePeriodDatatype. When the context keeps a
        // period data type, these entries never match, and such casts fall through to later rules
        // or to the format handling.
        Rules.Add(
            (
                (node, type, ctx) => !ctx.UsePeriodDatatype && CastDateToPeriod.IsCastDateToPeriod(node, type),
                CastDateToPeriod.TransformCastDateToPeriod
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastDateToTimestamp.IsCastDateToTimestamp(node, type),
                CastDateToTimestamp.TransformCastDateToTimestamp
            )
        );

        Rules.Add(
            (
                (node, type, ctx) => !ctx.UsePeriodDatatype && CastPeriodToDate.IsCastPeriodToDate(node, type),
                CastPeriodToDate.TransformCastPeriodToDate
            )
        );

        Rules.Add(
            (
                (node, type, ctx) => !ctx.UsePeriodDatatype && CastPeriodToString.IsCastPeriodToString(node, type),
                CastPeriodToString.TransformCastPeriodToString
            )
        );

        Rules.Add(
            (
                (node, type, ctx) => !ctx.UsePeriodDatatype && CastPeriodToTimestamp.IsCastPeriodToTimestamp(node, type),
                CastPeriodToTimestamp.TrasformCastPeriodToTimestamp
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastStringToDateTime.IsCastStringToDateTime(node, type),
                CastStringToDateTime.TransformCastStringToDateTime
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastStringToNumeric.IsCastStringToNumeric(node, type),
                CastStringToNumeric.TransformCastStringToNumeric
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastStringToString.IsCastStringToString(node, type),
                CastStringToString.TransformCastStringToString
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastStringToJson.IsCastStringToJson(node, type),
                CastStringToJson.TransformCastStringToJson
            )
        );

        Rules.Add(
            (
                (node, type, ctx) => !ctx.UsePeriodDatatype && CastPeriodToTime.IsCastPeriodToTime(node, type),
                CastPeriodToTime.TransformCastPeriodToTime
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastTimeToTime.IsCastTimeToTime(node, type),
                CastTimeToTime.TransformCastTimeToTime
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastTimeToTimeStamp.IsCastTimeToTimeStamp(node, type),
                CastTimeToTimeStamp.TransformCastTimeToTimeStamp
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastTimeStampToDate.IsCastTimeStampToDate(node, type),
                CastTimeStampToDate.TransformCastTimeStampToDate
            )
        );

        Rules.Add(
            (
                (node, type, ctx) => !ctx.UsePeriodDatatype && CastTimeStampToPeriod.IsCastTimeStampToPeriod(node, type),
                CastTimeStampToPeriod.TransformCastTimeStampToPeriod
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastTimeStampToTime.IsCastTimeStampToTime(node, type),
                CastTimeStampToTime.TransformCastTimeStampToTime
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastNumericToDate.IsCastNumericToDate(node, type),
                CastNumericToDate.TransformCastNumericToDate
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastNumericToNumeric.IsCastNumericToNumeric(node, type),
                CastNumericToNumeric.TransformCastNumericToNumeric
            )
        );

        Rules.Add(
            (
                (node, type, _) => CastNumericToString.IsCastNumericToString(node, type),
                CastNumericToString.TransformCastNumericToString
            )
        );

        Rules.Add((
            (node, type, ctx) => !ctx.UsePeriodDatatype && CastStringToPeriod.IsCastStringToPeriod(node, type),
            CastStringToPeriod.TransformCastStringToPeriod
        ));

        Rules.Add(
            (
                (node, type, _) => CastTimeStampToTimeStamp.IsCastTimeStampToTimeStamp(node, type),
                CastTimeStampToTimeStamp.TransformCastTimeStampToTimeStamp
            )
        );

        // The three with-format to string rules are added last, so any earlier rule accepting the
        // same node takes precedence over them.
        Rules.Add(
            (
                CastDateWithFormatToString.IsCastDateWithFormatToString!,
                CastDateWithFormatToString.TransformCastDateWithFormatToString
            )
        );
        Rules.Add(
            (
                CastTimestampWithFormatToString.IsCastTimeStampWithFormatToString!,
                CastTimestampWithFormatToString.TransformCastTimestampWithFormatToString
            )
        );

        Rules.Add(
            (
                CastTimeWithFormatToString.IsCastTimeWithFormatToString!,
                CastTimeWithFormatToString.TransformCastTimeWithFormatToString
            )
        );
    }

    /// <summary>
    /// Prepares state before the cast's children are visited. The saved flags and cached slice
    /// matches are what the later NewNode call and other delegates can look up.
    /// </summary>
    protected override void BeforeChildren(TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        // Both flags are saved whether they are true or false, keyed by the cast operand node in
        // the item's decorations.
        TargetIsInteger(node, ctx);
        TargetIsJson(node, ctx);
        TdBindingManager.Instance.MarkCastOperantAsBindingIfApply(node, ctx);
        // Because || short-circuits, the January-day matcher runs only when the year-prefix
        // matcher declines. On either match, SkipChildren(false) is called before the base class
        // runs.
        if (CastYearPrefixCharSlice.MatchAndCache(node, ctx) ||
            CastJanuaryDayCharSlice.MatchAndCache(node, ctx))
        {
            ctx.Visitor.SkipChildren(false);
        }
        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// Tries the cached year-prefix rewrite first, then the January-day rewrite, and only then the
    /// type-driven processing; the first non-null rewrite wins.
    /// </summary>
    protected override TdExpr NewNode(TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        var yearPrefixSlice = CastYearPrefixCharSlice.TryRewrite(node, ctx);
        if (yearPrefixSlice != null) return yearPrefixSlice;

        var januaryDaySlice = CastJanuaryDayCharSlice.TryRewrite(node, ctx);
        if (januaryDaySlice != null)
        {
            // When the matcher reports its rounding marker for this node, the rewritten slice gets
            // an inline GenericSemanticFunctionAlreadyTransformed issue.
            if (CastJanuaryDayCharSlice.TakeRoundingMarker(node, ctx))
                EwiProcessor.AddEwiDecoration(januaryDaySlice, ctx,
                    IssueName.GenericSemanticFunctionAlreadyTransformed, CommentPos.Inline);
            return januaryDaySlice;
        }
        TdExpr? replacerResult = null;
        TdNode newNode = node;
        // A cast without an expression operand (HasValue1 false) skips type-driven processing
        // entirely and is returned unchanged, apart from the format decoration.
        if (IsOperandExpression(node))
        {
            replacerResult = ProcessCastExpression(node, ctx);
        }

        newNode = replacerResult ?? node;

        // The format is read from the incoming node rather than the replacement. As a result, the
        // FORMAT text is still recorded on newNode even when processing removed the attribute or
        // the whole cast.
        var format = CastSpecificationUtils.ObtainCastFormat(node);

        if (!string.IsNullOrEmpty(format))
        {
            Decorations.SetDecorationFormatValue(newNode, ctx.ItemInstance, format);
        }

        return (TdExpr)newNode;
    }

    /// <summary>
    /// Returns true only for a VARCHAR, CHAR or CHARACTER target whose declared size is a literal
    /// below MaxTypeSize. VARCHAR(10) gives 10 &lt; 40, so true; VARCHAR(40), or a target with no
    /// size, gives false. Type names are compared with case-sensitive ordinal equality against
    /// their SqlForm name.
    /// </summary>
    private bool TargetSizeShouldChange(TdCastSpecification node)
    {
        SqlDataTypeSizeArgument? targetLenght = null;
        if(node.Target is SqlCastTargetType targetType && targetType.TypeTarget.GetName(NameFormat.SqlForm).Equals("VARCHAR"))
        {
            targetLenght = ValidateCastTargetType(targetType);
        }
        else if(node.Target is SqlCastTargetType castTargetType && (castTargetType.TypeTarget.GetName(NameFormat.SqlForm).Equals("CHAR") || castTargetType.TypeTarget.GetName(NameFormat.SqlForm).Equals("CHARACTER")))
        {
            targetLenght = ValidateCastTargetType(castTargetType);
        }

        return targetLenght is SqlLiteralPrecision literalPrecision && int.Parse(literalPrecision.Precision.Text) < MaxTypeSize;
    }

    /// <summary>
    /// Yields the precision part of the declared size, or null when the target is not a simple data
    /// type or declares no size.
    /// </summary>
    private SqlDataTypeSizeArgument? ValidateCastTargetType(SqlCastTargetType target)
    {
        return target.TypeTarget is not SqlSimpleDataType simpleDataType || !simpleDataType.DataTypeSize.HasValue
            ? null
            : simpleDataType.DataTypeSize.Value.TypePrecision;
    }

    /// <summary>
    /// Builds a new cast with the same operand and a fresh VARCHAR(40) target, or CHAR(40) for any
    /// other source type. Since it is only reached after TargetSizeShouldChange, the else branch
    /// sees CHAR or CHARACTER. The new target is built from scratch, so attributes on the old
    /// target are not carried over.
    /// </summary>
    private TdCastSpecification TransformCastTargetType(TdCastSpecification node)
    {
        SqlDataType target;
        if (node.Target is SqlCastTargetType targetType &&
            targetType.TypeTarget.GetName(NameFormat.SqlForm).Equals("VARCHAR"))
        {
            target = Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
                Sql.DataTypeSize(
                    Sql.LiteralPrecision(
                        MaxTypeSize
                    )
                )
            );
        }
        else
        {
            target = Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Char),
                Sql.DataTypeSize(
                    Sql.LiteralPrecision(
                        MaxTypeSize
                    )
                )
            );
        }

        return Sql.CastSpecification(
            node.CastOperand,
            Sql.CastTargetType(
                target
            )
        );
    }



    /// <summary>
    /// The main pipeline for a cast with an expression operand. It handles signed-digit pictures,
    /// then resolves the operand type, then tries in turn: cast removal, the month/day/year display
    /// rewrite, the rule table, format casting and FORMAT stripping.
    /// </summary>
    private TdExpr ProcessCastExpression(TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        // This check runs before any type resolution, so such casts never reach the rule table.
        if(CastSignedDigitPictureToString.IsCastSignedDigitPictureToString(node, ctx))
        {
            return CastSignedDigitPictureToString.TransformCastSignedDigitPictureToString(node, ctx);
        }

        // GetOriginalCast uses ctx.OriginalNode when it is a cast, so types are resolved against
        // that node; otherwise it uses the current node.
        var operandType = CastSpecificationUtils.GetTypeCasts(GetOriginalCast(node, ctx), ctx);
        // When the operand resolves to the cast's own alias, the resolved type is discarded and
        // the operand is treated as unresolved.
        if (TdSelfAliasedCastOperandDetector.OperandResolvesToOwnAlias(
                GetOriginalCast(node, ctx), ctx))
            operandType = EmptyType;
        // Keeps the type as it stood before picture evidence is applied, so the removal branch
        // below can tell a resolved Numeric from one inferred only from the picture.
        var unresolvedOperandType = operandType;
        if (operandType == EmptyType) operandType = GetPictureEvidencedOperandType(node, ctx);
        // Neither resolution nor picture evidence produced a type, so the unknown-type path
        // handles the cast.
        if (operandType is EmptyType) return ProcessCastExpressionAux(node, ctx);

        if (MustRemoveCast(node, ctx))
        {
            var operand = node.CastOperand.Operand.Value1;
            // For example, an unresolved operand whose picture suggested Numeric is registered
            // with UnknownType. A Numeric that came from resolution is registered as Numeric.
            operandType = unresolvedOperandType == EmptyType
                          && operandType == TypeNumeric
                ? EmptyType
                : operandType;
            ctx.AddTransformedNode(operand, operandType);
            return operand;
        }

        if (TryRewriteResolvedMonthDayYearDisplay(node, operandType, ctx,
                out var resolvedMonthDayYear))
            return resolvedMonthDayYear;

        // FirstOrDefault on a list of value tuples yields the default tuple when no rule matches,
        // and that tuple's transform is null, which is what the next check tests.
        var replacer = Rules.FirstOrDefault(x => x.rule(node, operandType, ctx)).transform;

        // Every rule result passes through MarkAnsiDateSessionNotApplied, which receives the
        // operand type and the EwiProcessor alongside the transformed node.
        if (replacer != null) return CastDateToString.MarkAnsiDateSessionNotApplied(
            node, operandType, replacer(node, ctx), ctx, EwiProcessor);

        if (CastTypeToFormat.IsCastTypeToFormat(node, operandType))
        {
            return CastTypeToFormat.TransformCastTypeToFormat(operandType, node, ctx);
        }

        // This is the fallback for a target type with exactly one column attribute that is a
        // FORMAT. The attribute is stripped, and the issue is attached only when the second entry
        // of ctx.GetParents() is not itself a cast.
        if (node.Target is TdCastTargetType targetType && targetType.ColumnAttributes.Count == 1 &&
            targetType.ColumnAttributes.First is TdFormatDataTypeAttribute format)
        {
            return RemoveFormatAndAddWarningFormat(node, ctx, format,
                ctx.GetParents()[1] is not TdCastSpecification, IssueName.TeradataFormatCastNotSupported);
        }

        // Nothing applied, so the cast is returned as it is.
        return node;
    }

    /// <summary>
    /// Runs when no operand type could be established. Three target shapes that carry a FORMAT
    /// attribute are handled first; every other cast goes on to integer truncation or string
    /// handling.
    /// </summary>
    private TdExpr ProcessCastExpressionAux(TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        switch (node.Target)
        {
            case TdDateCastTarget { DataAttribute: { HasValue: true, Value: TdFormatDataTypeAttribute dataAttributeInDate } }:
                return ProcessTemporalFormatCast(node, ctx, dataAttributeInDate);

            // For a generic data-attribute FORMAT, the checks run in order. A weekday-name picture
            // inside a fixed-width character cast, or a cast rendered by an enclosing signed-digit
            // cast, drops the cast. A digit-only picture in a comparison becomes a multiplication
            // by 1, and in a concatenation it is rendered as text. Any other case drops the cast
            // with a warning.
            case TdDataAttributeCastTarget { DataAttribute: TdFormatDataTypeAttribute dataAttributeInData }:
                if (IsWeekdayNameRenderedByFixedWidthCharacterCast(dataAttributeInData, ctx))
                    return node.CastOperand.Operand.Value1;
                if (CastSignedDigitPictureToString.IsRenderedByEnclosingCast(ctx))
                    return node.CastOperand.Operand.Value1;
                var genericFormat = dataAttributeInData;
                if (TryParseDigitOnlyPicture(genericFormat, out var numericPicture)
                    && TdFormatCastConsumer.IsComparedValue(ctx))
                {
                    return CompareDigitOnlyPictureOperandAsNumber(node, ctx, genericFormat);
                }

                var concatFormat = dataAttributeInData;
                if (TryParseDigitOnlyPicture(concatFormat, out var concatPicture)
                    && TdFormatCastConsumer.IsConcatenationConsumer(ctx))
                {
                    return RenderDigitOnlyPicture(node, concatPicture, ctx, concatFormat);
                }

                return RemoveCastAndAddWarningFormat(node, ctx, dataAttributeInData);

            // Matches a target type with exactly one column attribute, provided that attribute is
            // a FORMAT.
            case TdCastTargetType { ColumnAttributes.Count: 1 } castTargetType
                when castTargetType.ColumnAttributes.First is TdFormatDataTypeAttribute dataAttributeInCastTargetType:

                return ProcessTemporalFormatCast(node, ctx, dataAttributeInCastTargetType);
        }

        // NULL is detected here by case-insensitive literal text, without unwrapping parentheses.
        // IsNullLiteralWithDefaultDatePicture instead checks the literal kind after unwrapping.
        var isNullLiteral = node.CastOperand.Operand is { HasValue1: true, Value1: SqlLiteralExpr literal1 } &&
                            literal1.Literal.Text.Equals("NULL", StringComparison.OrdinalIgnoreCase);

        // When the integer-cast decoration is set for the original cast's operand, the operand is
        // wrapped in TRUNC. A NULL literal operand skips this.
        if (Common.Decorations.GetDecorationForCastToInteger(GetOriginalCast(node, ctx).CastOperand, ctx.ItemInstance) && !isNullLiteral)
        {
            return AddTruncToCast(node, ctx);
        }

        // Any cast whose target is not a string type ends here unchanged.
        if (!CastSpecificationUtils.IsTargetString(node)) return node;

        // Only a DATEADD operand with a character target shorter than MaxTypeSize is widened to
        // 40; every other node continues as is.
        var nodeTemp = IsOperandDateAdd(node) && TargetSizeShouldChange(node)
            ? TransformCastTargetType(node)
            : node;

        // A NULL literal keeps its declared size and gets no padding, so CAST(NULL AS VARCHAR(10))
        // keeps its (10).
        if (isNullLiteral) return nodeTemp;

        // The VARCHAR size is removed, and then the padding helper receives both the untouched
        // node and the reduced cast.
        nodeTemp = CastSpecificationUtils.RemoveVarcharSizeFromCastSpecification(nodeTemp);

        return CastSpecificationUtils.GetStringCastToLeftOrRpad(node, nodeTemp, ctx);
    }

    /// <summary>
    /// Marks the operand as integer-targeted only when the target's SqlForm name is exactly INTEGER
    /// or INT.
    /// </summary>
    private void TargetIsInteger(TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        var decoration = ctx.ItemInstance.GetDecoration<bool>(CastSpecificationUtils.TargetIsInteger);
        var isInteger = node.Target is TdCastTargetType targetType &&
                        (targetType.TypeTarget.GetName(NameFormat.SqlForm).Equals("INTEGER") ||
                         targetType.TypeTarget.GetName(NameFormat.SqlForm).Equals("INT"));
        decoration.Save(node.CastOperand, isInteger);
    }

    /// <summary>
    /// Marks the operand as JSON-targeted when the target type is TdJsonType; every other target
    /// saves false.
    /// </summary>
    private void TargetIsJson(TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        var decoration = ctx.ItemInstance.GetDecoration<bool>(CastSpecificationUtils.TargetIsJson);
        var isJson = node.Target is TdCastTargetType targetType &&
                     targetType.TypeTarget is TdJsonType;
        decoration.Save(node.CastOperand, isJson);
    }

    // Handles a date target declared with FORMAT 'MM/DD/YYYY' over a DATE or TIMESTAMP operand:
    // when the picture renders faithfully, the FORMAT attribute is dropped and the value is
    // either rendered as text or kept as a typed value.
    private bool TryRewriteResolvedMonthDayYearDisplay(TdCastSpecification node,
        SqlType operandType, T12ToSnowReplacerContext ctx, out TdExpr result)
    {
        // The result defaults to the untouched node, so a false return always leaves callers with
        // the original cast.
        result = node;
        if (!CastSpecificationUtils.IsTargetDate(node)) return false;

        var format = CastSpecificationUtils.GetFormatAttribute(node);
        if (format?.QuotedString == null) return false;
        if (!format.QuotedString.Text.Trim('\'')
                .Equals(MonthDayYearPicture, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        if (!CastTemporalWithFormatToVarchar.RendersFaithfully(node.Target, format)) return false;

        var target = RemoveFormat(node.Target);

        // A timestamp operand that is consumed as text, and is not already inside a character
        // cast, is rendered to text using the picture.
        if (CastSpecificationUtils.IsTypeTimeStamp(operandType) && TdFormatCastConsumer.RendersAsText(ctx)
            && !TdFormatCastConsumer.EnclosedByCharacterCast(ctx))
        {
            result = CastTemporalWithFormatToVarchar.Transform(node.CastOperand, target, format, ctx);
            return true;
        }

        // A date or timestamp operand that is used as a typed value, or that has a numeric literal
        // added or subtracted, keeps its cast with the FORMAT dropped. A date operand consumed
        // only as text falls through and returns false.
        if ((CastSpecificationUtils.IsTypeTimeStamp(operandType) || CastSpecificationUtils.IsTypeDate(operandType))
            && (TdFormatCastConsumer.UsesTypedValue(ctx)
                || TdFormatCastConsumer.AddsOrSubtractsNumericLiteral(ctx)))
        {
            result = node.Copy(castOperand: null, target: target, ctx);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works through an ordered list of decisions for a temporal FORMAT cast, and the first one
    /// that applies decides the result. Most branches strip the FORMAT; they differ in whether the
    /// value is rendered as text and which issue, if any, is attached.
    /// </summary>
    private TdExpr ProcessTemporalFormatCast(TdCastSpecification node,
        T12ToSnowReplacerContext ctx, TdFormatDataTypeAttribute format)
    {
        if (CastSpecificationUtils.IsTargetDate(node)
            && IsWeekdayNameRenderedByFixedWidthCharacterCast(format, ctx))
        {
            return node.Copy(castOperand: null, RemoveFormat(node.Target), ctx);
        }

        // Inside an enclosing character cast, a standard picture for the enclosing type is
        // stripped silently, while any other picture is stripped with a warning.
        var enclosingType = TypeRenderedByEnclosingCharacterCast(node, ctx);
        if (enclosingType != EmptyType)
        {
            return TdColumnFormatHelper.IsSnowflakeStandardFormat(enclosingType, format.FormatValue)
                ? node.Copy(castOperand: null, RemoveFormat(node.Target), ctx)
                : RemoveFormatAndAddWarningFormat(node, ctx, format);
        }

        // A picture that does not render faithfully, an undelimited date picture that needs a
        // format marker, or a self-aliased operand all lead to stripping with the default warning.
        if (!CastTemporalWithFormatToVarchar.RendersFaithfully(node.Target, format)
            || TdFormatCastConsumer.UndelimitedDatePictureNeedsFormatMarker(node, format, ctx)
            || TdSelfAliasedCastOperandDetector.OperandResolvesToOwnAlias(
                GetOriginalCast(node, ctx), ctx))
            return RemoveFormatAndAddWarningFormat(node, ctx, format);

        if (TdFormatCastConsumer.RendersAsText(ctx))
            return CastTemporalWithFormatToVarchar.Transform(node.CastOperand, RemoveFormat(node.Target), format, ctx);

        if (TdFormatCastConsumer.UsesTypedValue(ctx))
        {
            // A typed value is kept as a plain cast without FORMAT and with no issue. The
            // exception is day arithmetic that needs a format marker, which gets
            // FormatOptionIgnored instead.
            return TdFormatCastConsumer.DayArithmeticAdmissionNeedsFormatMarker(node, ctx)
                ? RemoveFormatAndAddWarningFormat(node, ctx, format, true,
                    IssueName.FormatOptionIgnored)
                : SqlEmit.Instance.CastSpecification(node.CastOperand, RemoveFormat(node.Target));
        }

        // A date target with a standard date picture, when used in a comparison, is stripped, and
        // a FormatOptionTransformedByHelper issue is placed above it.
        if (CastSpecificationUtils.IsTargetDate(node)
            && TdColumnFormatHelper.IsSnowflakeStandardFormat(SqlType.Date, format.FormatValue)
            && TdFormatCastConsumer.IsComparedValue(ctx))
        {
            var cleaned = node.Copy(castOperand: null, RemoveFormat(node.Target), ctx);
            EwiProcessor.AddEwiDecoration(cleaned, ctx,
                IssueName.FormatOptionTransformedByHelper, CommentPos.Above);
            return cleaned;
        }

        // A NULL literal cast with a standard date picture is stripped silently; every remaining
        // case gets the default warning.
        if (IsNullLiteralWithDefaultDatePicture(node, format))
            return node.Copy(castOperand: null, RemoveFormat(node.Target), ctx);

        return RemoveFormatAndAddWarningFormat(node, ctx, format);
    }

    /// <summary>
    /// Holds only for a date target with a standard date picture whose operand is a NULL literal.
    /// Nested single-element parentheses are unwrapped first, so ((NULL)) counts as NULL.
    /// </summary>
    private static bool IsNullLiteralWithDefaultDatePicture(
        TdCastSpecification node,
        TdFormatDataTypeAttribute format)
    {
        if (!CastSpecificationUtils.IsTargetDate(node))
            return false;
        if (!TdColumnFormatHelper.IsSnowflakeStandardFormat(SqlType.Date, format.FormatValue))
            return false;
        if (!node.CastOperand.Operand.HasValue1)
            return false;

        var candidateOperand = node.CastOperand.Operand.Value1;
        while (candidateOperand is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
            candidateOperand = parenthesized.Expr[0];

        return candidateOperand is SqlLiteralExpr { Literal: not null } literalExpr
            && literalExpr.Literal.Kind == LiteralKind.Null;
    }

    /// <summary>
    /// Requires both a picture that evidences a weekday name and a cast that is the operand of a
    /// fixed-width character cast.
    /// </summary>
    private static bool IsWeekdayNameRenderedByFixedWidthCharacterCast(
        TdFormatDataTypeAttribute format,
        T12ToSnowReplacerContext ctx) => TdColumnFormatHelper.IsPictureEvidencedWeekdayNameFormat(format.FormatValue)
        && TdFormatCastConsumer.IsOperandOfFixedWidthCharacterCast(ctx);

    /// <summary>
    /// Trims the single quotes before testing the picture. It returns false when the picture is not
    /// digit-only or when parsing yields null. NotNullWhen lets callers use the picture without a
    /// null check after a true result.
    /// </summary>
    private static bool TryParseDigitOnlyPicture(TdFormatDataTypeAttribute format,
        [NotNullWhen(true)] out TdNumericPicture? picture)
    {
        picture = null;
        var raw = format.FormatValue.Trim('\'');
        if (!TdColumnFormatHelper.IsDigitOnlyPicture(raw)) return false;
        picture = TdNumericPicture.Parse(raw);
        return picture is not null;
    }

    /// <summary>
    /// Turns the operand into operand * 1 so that the comparison works on a number. An operand that
    /// is not a name, literal, function call or parenthesized expression is parenthesized first, so
    /// a + b becomes (a + b) * 1. The issue carries the format text with its quotes.
    /// </summary>
    private TdExpr CompareDigitOnlyPictureOperandAsNumber(
        TdCastSpecification node,
        T12ToSnowReplacerContext ctx,
        TdFormatDataTypeAttribute format)
    {
        var operand = node.CastOperand.Operand.Value1;
        if (operand is not (SqlExprName or SqlLiteralExpr or SqlFunctionExpr or SqlParenthesizedExpr))
        {
            operand = Sql.ParenthesizedExpr(new List<TdExpr>(1) { operand });
        }

        var numeric = Sql.Mult(
            operand,
            Sql.SignedNumericLiteral(1));
        EwiProcessor.AddEwiDecoration(numeric, ctx,
            IssueName.TeradataCastNumericPictureTransformed, CommentPos.Inline,
            format.QuotedString.Text);
        return numeric;
    }

    /// <summary>
    /// Builds the rendered text without keeping a fixed width and registers it as Char. This lets
    /// later type lookups see a character value rather than the original numeric operand.
    /// </summary>
    private TdExpr RenderDigitOnlyPicture(
        TdCastSpecification node,
        TdNumericPicture picture,
        T12ToSnowReplacerContext ctx,
        TdFormatDataTypeAttribute format)
    {
        var rendered = TdNumericPictureEmitter.Build(
            node.CastOperand.Operand.Value1, picture, keepFixedWidth: false);
        ctx.AddTransformedNode(rendered, SqlType.Char);
        EwiProcessor.AddEwiDecoration(rendered, ctx,
            IssueName.TeradataCastNumericPictureTransformed, CommentPos.Inline,
            format.QuotedString.Text);
        return rendered;
    }

    /// <summary>
    /// Rebuilds the cast with the FORMAT stripped from its target, and sends string targets through
    /// the padding helper. The issue is attached with the picture's quotes trimmed, and it is left
    /// off when addedIssue is false.
    /// </summary>
    private TdExpr RemoveFormatAndAddWarningFormat(TdCastSpecification node, T12ToSnowReplacerContext ctx,
        TdFormatDataTypeAttribute format, bool addedIssue = true,
        IssueName issue = IssueName.TeradataOnlyCastOnly)
    {
        TdExpr newNode = SqlEmit.Instance.CastSpecification(node.CastOperand, RemoveFormat(node.Target));
        if (CastSpecificationUtils.IsTargetString(node))
        {
            newNode = CastSpecificationUtils.GetStringCastToLeftOrRpad(node, newNode, ctx);
        }

        if (addedIssue)
            EwiProcessor.AddEwiDecoration(newNode, ctx, issue, CommentPos.Inline,
                format.QuotedString.Text.Trim('\''));
        return newNode;
    }

    /// <summary>
    /// Drops the cast entirely, keeping the bare operand, and attaches the default issue with the
    /// picture's quotes trimmed.
    /// </summary>
    private TdExpr RemoveCastAndAddWarningFormat(TdCastSpecification node, T12ToSnowReplacerContext ctx,
        TdFormatDataTypeAttribute format)
    {
        var newNode = node.CastOperand.Operand.Value1;
        EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.TeradataOnlyCastOnly, CommentPos.Inline,
            format.QuotedString.Text.Trim('\''));
        return newNode;
    }

    /// <summary>
    /// Wraps the operand in TRUNC and passes a null target to Copy. Operands proven to return
    /// characters are first guarded by CharacterResultTruncand. The double-use warning is attached
    /// only when the result is proven neither character nor numeric.
    /// </summary>
    private TdExpr AddTruncToCast(TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        var operand = node.CastOperand.Operand.Value1;
        var originalCast = GetOriginalCast(node, ctx);
        var isCharacterResult = IsProvenCharacterResult(originalCast, ctx);
        if (isCharacterResult) operand = CharacterResultTruncand(operand, ctx);

        var truncCall = UnaryCall("TRUNC", operand);
        var newNode = node.Copy(SqlEmit.Instance.CastOperand(truncCall), target: null, ctx);

        if (!isCharacterResult && !IsProvenNumericResult(originalCast))
            EwiProcessor.AddEwiDecoration(
                newNode,
                ctx,
                IssueName.TeradataSemanticFunctionDoubleUse,
                CommentPos.Inline
            );

        return newNode;
    }

    /// <summary>
    /// Only a function call appearing directly as the operand, with no parentheses unwrapped, can
    /// qualify; the decision then rests on TdDecorations.IsCharacterResultCall.
    /// </summary>
    private static bool IsProvenCharacterResult(TdCastSpecification originalCast, T12ToSnowReplacerContext ctx)
    {
        if (!originalCast.CastOperand.Operand.HasValue1) return false;
        if (originalCast.CastOperand.Operand.Value1 is not SqlFunctionExpr functionExpr) return false;
        return TdDecorations.IsCharacterResultCall(functionExpr, ctx.ItemInstance);
    }

    private static bool IsProvenNumericResult(TdCastSpecification originalCast) =>
        originalCast.CastOperand.Operand.HasValue1
        && IsProvenNumericExpression(originalCast.CastOperand.Operand.Value1);

    /// <summary>
    /// Proves a value numeric by recursion. Single-element parentheses are unwrapped first. SUM,
    /// COUNT, CEILING and CEIL calls count, MAX and MIN defer to their first argument, and +, -, *
    /// and / need both sides proven. For example, SUM(a) / COUNT(b) is true, but SUM(a) + 1 is
    /// false, because literals and names never count.
    /// </summary>
    private static bool IsProvenNumericExpression(TdExpr expression)
    {
        expression = CastSpecificationUtils.UnwrapSingleElementParentheses(expression);

        if (expression is SqlFunctionExpr
            {
                Name: SqlSingleNameExpr functionName
            } functionExpression)
        {
            if (NumericByConstructionFunctions.Contains(functionName.Name.Text))
                return true;

            if (!FollowsFirstArgumentTypeFunctions.Contains(functionName.Name.Text))
                return false;

            // MAX or MIN with no arguments, or with a first argument that does not convert to a
            // regular argument, gives false.
            var firstArgument = functionExpression.ArgumentList.Arguments.FirstOrDefault();
            var firstArgumentExpression = firstArgument == null
                ? null
                : Miberia.Snow.Common.FunctionArgumentUtils.ToRegularArgument(firstArgument)?.Expr;
            return firstArgumentExpression != null
                && IsProvenNumericExpression(firstArgumentExpression);
        }

        return expression is (SqlPlus or SqlMinus or SqlMult or SqlDiv) and SqlBinaryOperation binaryOperation
               && IsProvenNumericExpression(binaryOperation.Left)
               && IsProvenNumericExpression(binaryOperation.Right);
    }

    /// <summary>
    /// Builds IFF(TRIM(operand) = '', 0, TO_DECFLOAT(kept)), so a blank string becomes 0 before
    /// TRUNC instead of being converted. A function operand reaches TO_DECFLOAT through its Copy,
    /// while TRIM receives the operand as given.
    /// </summary>
    private static TdExpr CharacterResultTruncand(TdExpr operand, T12ToSnowReplacerContext ctx)
    {
        var sql = SqlEmit.Instance;
        TdExpr keptOperand = operand;
        if (operand is SqlFunctionExpr functionOperand)
            keptOperand = functionOperand.Copy(name: null, argumentList: null, ctx);
        var condition = sql.Eql(
            UnaryCall("TRIM", operand),
            sql.LiteralExpr(sql.Literal("''", LiteralKind.String)));

        var numericOperand = sql.LiteralExpr(sql.Literal("0", LiteralKind.IntegerLiteral));

        var arguments = new List<SqlArgumentBase>(3)
        {
            sql.Argument(condition),
            sql.Argument(numericOperand),
            sql.Argument(UnaryCall("TO_DECFLOAT", keptOperand))
        };
        return sql.FunctionExpr(
            sql.SingleNameExpr(sql.Ident("IFF")),
            sql.ArgumentList(
                arguments));
    }

    /// <summary>
    /// Builds a call of the named function with a single argument.
    /// </summary>
    private static SqlFunctionExpr UnaryCall(string functionName, TdExpr argument)
    {
        var arguments = new List<SqlArgumentBase>(1)
        {
            SqlEmit.Instance.Argument(argument)
        };

        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident(functionName)),
            SqlEmit.Instance.ArgumentList(arguments));
    }


    /// <summary>
    /// Rebuilds date targets from their date-time part alone and type targets from their type
    /// alone, which drops their attributes, FORMAT included. Any other kind of target is returned
    /// unchanged.
    /// </summary>
    private SqlCastTarget RemoveFormat(SqlCastTarget target)
    {
        var tdNode = TdEmit.Instance;
        return target switch
        {
            TdDateCastTarget dateTarget => tdNode.DateCastTarget(dateTarget.DateTime),
            TdCastTargetType castTarget => tdNode.CastTargetType(castTarget.TypeTarget),
            _ => target
        };
    }

    /// <summary>
    /// True when the cast sits directly inside another cast's operand.
    /// </summary>
    private bool IsCurrentNodeAnOperand(T12ToSnowReplacerContext ctx)
    {
        return ctx.Parent is SqlCastOperand;
    }

    /// <summary>
    /// Infers an operand type from the FORMAT picture when resolution found none. The checks run in
    /// order: a timestamp picture, a weekday-name picture, and a fixed-width numeric picture under
    /// a string cast. When no check holds, it returns UnknownType.
    /// </summary>
    private SqlType GetPictureEvidencedOperandType(
        TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        var pictureFormat = CastSpecificationUtils.ObtainCastFormat(node);
        if (TdColumnFormatHelper.IsPictureEvidencedTimestampFormat(pictureFormat))
        {
            // A timestamp picture counts only when the parent is a cast. It yields Timestamp only
            // if no rule accepts that type and CastTypeToFormat does, so evidence alone never
            // selects a rule from the table.
            if (ctx.Parent is not TdCast)
                return EmptyType;
            return !Rules.Any(x =>
                       x.rule(node, TypeTimeStampLiteral, ctx)) &&
                   CastTypeToFormat.IsCastTypeToFormat(node, TypeTimeStampLiteral)
                ? TypeTimeStampLiteral
                : EmptyType;
        }

        // A weekday-name picture on a cast that must be removed, and that is consumed by an outer
        // string cast, is taken as a Date operand.
        if (TdColumnFormatHelper.IsPictureEvidencedWeekdayNameFormat(pictureFormat)
            && MustRemoveCast(node, ctx)
            && TdFormatCastConsumer.IsConsumedByOuterStringCast(ctx))
        {
            return SqlType.Date;
        }

        // The operand's own date format is also checked for a weekday-name picture; it counts when
        // the date-with-format to string rule accepts the node as Date.
        if (TdColumnFormatHelper.IsPictureEvidencedWeekdayNameFormat(
                CastSpecificationUtils.GetDateOperandFormat(node, ctx))
            && CastDateWithFormatToString.IsCastDateWithFormatToString(node, SqlType.Date, ctx))
        {
            return SqlType.Date;
        }

        if (ctx.Parent is not TdCast parentCast)
        {
            return EmptyType;
        }

        // The parent string cast must declare a width that the numeric picture fits; a missing
        // width gives UnknownType.
        var stringTargetWidth = CastSpecificationUtils.GetStringTargetWidth(parentCast);
        if (stringTargetWidth == null
            || !TdColumnFormatHelper.IsPictureEvidencedFixedWidthNumericFormat(pictureFormat, stringTargetWidth.Value))
        {
            return EmptyType;
        }

        // Numeric is returned only when CastTypeToFormat accepts the node with it, mirroring the
        // timestamp case above.
        return CastTypeToFormat.IsCastTypeToFormat(node, TypeNumeric) ? TypeNumeric : EmptyType;
    }

    /// <summary>
    /// Uses ctx.OriginalNode when it is a cast, falling back to the node being rewritten.
    /// </summary>
    private static TdCastSpecification GetOriginalCast(TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        return ctx.OriginalNode as TdCastSpecification ?? node;
    }

    /// <summary>
    /// Applies only inside an enclosing character cast. The original cast is typed through the type
    /// solver, resolving symbols along the way. A date, time or timestamp result is returned, and
    /// anything else, including no type at all, gives UnknownType.
    /// </summary>
    private static SqlType TypeRenderedByEnclosingCharacterCast(
        TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        if (!TdFormatCastConsumer.EnclosedByCharacterCast(ctx)) return EmptyType;

        var origType = ctx.TypeSolver.GetType(
                GetOriginalCast(node, ctx),
                key => ctx.SymbolResolver.GetSymbol(key))
            ?.Value ?? EmptyType;
        return (CastSpecificationUtils.IsTypeDate(origType)
                || CastSpecificationUtils.IsTypeTime(origType)
                || CastSpecificationUtils.IsTypeTimeStamp(origType))
            ? origType
            : EmptyType;
    }

    /// <summary>
    /// A FORMAT target on a cast that is itself another cast's operand, so the outer cast
    /// determines the result and this one can be dropped.
    /// </summary>
    private bool MustRemoveCast(TdCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        return CastSpecificationUtils.IsTargetFormat(node.Target) && IsCurrentNodeAnOperand(ctx);
    }

    private bool IsOperandExpression(TdCastSpecification node)
    {
        return node.CastOperand.Operand.HasValue1;
    }

    /// <summary>
    /// The name match ignores case; a non-function operand or a name that is not a single name
    /// gives false. This is only reached through ProcessCastExpression, which NewNode calls only
    /// when HasValue1 is true, so Value1 is present.
    /// </summary>
    private bool IsOperandDateAdd(TdCastSpecification node)
    {
        return ((node.CastOperand.Operand.Value1 as SqlFunctionExpr)?.Name as SqlSingleNameExpr)?.Name.Text
            .Equals("DATEADD", StringComparison.OrdinalIgnoreCase) ?? false;
    }
}
