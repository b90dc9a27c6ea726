/*
 * Rewrites a cast node (TdCast) into a replacement expression, choosing a path from the operand's
 * resolved type and the cast's format picture. TransformTdCast resolves the operand type from the
 * original cast. An unresolved (Character) operand can be reclassified by the evidence in its
 * format picture. The two parallel rule lists are then tried, and the first matching predicate
 * picks the transformation at the same index. When no rule matches, a cast by type becomes
 * TO_VARCHAR or an explicit cast. Any other cast goes through an ordered chain of format-rendering
 * branches that ends by dropping the format and attaching warnings. Alias and format decorations
 * are added last, and the injected EWI processor is the only instance state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Exported through MEF under ITdCastTransformationHelper. The importing constructor supplies
    /// the EWI processor, which the instance methods use to decorate the expressions they produce.
    /// </summary>
    [Export(typeof(ITdCastTransformationHelper))]
    public class TdCastTransformationHelper : ITdCastTransformationHelper
    {
        /// <summary>
        /// Static members cannot reach this field, so only instance methods can add issue
        /// decorations.
        /// </summary>
        private readonly IEwiProcessor ewiProcessor;

        [ImportingConstructor]
        public TdCastTransformationHelper(IEwiProcessor ewiProcessor)
        {
            this.ewiProcessor = ewiProcessor;
        }

        /// <summary>
        /// Signature shared by every entry of CastRules; it receives the cast and the context and
        /// returns the replacement expression.
        /// </summary>
        private delegate SqlExpr CastReplacer(TdCast node, T12ToSnowReplacerContext ctx);

        /// <summary>
        /// The operand type is passed separately from the node so callers can probe the rule table
        /// with a type they are considering, such as Date or Numeric. ConditionList keeps the
        /// predicates in priority order. CastRules must keep exactly the same order, because an
        /// index found in one list is used to call the other. The period entry also requires
        /// ctx.UsePeriodDatatype to be false.
        /// </summary>
        private delegate bool IsApplicable(TdCast node, SqlType type, T12ToSnowReplacerContext ctx);

        /// <summary>
        /// This list contains the rules to apply considering the operand type
        /// </summary>
        private static readonly List<IsApplicable> ConditionList = new()
        {
            CastTimeToString.IsCastTimeToString,
            CastTimeStampToString.IsCastTimeStampToString,
            (node,type,ctx) => !ctx.UsePeriodDatatype && CastPeriodToString.IsCastPeriodToString(node,type),
            (node,type,_) => CastNumericToString.IsCastNumericToString(node,type),
            CastDateToString.IsCastDateToString,
            (node,type,_) => CastDateToNumeric.IsCastDateToNumeric(node,type),
            (node,type,_) => CastStringToDateTime.IsCastStringToDateTime(node,type),
            (node,type,_) => CastStringToNumeric.IsCastStringToNumeric(node,type),
            (node,type,_) => CastStringToString.IsCastStringToString(node,type),
            (node,type,_) => CastNumericToDate.IsCastNumericToDate(node,type),
            CastDateWithFormatToString.IsCastDateWithFormatToString,
            CastTimestampWithFormatToString.IsCastTimeStampWithFormatToString,
            CastTimeWithFormatToString.IsCastTimeWithFormatToString,
        };

        /// <summary>
        /// This list contains the rules to apply through the transformation (Same order
        /// as the ConditionList). The rules here, are the transformation of the current node.
        /// </summary>
        private static readonly List<CastReplacer> CastRules = new()
        {
            CastTimeToString.TransformCastTimeToString,
            CastTimeStampToString.TransformCastTimeStampToString,
            CastPeriodToString.TransformCastPeriodToString,
            CastNumericToString.TransformCastNumericToString,
            CastDateToString.TransformCastDateToString,
            CastDateToNumeric.TransformCastDateToNumeric,
            CastStringToDateTime.TransformCastStringToDateTime,
            CastStringToNumeric.TransformCastStringToNumeric,
            CastStringToString.TransformCastStringToString,
            CastNumericToDate.TransformCastNumericToDate,
            CastDateWithFormatToString.TransformCastDateWithFormatToString,
            CastTimestampWithFormatToString.TransformCastTimestampWithFormatToString,
            CastTimeWithFormatToString.TransformCastTimeWithFormatToString,
        };

        /// <summary>
        /// Shortcut to the SqlEmit singleton used to build every new node in this class.
        /// </summary>
        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>
        /// Tries the rule table first. When no rule matches, it falls back to the path for the cast
        /// argument kind. The result is then aliased and decorated with the format, unless that
        /// format was already rendered into the expression.
        /// </summary>
        public SqlExpr TransformTdCast(TdCast node, T12ToSnowReplacerContext ctx)
        {
            // Stays null when the rule table yields nothing, which selects the fallback path
            // below.
            SqlExpr? result = null;
            // The type is read from the original cast when the context holds one, so rewrites
            // already applied to this node do not change its classification.
            SqlType operandType =
                CastSpecificationUtils.GetTypeCasts(GetOriginalCast(node, ctx), ctx);
            // Character here means the operand type is unresolved, so the format picture is used
            // to reclassify it. The result may be Date, Timestamp, Time, Numeric, UnknownType or
            // still Character.
            if (operandType == SqlType.Character)
            {
                operandType = GetPictureEvidencedOperandType(node, ctx);
            }
            else if (CastSpecificationUtils.IsTypeNumeric(operandType) &&
                     IsFormatOnlyCalendarPictureOfDateOperand(node, ctx))
            {
                // A numeric operand whose cast carries only a calendar picture, read by
                // concatenation or addition/subtraction, is handled as a Date.
                operandType = SqlType.Date;
            }

            // A Character operand never enters the rule table. UnknownType does enter it, because
            // it differs from Character.
            if (operandType != SqlType.Character)
            {
                // Null when no predicate in ConditionList accepts the node with this operand type.
                result = GetReplacement(node, ctx, operandType);
                if (result != null)
                {
                    // Runs only on a rule-produced result, and receives the EWI processor so it
                    // can attach its own decoration.
                    result = CastDateToString.MarkAnsiDateSessionNotApplied(
                        node, operandType, result, ctx, ewiProcessor);
                }
            }

            // Set only by the format path. When true, the picture is already part of the
            // expression, so the format decoration below is skipped.
            bool appliedOutputToChar = false;
            if (result == null)
            {
                // Casts by type take the type path. Every other argument kind goes to the format
                // path, which casts the argument to TdCastArgumentByDataAttribute.
                result = node.CastArgument.CastNode is TdCastArgumentByType
                    ? GetReplacementForCastArgumentByType(node, ctx, operandType)
                    : GetReplacementForCast(node, ctx.Parent, ctx, operandType, out appliedOutputToChar);
            }

            // Both fallback methods return a non-null expression, so result is set by this point.
            SqlExpr newNode = AddAliasNameIfApplicable(result!, node, ctx);
            string stringFormat = CastSpecificationUtils.ObtainCastFormat(node);
            // The format is recorded as a decoration on the final node only when it is non-empty
            // and was not rendered by an output conversion.
            if (!appliedOutputToChar && !string.IsNullOrEmpty(stringFormat))
            {
                Decorations.SetDecorationFormatValue(newNode, ctx.ItemInstance, stringFormat);
            }

            // Adds the decorated select-item alias to the finished node, if one applies.
            return TdColumnsCatalogSelectItemName.ApplyDecoratedAlias(newNode, node, ctx);
        }

        /// <summary>
        /// Adds "AS name" only when the original operand is a plain name, the replacement is a
        /// function call, and the cast sits directly in a select body. This lets a select-list
        /// column that became a function call keep the column's name.
        /// </summary>
        private static SqlExpr AddAliasNameIfApplicable(SqlExpr newNode, TdCast inputNode, T12ToSnowReplacerContext ctx)
        {
            // Any one of these three conditions failing leaves the node unaliased.
            if (GetOriginalCast(inputNode, ctx).Expr is not SqlExprName { } sqlExprName
                || newNode is not SqlFunctionExpr || ctx.Parent is not SqlSelectBody)
            {
                return newNode;
            }

            // If the node is already decorated with ColumnsCatalogSourceSelectItemName
            // it shows that we already have the alias for that, then, nothing to do.
            if (TdDecorations.GetColumnsCatalogSourceSelectItemName(inputNode, ctx.ItemInstance).Length > 0)
            {
                return newNode;
            }
            else
            {
                // The alias is built from the operand's simple name, so a qualified column keeps
                // only its last part.
                return Sql.ExprAlias(newNode, Sql.AsClause(Sql.SimpleName((SqlIdent)sqlExprName.GetName(NameFormat.Simple)), true));
            }
        }

        /// <summary>
        /// Uses ctx.OriginalNode when it is a TdCast, and otherwise the node itself. Classification
        /// steps call this to see the untransformed operand and data attributes.
        /// </summary>
        private static TdCast GetOriginalCast(TdCast node, T12ToSnowReplacerContext ctx)
        {
            return ctx.OriginalNode as TdCast ?? node;
        }

        /// <summary>
        /// Returns null when the attribute list has no named attribute. Otherwise it returns an
        /// alias built from the full name of the first named attribute.
        /// </summary>
        private static SqlAsClause? EmitAsClauseFromNamedAttribute(Sequence<TdDataTypeAttribute, SqlComma> dataAttributes)
        {
            if (!dataAttributes.Any(x => x is TdNamedAttribute))
            {
                return null;
            }

            // Any() above guarantees a match exists, so namedAttribute is non-null here.
            var namedAttribute = dataAttributes.FirstOrDefault(x => x is TdNamedAttribute) as TdNamedAttribute;
            return Sql.AsClause(
                Sql.SimpleName(
                    Sql.Ident(
                        namedAttribute?.Name.GetName(NameFormat.Full)))
                , true
            );
        }

        /// <summary>
        /// Obtain the expression per the property list of the node, how to transform the current node.
        /// using the ConditionList.
        /// </summary>
        private static SqlExpr? GetReplacement(TdCast node, T12ToSnowReplacerContext ctx, SqlType operandType)
        {
            // An index of -1 becomes null, which sends the caller to the fallback path for the
            // argument kind.
            int index = GetApplicableRuleIndex(node, ctx, operandType);

            return index < 0 ? null : CastRules[index](node, ctx);
        }

        private static int GetApplicableRuleIndex(TdCast node, T12ToSnowReplacerContext ctx, SqlType operandType)
        {
            // First match wins, so a rule placed earlier in ConditionList takes priority over
            // every later rule that would also accept the node.
            for (int i = 0; i < ConditionList.Count; i++)
            {
                if (ConditionList[i](node, operandType, ctx))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Classifies an operand whose type could not be resolved by the evidence its
        /// format picture carries (calendar date, timestamp, year-month, weekday name,
        /// packed time, numeric display or fixed width numeric pictures).
        /// Returns Character when the picture gives no evidence.
        /// </summary>
        private static SqlType GetPictureEvidencedOperandType(TdCast node, T12ToSnowReplacerContext ctx)
        {
            // Resolve the operand's declared format first, the cast format is the fallback.
            string? operandFormat = CastSpecificationUtils.GetOperandFormat(node, ctx);
            // The operand's own format takes priority; the cast's format is used only when the
            // operand's is null or empty. Both may be absent, so format can be null.
            string? format = string.IsNullOrEmpty(operandFormat)
                ? CastSpecificationUtils.ObtainCastFormat(node)
                : operandFormat;

            // The checks below run in a fixed order and the first match decides. An ISO week
            // number read as a number comes before every calendar check.
            if (IsDigitPictureOnIsoWeekNumber(node, ctx, format))
            {
                return SqlType.Numeric;
            }

            // This is the same test TransformTdCast applies to numeric operands. Here it promotes
            // an unresolved operand to Date.
            if (IsFormatOnlyCalendarPictureOfDateOperand(node, ctx))
            {
                return SqlType.Date;
            }

            if (TdColumnFormatHelper.IsPictureEvidencedTimestampFormat(format))
            {
                // A timestamp picture promotes the operand only when the timestamp-with-format
                // rule would render it, or when the value goes into a character variable or a
                // calendar consumer. Otherwise the operand stays Character.
                return EvidencedTypeOrCharacterVariableFallback(
                    node, ctx, SqlType.Timestamp,
                    CastTimestampWithFormatToString.TransformCastTimestampWithFormatToString);
            }

            if (TdColumnFormatHelper.IsPictureEvidencedDateFormat(format))
            {
                // Same rule as the timestamp case, probed with Date against the date-with-format
                // rule.
                return EvidencedTypeOrCharacterVariableFallback(
                    node, ctx, SqlType.Date,
                    CastDateWithFormatToString.TransformCastDateWithFormatToString);
            }

            if (TdColumnFormatHelper.IsPictureEvidencedYearMonthFormat(format))
            {
                // A year-month picture read by a numeric cast stays a character value.
                if (TdFormatCastConsumer.IsReadByNumericCast(ctx))
                {
                    return SqlType.Character;
                }

                // Unlike the date and timestamp cases, there is no fallback for character
                // variables: either the date rule renders the picture, or the operand stays
                // Character.
                return EvidencedTypeIfRuleRendersPicture(
                    node, ctx, SqlType.Date,
                    CastDateWithFormatToString.TransformCastDateWithFormatToString);
            }

            // Character from this helper means no weekday-name evidence was found, and
            // classification continues.
            var weekdayNameType = GetWeekdayNamePictureEvidencedOperandType(node, ctx);
            if (weekdayNameType != SqlType.Character)
            {
                return weekdayNameType;
            }

            // A packed digit time picture read by a character cast or concatenation makes the
            // operand a Time.
            if (IsPackedTimeCharacterFormat(format, ctx))
            {
                return SqlType.Time;
            }

            // UnknownType is not Character, so TransformTdCast will still try the rule table, with
            // UnknownType as the operand type.
            if (IsNumericPictureRenderedForItsReader(node, ctx, format))
            {
                return SqlType.UnknownType;
            }

            // When this cast has no string target width, the width of a directly enclosing cast is
            // used.
            var targetWidth = CastSpecificationUtils.GetStringTargetWidth(node);
            if (targetWidth == null && ctx.Parent is TdCast enclosingCast)
            {
                targetWidth = CastSpecificationUtils.GetStringTargetWidth(enclosingCast);
            }

            // Without a width, or with a picture that is not a fixed-width numeric picture for
            // that width, no evidence is left and the operand stays Character.
            if (targetWidth is not { } width
                || !TdColumnFormatHelper.IsPictureEvidencedFixedWidthNumericFormat(format, width))
            {
                return SqlType.Character;
            }

            // A fixed width numeric picture is rendered as a number when the numeric
            // to string rule applies.
            int ruleIndex = GetApplicableRuleIndex(node, ctx, SqlType.Numeric);
            // Delegates built from the same static method compare equal, so this tests whether the
            // first rule matching Numeric is the numeric-to-string rule. If that rule matches, the
            // result is Numeric. If some other rule matches first, the result is Character. If no
            // rule matches at all, the result is Numeric.
            if (ruleIndex >= 0
                && CastRules[ruleIndex] == (CastReplacer)CastNumericToString.TransformCastNumericToString)
            {
                return SqlType.Numeric;
            }

            // When no rule renders the picture at all the operand falls back to Numeric.
            return ruleIndex < 0 ? SqlType.Numeric : SqlType.Character;
        }

        /// <summary>
        /// True only for a format-only data attribute on a cast that is not a type-conversion
        /// companion. The picture must be digits only, and the operand must be an ISO week-of-year
        /// call that is read by concatenation or by a receiver reading the numeric display value.
        /// </summary>
        private static bool IsDigitPictureOnIsoWeekNumber(TdCast node, T12ToSnowReplacerContext ctx, string? format)
        {
            var originalCast = GetOriginalCast(node, ctx);
            return node.CastArgument.CastNode is TdCastArgumentByDataAttribute
                && !TdFormatCastConsumer.IsCompanionAttributeOfTypeConversion(originalCast)
                && TdColumnFormatHelper.IsDigitOnlyPicture(format)
                && IsIsoWeekNumberOfYear(originalCast.Expr)
                && (TdFormatCastConsumer.IsConcatenationConsumer(ctx)
                    || TdFormatPictureReceiver.ReadsNumericDisplayValue(ctx, format));
        }

        /// <summary>
        /// Requires a numeric display picture that TdNumericPicture can parse. The reader must trim
        /// blanks or be the statement's projection. Companion attributes of a type conversion are
        /// excluded.
        /// </summary>
        private static bool IsNumericPictureRenderedForItsReader(TdCast node, T12ToSnowReplacerContext ctx, string? format)
        {
            return node.CastArgument.CastNode is TdCastArgumentByDataAttribute
                && !TdFormatCastConsumer.IsCompanionAttributeOfTypeConversion(GetOriginalCast(node, ctx))
                && TdColumnFormatHelper.IsNumericDisplayPicture(format)
                && TdNumericPicture.Parse(format) != null
                && (TdFormatCastConsumer.IsBlankTrimConsumer(ctx)
                    || TdFormatCastConsumer.IsStatementProjection(ctx));
        }

        /// <summary>
        /// Returns false when any Date rule already applies, since the rule table then handles the
        /// cast with a Date operand. It also returns false for a cast argument that is not a data
        /// attribute, and for a companion attribute.
        /// </summary>
        private static bool IsFormatOnlyCalendarPictureOfDateOperand(TdCast node, T12ToSnowReplacerContext ctx)
        {
            string format = CastSpecificationUtils.ObtainCastFormat(node);
            if (node.CastArgument.CastNode is not TdCastArgumentByDataAttribute
                || TdFormatCastConsumer.IsCompanionAttributeOfTypeConversion(GetOriginalCast(node, ctx))
                || GetApplicableRuleIndex(node, ctx, SqlType.Date) >= 0)
            {
                return false;
            }

            // Concatenation needs a fixed-width calendar picture. Addition or subtraction accepts
            // any picture that shows calendar evidence.
            if (TdFormatCastConsumer.IsConcatenationConsumer(ctx))
            {
                return TdColumnFormatHelper.IsFixedWidthCalendarPicture(format);
            }

            return TdFormatCastConsumer.IsAdditionOrSubtractionConsumer(ctx)
                && TdColumnFormatHelper.IsPictureEvidencedCalendarFormat(format);
        }

        /// <summary>
        /// Single-element parentheses are removed first, so a parenthesized call is recognised too.
        /// The function name is compared without regard to case, and the call must use the ISO
        /// calendar.
        /// </summary>
        private static bool IsIsoWeekNumberOfYear(SqlExpr operand)
        {
            return CastSpecificationUtils.UnwrapSingleElementParentheses(operand) is SqlFunctionExpr function
                && "WEEKNUMBER_OF_YEAR".Equals(
                    FunctionArgumentUtils.GetFunctionName(function, NameFormat.Simple),
                    StringComparison.OrdinalIgnoreCase)
                && CalendarsUtils.IsIsoCalendar(function);
        }

        /// <summary>
        /// A weekday name picture on the cast or the operand evidences a date operand
        /// when the date with format rule renders it or an enclosing cast consumes it.
        /// </summary>
        private static SqlType GetWeekdayNamePictureEvidencedOperandType(TdCast node, T12ToSnowReplacerContext ctx)
        {
            string? castFormat = CastSpecificationUtils.ObtainCastFormat(node);
            string? operandFormat = CastSpecificationUtils.GetOperandFormat(node, ctx);
            bool hasWeekdayNameEvidence =
                TdColumnFormatHelper.IsPictureEvidencedWeekdayNameFormat(castFormat) ||
                TdColumnFormatHelper.IsPictureEvidencedWeekdayNameFormat(operandFormat);

            // Returns Character when neither the cast's format nor the operand's format is a
            // weekday-name picture.
            if (!hasWeekdayNameEvidence)
            {
                return SqlType.Character;
            }

            // The date-with-format predicate is called directly rather than through the first
            // matching index. A higher-priority date rule therefore does not block this case.
            if (CastDateWithFormatToString.IsCastDateWithFormatToString(node, SqlType.Date, ctx))
            {
                return SqlType.Date;
            }

            // Without that rule, Date is kept only when an enclosing cast consumes the value.
            return CastSpecificationUtils.IsEnclosingCastConsumer(ctx) ? SqlType.Date : SqlType.Character;
        }

        /// <summary>
        /// The evidenced type when the given rule renders the picture for it, or when
        /// the format only phrase is stored into a character variable or consumed by a
        /// calendar consumer; otherwise Character.
        /// </summary>
        private static SqlType EvidencedTypeOrCharacterVariableFallback(
            TdCast node, T12ToSnowReplacerContext ctx, SqlType evidencedType, CastReplacer pictureRenderingRule)
        {
            var renderedType = EvidencedTypeIfRuleRendersPicture(node, ctx, evidencedType, pictureRenderingRule);
            if (renderedType != SqlType.Character)
            {
                return renderedType;
            }

            // These two checks cover a format-only phrase that no rule handles for the evidenced
            // type. Its value is stored into a character variable, or it feeds a projection, a
            // sorted projection or a character column.
            if (IsFormatOnlyPhraseStoredIntoCharacterVariable(node, ctx, evidencedType)
                || IsFormatOnlyPhraseOfCalendarConsumer(node, ctx, evidencedType))
            {
                return evidencedType;
            }

            return renderedType;
        }

        /// <param name="evidencedType">The calendar type the picture describes</param>
        /// <param name="pictureRenderingRule">The rule which renders the picture for evidencedType</param>
        /// <returns>
        /// evidencedType when the applicable rule is the picture rendering rule, otherwise Character
        /// </returns>
        private static SqlType EvidencedTypeIfRuleRendersPicture(
            TdCast node, T12ToSnowReplacerContext ctx, SqlType evidencedType, CastReplacer pictureRenderingRule)
        {
            // For example, suppose a Date probe first matches CastDateToString (position five in
            // the lists) before CastDateWithFormatToString (position eleven). The rule found is
            // not the rendering rule, so the method returns Character.
            int ruleIndex = GetApplicableRuleIndex(node, ctx, evidencedType);
            return ruleIndex >= 0 && CastRules[ruleIndex] == pictureRenderingRule
                ? evidencedType
                : SqlType.Character;
        }

        /// <summary>
        /// A format only phrase with no applicable rule whose value is stored into a
        /// character variable.
        /// </summary>
        private static bool IsFormatOnlyPhraseStoredIntoCharacterVariable(
            TdCast node, T12ToSnowReplacerContext ctx, SqlType evidencedType)
        {
            // True only when the data attribute is a plain format phrase, not a companion
            // attribute, no rule applies for the evidenced type, and the receiver is a character
            // variable.
            return node.CastArgument.CastNode is TdCastArgumentByDataAttribute
                && !TdFormatCastConsumer.IsCompanionAttributeOfTypeConversion(GetOriginalCast(node, ctx))
                && GetApplicableRuleIndex(node, ctx, evidencedType) < 0
                && TdFormatPictureReceiver.StoresIntoCharacterVariable(ctx);
        }

        private static bool IsFormatOnlyPhraseOfCalendarConsumer(
            TdCast node, T12ToSnowReplacerContext ctx, SqlType evidencedType)
        {
            // Same preconditions as the character variable case, but the value must be a statement
            // projection, a projection sorted by its query, or a store into a character column.
            return node.CastArgument.CastNode is TdCastArgumentByDataAttribute
                && !TdFormatCastConsumer.IsCompanionAttributeOfTypeConversion(GetOriginalCast(node, ctx))
                && GetApplicableRuleIndex(node, ctx, evidencedType) < 0
                && (TdFormatCastConsumer.IsStatementProjection(ctx)
                    || TdFormatCastConsumer.IsStatementProjectionSortedByItsQuery(ctx)
                    || TdFormatPictureReceiver.StoresIntoCharacterColumn(ctx));
        }

        /// <summary>
        /// Time is excluded; only the date and timestamp kinds count.
        /// </summary>
        private static bool IsCalendarType(SqlType type)
        {
            return CastSpecificationUtils.IsTypeDate(type) || CastSpecificationUtils.IsTypeTimeStamp(type);
        }

        /// <summary>
        /// A format phrase over a date value read as character (concatenation, a
        /// character coercing function or a character typed function return) or a
        /// packed time picture is rendered through a TO_CHAR conversion.
        /// </summary>
        /// <returns>Whether the operand was replaced by the converted expression</returns>
        private static bool TryConvertCharacterContextFormatPhrase(
            TdCast node, SqlExpr operand, T12ToSnowReplacerContext ctx, SqlType operandType, out SqlExpr converted)
        {
            // Pre-set to the operand, so a caller receives the operand unchanged whenever the
            // method returns false.
            converted = operand;
            string? format = CastSpecificationUtils.ObtainCastFormat(node);
            // Without a cast format there is nothing to render, and the caller keeps its operand.
            if (string.IsNullOrEmpty(format))
            {
                return false;
            }

            // A date picture is converted only when the reader treats the value as text and the
            // helper reports the format as transformable for the operand type.
            if ((TdFormatCastConsumer.IsConcatenationConsumer(ctx)
                 || TdFormatCastConsumer.IsCharacterCoercingFunctionConsumer(ctx)
                 || TdFormatCastConsumer.IsCharacterTypedFunctionReturn(ctx))
                && CastSpecificationUtils.IsTypeDate(operandType)
                && TdColumnFormatHelper.IsTransformableDatetimeFormat(operandType, format))
            {
                converted = ConvertDateFormatPhraseToChar(operand, format, ctx);
                return true;
            }

            // A packed time picture is converted whatever the operand type, as long as it is read
            // by a character cast or concatenation.
            if (IsPackedTimeCharacterFormat(format, ctx))
            {
                converted = ConvertTimeFormatPhraseToChar(operand, format, ctx);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Packed digit time pictures read by a character cast or a concatenation.
        /// </summary>
        private static bool IsPackedTimeCharacterFormat(string? format, T12ToSnowReplacerContext ctx)
        {
            // Both conditions are required. The same digit picture read in any other context is
            // not treated as a packed time.
            return TimeFormatConvertUtils.IsPackedDigitTimePicture(format)
                && TdFormatCastConsumer.IsCharacterCastOrConcatenationConsumer(ctx);
        }

        /// <summary>
        /// Uses the function-based mapping when the format has one. Otherwise the picture is
        /// translated to a format string and passed to a TO_CHAR call.
        /// </summary>
        private static SqlExpr ConvertDateFormatPhraseToChar(SqlExpr operand, string stringFormat, T12ToSnowReplacerContext ctx)
        {
            // Prefer the function-based mapping when the format has one
            var toCharProvider = new TdToCharDatetimeFormatInformationProvider();
            if (FormatTransformer.HasFunctionMappings(stringFormat, toCharProvider))
            {
                var toCharResult = FormatTransformer.TransformFormat(
                    stringFormat,
                    operand,
                    toCharProvider,
                    ctx,
                    true,
                    true);

                // The generated expression is registered as Varchar so later steps treat it as
                // character data.
                ctx.AddTransformedNode(toCharResult, SqlType.Varchar);
                return toCharResult;
            }

            // No function mappings, the format is converted as a plain format string
            string snowflakeFormat = FormatTransformer.TransformFormat(
                stringFormat,
                new TdDatetimeFormatInformationProvider(),
                true);
            // BuildToCharCall registers the result as Varchar, the same as the function-based
            // branch above.
            return BuildToCharCall(operand, snowflakeFormat, ctx);
        }

        private static SqlExpr ConvertTimeFormatPhraseToChar(SqlExpr operand, string format, T12ToSnowReplacerContext ctx)
        {
            // The picture is translated by the shared time format converter before the TO_CHAR
            // call is built.
            var snowflakeFormat = TimeFormatConvertUtils.Instance.ConvertTeradataTimeFormatForOutput(format, true);
            return BuildToCharCall(operand, snowflakeFormat, ctx);
        }

        private static SqlExpr BuildToCharCall(SqlExpr operand, string snowflakeFormat, T12ToSnowReplacerContext ctx)
        {
            // Every TO_CHAR produced by the two conversion helpers passes through here, so each is
            // registered as Varchar.
            var toCharResult = TdOutputFormatToChar.BuildToChar(operand, snowflakeFormat);
            ctx.AddTransformedNode(toCharResult, SqlType.Varchar);
            return toCharResult;
        }

        /// <summary>
        /// Handles casts whose argument is a data attribute list. The ordered branches each return
        /// when they apply, so their order sets priority. The final path strips the cast, keeps the
        /// operand (aliased when a named attribute exists) and attaches format warnings.
        /// </summary>
        private SqlExpr GetReplacementForCast(
            TdCast node,
            ICompound? parent,
            T12ToSnowReplacerContext ctx,
            SqlType operandType,
            out bool appliedOutputToChar)
        {
            // Cleared up front, because only the rendering branches set it to true.
            appliedOutputToChar = false;
            // The caller routes only non-type argument kinds here, which are expected to be data
            // attribute lists.
            var castArgumentByFormat = (TdCastArgumentByDataAttribute)node.CastArgument.CastNode;

            // If the cast expression (node) has an aliasName, we need to hold this value to be added to the replacement cast expression
            SqlAsClause? asClauseName = EmitAsClauseFromNamedAttribute(castArgumentByFormat.DataAttributes);

            // May be empty when the attributes carry no format.
            string format = CastSpecificationUtils.ObtainCastFormat(node);
            var originalFormatCast = GetOriginalCast(node, ctx);
            // A companion attribute of a type conversion is excluded from every rendering branch
            // below, so it reaches the fallback.
            bool isTypeConversionCompanion =
                TdFormatCastConsumer.IsCompanionAttributeOfTypeConversion(originalFormatCast);
            // Built once and shared by the later branches. Null means no output conversion exists
            // for this picture and operand type.
            var digitMaskedOutput = TdOutputFormatToChar.TryCreate(node.Expr, format, operandType);

            // A parenthesized datetime projection is barred from the text-rendering branch.
            bool isParenthesizedDatetimeProjection =
                ctx.Parent is SqlParenthesizedExpr
                && TdFormatCastConsumer.IsStatementProjection(ctx)
                && TdColumnFormatHelper.IsDatetimeType(operandType);
            // Packed time pictures are barred from the text-rendering branch too; they are
            // converted by the character-context step further down.
            bool isPackedTimePicture =
                CastSpecificationUtils.IsTypeTime(operandType)
                && TimeFormatConvertUtils.IsPackedDigitTimePicture(format);
            // A date or timestamp value stored into a character variable or column is rendered
            // just as if it were read as text.
            bool storesCalendarIntoCharacter =
                IsCalendarType(operandType)
                && (TdFormatPictureReceiver.StoresIntoCharacterVariable(ctx)
                    || TdFormatPictureReceiver.StoresIntoCharacterColumn(ctx));
            // Both tree checks must pass before any output-rendering branch may replace the cast
            // with a rendered expression.
            bool printsAsItsTree =
                TdRenderedNumericAliasSubstituter.PrintsAsItsTree(node.Expr)
                && TypeCastPrintsAsItsTree(node.Expr);

            // A result set column rendered from its numeric format picture
            if (printsAsItsTree && !isTypeConversionCompanion
                && TryRenderNumericResultSetColumn(node, ctx, operandType, format, out var renderedResultSetColumn))
            {
                appliedOutputToChar = true;
                // When the operand may hold a number, the rendered column gets an
                // OutputFormatMissingDigit warning quoting the format.
                if (MayBeTeradataNumber(originalFormatCast.Expr, operandType, ctx))
                {
                    ewiProcessor.AddEwiDecoration(
                        renderedResultSetColumn,
                        ctx,
                        IssueName.OutputFormatMissingDigit,
                        CommentPos.AboveBefore,
                        $"'{format}'");
                }

                // The named-attribute alias, if any, is kept on the rendered expression.
                return WrapWithAlias(renderedResultSetColumn, asClauseName);
            }

            // The value is rendered as text or stored into a character receiver:
            // the format picture is applied through the output conversion
            if (printsAsItsTree
                && (TdFormatCastConsumer.RendersAsText(ctx) || storesCalendarIntoCharacter)
                && !TdFormatCastConsumer.IsConsumedByOuterStringCast(ctx)
                && !isTypeConversionCompanion
                && !isParenthesizedDatetimeProjection
                && !isPackedTimePicture
                && digitMaskedOutput is not null)
            {
                // Picked only when the value is not also formatted by an outer string cast and the
                // output conversion built above is non-null.
                appliedOutputToChar = true;
                return WrapWithAlias(digitMaskedOutput, asClauseName);
            }

            // A concatenated column of unresolved type with a digit picture
            if (operandType == SqlType.Character
                && !isTypeConversionCompanion
                && !TdDecorations.GetDecorationShouldRemoveCastFormatWithoutWarning(node, ctx.ItemInstance)
                && TryGetConcatenatedDigitPictureOfUnresolvedColumn(
                    originalFormatCast, castArgumentByFormat, ctx, out var concatenatedPicture, out var quotedFormat))
            {
                // The unresolved operand is rendered through the parsed numeric picture. It is
                // registered as Varchar and always gets an OutputFormatMissingDigit warning with
                // the original quoted format.
                appliedOutputToChar = true;
                var picturePhrase =
                    TdNumericPictureEmitter.BuildForUnresolvedOperand(node.Expr, concatenatedPicture);
                ctx.AddTransformedNode(picturePhrase, SqlType.Varchar);
                ewiProcessor.AddEwiDecoration(
                    picturePhrase,
                    ctx,
                    IssueName.OutputFormatMissingDigit,
                    CommentPos.AboveBefore,
                    quotedFormat);
                return picturePhrase;
            }

            // A datetime projection whose format cannot be rendered keeps the cast
            if (TdFormatCastConsumer.IsStatementProjection(ctx)
                && TdColumnFormatHelper.IsDatetimeType(operandType)
                && !isTypeConversionCompanion
                && digitMaskedOutput == null
                && !string.IsNullOrEmpty(format)
                && !TdDecorations.GetDecorationShouldRemoveCastFormatWithoutWarning(node, ctx.ItemInstance))
            {
                // The original cast node is returned unchanged, wrapped in its alias. Warnings are
                // still added, with the typed-date exemption turned off.
                SqlExpr keptCast = WrapWithAlias(node, asClauseName);
                SetDataAttributeWarnings(
                    castArgumentByFormat.DataAttributes, keptCast, ctx, operandType, SqlType.Character, false);
                return keptCast;
            }

            // A date picture returned by a date typed function is cast to DATE explicitly
            if (!isTypeConversionCompanion
                && TdColumnFormatHelper.IsPictureEvidencedDateFormat(format)
                && TdFormatCastConsumer.IsDateTypedFunctionReturn(ctx)
                && ReturnsDateThroughExplicitCast(operandType))
            {
                // The operand is cast to DATE and registered with the Date type.
                // ReturnsDateThroughExplicitCast restricts this to character, date or timestamp
                // operands.
                var dateCast = Sql.CastSpecification(
                    Sql.CastOperand(node.Expr),
                    Sql.CastTargetType(Sql.DateTimeType(Sql.Date())));
                ctx.AddTransformedNode(dateCast, SqlType.Date);
                return WrapWithAlias(dateCast, asClauseName);
            }

            // Character display picture over a character column in a result set
            if (!isTypeConversionCompanion
                && TryRenderCharacterDisplayPicture(node, ctx, operandType, format, out var characterDisplay))
            {
                // The TO_CHAR built by the helper already carries its own warning.
                appliedOutputToChar = true;
                return WrapWithAlias(characterDisplay, asClauseName);
            }

            // Built before the conversion attempt and used only when no character-context
            // conversion applies.
            SqlExpr strippedOperand = WrapWithAlias(node.Expr, asClauseName);
            // On success the converted TO_CHAR replaces the operand, and no format warnings are
            // added.
            if (TryConvertCharacterContextFormatPhrase(node, node.Expr, ctx, operandType, out var formattedOperand))
            {
                return WrapWithAlias(formattedOperand, asClauseName);
            }

            if (CastSpecificationUtils.IsTypeTime(operandType))
            {
                // A time operand is registered as Time so later steps keep its type after the
                // format is dropped.
                ctx.AddTransformedNode(strippedOperand, SqlType.Time);
            }

            // True when the dropped format does not change what readers see. The format is then
            // dropped without a warning.
            bool preservesCalendarValue = !isTypeConversionCompanion
                && KeepsCalendarValueWhenFormatDropped(ctx, operandType, format);

            // Warnings are skipped when the consumer uses the typed value, when a decoration asks
            // to remove the format without warning, or when the calendar value is preserved.
            if (!TdFormatCastConsumer.UsesTypedValue(ctx)
                && !TdDecorations.GetDecorationShouldRemoveCastFormatWithoutWarning(node, ctx.ItemInstance)
                && !preservesCalendarValue)
            {
                SetDataAttributeWarnings(
                    castArgumentByFormat.DataAttributes, strippedOperand, ctx, operandType, SqlType.Character, true);
            }

            // This is the stripped operand with its alias, if any. It is never the original cast
            // node.
            return strippedOperand;
        }

        /// <summary>
        /// A result set column whose format picture is rendered as text, either because
        /// its siblings read it only as a number or because it renders as text.
        /// </summary>
        private static bool TryRenderNumericResultSetColumn(
            TdCast node,
            T12ToSnowReplacerContext ctx,
            SqlType operandType,
            string? format,
            out SqlExpr rendered)
        {
            // Pre-set to the node so the out value is defined when the method returns false.
            rendered = node;
            if (!TdFormatCastConsumer.IsResultSetColumn(ctx)
                || !TdRenderedNumericAliasSubstituter.PrintsAsItsTree(node.Expr))
            {
                return false;
            }

            // Reports whether sibling items read this result-set column only as a number. It also
            // returns the source alias and how the column reads itself.
            var sourceReadAsNumber = TdFormatCastConsumer.IsResultSetColumnReadOnlyAsNumberBySiblings(
                ctx, out var sourceAlias, out var sourceSelfRead);
            // When siblings read the column as a number, the operand's own self-read against that
            // alias must equal the reported one. The only values accepted are None and InOwnQuery.
            if (sourceReadAsNumber && !AgreesOnSelfRead(sourceSelfRead, node.Expr, sourceAlias))
            {
                return false;
            }

            // A self-read of None means the rendering is recorded in the query context below, so
            // readers of the alias can use it.
            bool defersSourceSelfRead = sourceReadAsNumber
                && sourceSelfRead == TdAliasSelfRead.None;

            SqlExpr? result = null;
            // An unresolved operand uses the variant for unknown types, a numeric operand uses the
            // typed variant, and any other type leaves result null.
            if (operandType == SqlType.Character
                && (sourceReadAsNumber || TdFormatCastConsumer.RendersAsText(ctx)))
            {
                result = TdOutputFormatToChar.TryCreateForUnresolvedOperand(node.Expr, format);
            }
            else if ((sourceReadAsNumber || TdFormatCastConsumer.RendersAsText(ctx))
                     && CastSpecificationUtils.IsTypeNumeric(operandType))
            {
                result = TdOutputFormatToChar.TryCreate(node.Expr, format, operandType);
            }

            if (result == null)
            {
                return false;
            }

            if (defersSourceSelfRead)
            {
                // Stores the operand under the alias in the query context. A later entry for the
                // same alias replaces this one.
                ctx.GetQueryContext().RenderedNumericAliasOperands[sourceAlias!] = node.Expr;
            }

            rendered = result;
            return true;
        }

        /// <summary>
        /// False when the operand holds a non-string type cast whose operand is not a
        /// name, literal, function, parenthesized or cast expression.
        /// </summary>
        private static bool TypeCastPrintsAsItsTree(SqlExpr operand)
        {
            // Depth-first walk with an explicit stack over the operand and all its descendants.
            // For example, a non-string cast by type whose operand is a calculation returns false.
            // The same cast over a plain column name returns true.
            var stack = new Stack<Compound>();
            stack.Push(operand);
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                // Only casts by type to a non-string target are checked; string-target casts and
                // format casts never block.
                bool doesNotPrint = node is TdCast childCast
                    && childCast.CastArgument.CastNode is TdCastArgumentByType
                    && !CastSpecificationUtils.IsTargetString(childCast)
                    && childCast.Expr is not (SqlExprName or SqlLiteralExpr or SqlFunctionExpr
                        or SqlParenthesizedExpr or SqlCastSpecification);

                if (doesNotPrint)
                {
                    return false;
                }

                foreach (var child in node.Children(false))
                {
                    stack.Push(child);
                }
            }

            return true;
        }

        /// <summary>
        /// The operand may be a number when its type is unresolved or when it holds a
        /// column reference whose type cannot be solved.
        /// </summary>
        private static bool MayBeTeradataNumber(SqlExpr operand, SqlType operandType, T12ToSnowReplacerContext ctx)
        {
            // An unresolved or unknown operand type is taken as possibly numeric without walking
            // the tree.
            if (operandType == SqlType.Character || operandType == SqlType.UnknownType)
            {
                return true;
            }

            // Function names are not column references.
            var functionNames = new HashSet<Compound>(ReferenceEqualityComparer.Instance);
            var stack = new Stack<Compound>();
            stack.Push(operand);
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                if (node is SqlFunctionExpr function)
                {
                    functionNames.Add(function.Name!);
                }

                if (node is SqlExprName name and (SqlSingleNameExpr or SqlQualifiedNameExpr))
                {
                    // Resolution goes through the context's symbol resolver. The first plain or
                    // qualified name whose type cannot be found makes the result true.
                    if (!functionNames.Contains(node)
                        && TdTypeSolver.Instance.GetType(
                            name,
                            key => ctx.SymbolResolver.GetSymbol(key),
                            null,
                            false) == null)
                    {
                        return true;
                    }
                }
                else
                {
                    // Name nodes are leaves for this walk; only non-name nodes have their children
                    // pushed.
                    foreach (var child in node.Children(false))
                    {
                        stack.Push(child);
                    }
                }
            }

            return false;
        }

        private static bool AgreesOnSelfRead(TdAliasSelfRead sourceSelfRead, SqlExpr convertedOperand, string alias)
        {
            // Both the reported self-read and the self-read computed for this operand must be None
            // or InOwnQuery, and they must be equal.
            return (sourceSelfRead == TdAliasSelfRead.None || sourceSelfRead == TdAliasSelfRead.InOwnQuery)
                && TdRenderedNumericAliasSubstituter.ClassifySelfRead(convertedOperand, alias) == sourceSelfRead;
        }

        /// <summary>
        /// A character display picture over a character or unresolved operand in a
        /// result set column is rendered through TO_CHAR.
        /// </summary>
        private bool TryRenderCharacterDisplayPicture(
            TdCast node,
            T12ToSnowReplacerContext ctx,
            SqlType operandType,
            string? format,
            out SqlExpr rendered)
        {
            // Applies only to a non-null, character-only display picture on a result-set column
            // whose operand is unresolved or of a character type.
            rendered = node;
            if (format == null
                || !TdColumnFormatHelper.IsCharacterDisplayOnlyPicture(format)
                || !TdFormatCastConsumer.IsResultSetColumn(ctx)
                || (operandType != SqlType.Character && !TdColumnFormatHelper.IsCharacterType(operandType)))
            {
                return false;
            }

            // The TO_CHAR call takes the operand as its only argument; the picture itself is not
            // passed. The warning below quotes the picture instead.
            var arguments = new List<SqlArgumentBase> { Sql.Argument(node.Expr) };
            var toChar = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"TO_CHAR"),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)arguments));
            ctx.AddTransformedNode(toChar, SqlType.Varchar);
            ewiProcessor.AddEwiDecoration(
                toChar,
                ctx,
                IssueName.OutputFormatMissingDigit,
                CommentPos.AboveBefore,
                $"'{format}'");
            rendered = toChar;
            return true;
        }

        private static bool TryGetConcatenatedDigitPictureOfUnresolvedColumn(
            TdCast originalFormatCast,
            TdCastArgumentByDataAttribute dataAttributes,
            T12ToSnowReplacerContext ctx,
            [NotNullWhen(true)] out TdNumericPicture? picture,
            [NotNullWhen(true)] out string? quotedFormat)
        {
            picture = null;
            quotedFormat = null;
            // Requires exactly one data attribute, which must be a format, over a plain name
            // (single-element parentheses are removed first) that is read by concatenation.
            if (dataAttributes.DataAttributes.Count != 1
                || dataAttributes.DataAttributes[0] is not TdFormatDataTypeAttribute formatAttribute
                || CastSpecificationUtils.UnwrapSingleElementParentheses(originalFormatCast.Expr) is not SqlExprName
                || !TdFormatCastConsumer.IsConcatenationConsumer(ctx))
            {
                return false;
            }

            // Parses the picture with its surrounding single quotes trimmed. An unparsable
            // picture, or one that renders no numeric operand, fails.
            var parsedPicture = TdNumericPicture.Parse(formatAttribute.QuotedString.Text.Trim('\''));
            if (parsedPicture == null || !TdNumericPictureEmitter.RendersAnyNumericOperand(parsedPicture))
            {
                return false;
            }

            picture = parsedPicture;
            // The quoted text, quotes included, is kept for the warning message.
            quotedFormat = formatAttribute.QuotedString.Text;
            return true;
        }

        /// <summary>
        /// A null clause returns the expression unchanged, so callers can pass an optional alias
        /// freely.
        /// </summary>
        private static SqlExpr WrapWithAlias(SqlExpr expression, SqlAsClause? asClause)
        {
            if (asClause == null)
            {
                return expression;
            }

            return Sql.ExprAlias(expression, asClause);
        }

        /// <summary>
        /// A string target becomes TO_VARCHAR with padding adjustment; any other target becomes an
        /// explicit cast to the declared data type. Format warnings are added, and the result is
        /// registered with the original cast's type.
        /// </summary>
        private SqlExpr GetReplacementForCastArgumentByType(TdCast node, T12ToSnowReplacerContext ctx, SqlType operandType)
        {
            var castArgumentByType = (TdCastArgumentByType)node.CastArgument.CastNode;
            SqlExpr result;
            if (CastSpecificationUtils.IsTargetString(node))
            {
                // An alias found on the operand is taken off so TO_VARCHAR receives the bare
                // expression. It is put back around the finished call.
                SqlExpr castExpr = ObtainCastExpr(node, out var operandAlias);
                var arguments = new List<SqlArgumentBase> { Sql.Argument(castExpr) };
                result = Sql.FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"TO_VARCHAR"),
                    Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)arguments));
                // The string-length handling may wrap the TO_VARCHAR call further, according to
                // the cast's target.
                result = CastSpecificationUtils.GetStringCastToLeftOrRpad(node, result, ctx);
                result = operandAlias != null ? Sql.ExprAlias(result, operandAlias) : result;
            }
            else
            {
                result = Sql.ExplicitCast(node.Expr, castArgumentByType.DataType);
            }

            SqlAsClause? asClauseName = EmitAsClauseFromNamedAttribute(castArgumentByType.DataAttributes);
            if (asClauseName != null)
            {
                // The named-attribute alias wraps the outermost expression, after any operand
                // alias.
                result = Sql.ExprAlias(result, asClauseName);
            }

            // If the analyzer cannot build a type from the target, Character is used. This
            // controls which warning each format attribute gets.
            SqlType targetType =
                ((SqlTypeAnalyzer)TdTypeAnalyzer.Instance).CreateType((ISqlDataType)castArgumentByType.DataType)?.Value
                ?? SqlType.Character;
            SetDataAttributeWarnings(castArgumentByType.DataAttributes, result, ctx, operandType, targetType, true);

            // The registered type comes from the original cast's declared type. Character is used
            // when the original is not a cast by type.
            var originalDataType =
                (GetOriginalCast(node, ctx).CastArgument.CastNode as TdCastArgumentByType)?.DataType;
            SqlSymbolType? originalType =
                ((SqlTypeAnalyzer)TdTypeAnalyzer.Instance).CreateType((ISqlDataType)originalDataType);
            ctx.AddTransformedNode(result, originalType?.Value ?? SqlType.Character);
            return result;
        }

        private SqlExpr ObtainCastExpr(TdCast node, out SqlAsClause? alias)
        {
            // Separates an alias wrapper from the cast operand. A non-aliased operand is returned
            // as-is with a null alias.
            SqlExpr castExpr = CastSpecificationUtils.ObtainCastOperandExpr(node);
            if (castExpr is SqlExprAlias exprAlias)
            {
                alias = (SqlAsClause)exprAlias.Alias;
                castExpr = exprAlias.Expr;
            }
            else
            {
                alias = null;
            }

            return castExpr;
        }

        private static bool KeepsCalendarValueWhenFormatDropped(T12ToSnowReplacerContext ctx, SqlType operandType, string? format)
        {
            // Create-table-as columns with timestamp or numeric pictures, and derived columns
            // rendered by their readers, keep their value when the format is dropped.
            if (TdFormatCastConsumer.IsTimestampPictureOfCreateTableAsColumn(ctx, format)
                || TdFormatCastConsumer.IsNumericPictureOfCreateTableAsColumn(ctx, format)
                || TdFormatCastConsumer.IsDerivedColumnRenderedByItsReaders(ctx))
            {
                return true;
            }

            // An unresolved operand with a calendar picture also keeps its value when it is an
            // item of a view's select list.
            return operandType == SqlType.Character
                && TdColumnFormatHelper.IsPictureEvidencedCalendarFormat(format)
                && TdFormatCastConsumer.IsViewBodySelectListItem(ctx);
        }

        private static bool ReturnsDateThroughExplicitCast(SqlType operandType)
        {
            // Numeric and time operands are excluded. Unresolved, date and timestamp operands may
            // be cast to DATE.
            return operandType == SqlType.Character
                || CastSpecificationUtils.IsTypeDate(operandType)
                || CastSpecificationUtils.IsTypeTimeStamp(operandType);
        }

        private static bool ReceiverReadsNumericValue(T12ToSnowReplacerContext ctx, SqlType operandType, string format)
        {
            // Only numeric operands qualify, so a numeric display read of a non-numeric operand
            // still gets a warning.
            return CastSpecificationUtils.IsTypeNumeric(operandType)
                && TdFormatPictureReceiver.ReadsNumericDisplayValue(ctx, format);
        }

        private static SqlType TemporalTypeOfDisplayOnlyPicture(T12ToSnowReplacerContext ctx, TdFormatDataTypeAttribute format)
        {
            // A picture in the standard date layout that is used in a comparison counts as a Date.
            // This is checked before the insert-source condition.
            if (TdColumnFormatHelper.IsSnowflakeStandardFormat(SqlType.Date, format.FormatValue)
                && TdFormatCastConsumer.IsComparedValue(ctx))
            {
                return SqlType.Date;
            }

            // Outside a derived table column of an insert source, the picture stays Character.
            if (!TdFormatCastConsumer.IsDerivedTableColumnOfInsertSource(ctx))
            {
                return SqlType.Character;
            }

            // Calendar evidence is checked before timestamp or hour-and-month evidence, so a
            // picture matching both counts as a Date.
            string picture = format.FormatValue.Trim('\'');
            if (TdColumnFormatHelper.IsPictureEvidencedCalendarFormat(picture))
            {
                return SqlType.Date;
            }

            if (TdColumnFormatHelper.IsPictureEvidencedTimestampFormat(picture)
                || TdColumnFormatHelper.IsPictureEvidencedHourAndMonthFormat(picture))
            {
                return SqlType.Timestamp;
            }

            return SqlType.Character;
        }

        private static bool IsYearMonthPictureReadAsNumber(T12ToSnowReplacerContext ctx, string formatString)
        {
            // Used only to stop a year-month picture from counting as rendered by an enclosing
            // string cast when a numeric cast reads it.
            return TdColumnFormatHelper.IsPictureEvidencedYearMonthFormat(formatString)
                && TdFormatCastConsumer.IsCharacterCastReadByNumericCast(ctx);
        }

        /// <summary>
        /// Adds at most one warning per format attribute. Named and other non-format attributes are
        /// ignored, as are attributes whose value is kept typed or read as a number.
        /// </summary>
        private void SetDataAttributeWarnings(
            Sequence<TdDataTypeAttribute, SqlComma> attributesList,
            SqlExpr result,
            T12ToSnowReplacerContext ctx,
            SqlType operandType,
            SqlType targetType = SqlType.Character,
            bool allowTypedDateFormatDrop = true)
        {
            foreach (var attribute in attributesList)
            {
                if (attribute is not TdFormatDataTypeAttribute formatAttribute)
                {
                    continue;
                }

                // The exemption for dropping a typed date can be turned off by callers, as the
                // kept datetime projection does.
                if (allowTypedDateFormatDrop && TdFormatCastConsumer.KeepsDateTypedWhenFormatDropped(ctx, operandType))
                {
                    continue;
                }

                // The picture is compared without its quotes for the type and reader checks.
                string format = formatAttribute.QuotedString.Text.Trim('\'');
                if (ReceiverReadsNumericValue(ctx, operandType, format))
                {
                    continue;
                }

                // The operand type takes priority, and the target type is used only for an
                // unresolved operand. For example, a Character operand with a Character target
                // falls through to the temporal classification.
                SqlType formatType = operandType != SqlType.Character ? operandType : targetType;
                if (formatType == SqlType.Character)
                {
                    formatType = TemporalTypeOfDisplayOnlyPicture(ctx, formatAttribute);
                }

                bool isTransformableFormat = TdColumnFormatHelper.IsTransformableDatetimeFormat(formatType, format);
                // The consumer is the nearest ancestor that is not parenthesized, so redundant
                // parentheses do not change the chosen issue.
                var consumer = ctx.GetParents().FirstOrDefault<T12ToSnowReplacerContext>(
                    ctx, (_, x) => x is not SqlParenthesizedExpr);

                IssueName issue;
                // A format dropped inside a calculation gets its own issue, whatever the operand
                // type.
                if (consumer is SqlCalculationOperation or TdCalculationOperation)
                {
                    issue = IssueName.FormatRemovedInCalculation;
                }
                else if (consumer is SqlCastOperand)
                {
                    // Under a cast operand, an unresolved operand is reported as a format removed
                    // on an unknown type. Any other operand counts as rendered by the enclosing
                    // cast.
                    issue = operandType == SqlType.Character
                        ? IssueName.FormatRemovedOnCastOfUnknownType
                        : IssueName.FormatRenderedByEnclosingCast;
                }
                else if (consumer is TdCast enclosingCast)
                {
                    // An enclosing string cast over a datetime display picture renders the format
                    // itself, unless a numeric cast reads the value as a year-month picture.
                    if (CastSpecificationUtils.IsTargetString(enclosingCast)
                        && TdColumnFormatHelper.IsPictureEvidencedDatetimeDisplayFormat(format)
                        && !IsYearMonthPictureReadAsNumber(ctx, format))
                    {
                        issue = IssueName.FormatRenderedByEnclosingCast;
                    }
                    else
                    {
                        issue = operandType == SqlType.Character
                            ? IssueName.FormatRemovedOnCastOfUnknownType
                            : IssueName.FormatRenderedByEnclosingCast;
                    }
                }
                else
                {
                    // Any other consumer gets the may-not-be-identical issue when the format can
                    // be translated, and the not-supported issue otherwise.
                    issue = isTransformableFormat
                        ? IssueName.DateFormatMayNotBeIdentical
                        : IssueName.FormatNotSupportedRemoved;
                }

                // FormatRenderedByEnclosingCast records that no warning is needed, so no
                // decoration is added in that case.
                if (issue != IssueName.FormatRenderedByEnclosingCast)
                {
                    ewiProcessor.AddEwiDecoration(result, ctx, issue, CommentPos.AboveBefore, format);
                }
            }
        }
    }
}
