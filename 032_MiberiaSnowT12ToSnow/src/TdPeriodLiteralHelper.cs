/*
 * Converts source PERIOD literals into target period literals and answers whether a column symbol
 * is a PERIOD column. Two entry points are provided: one for explicit period literal nodes and one
 * for plain strings shaped like "(x, y)". Each reads the unquoted payload and the precision from
 * decorations, then RewritePayload inspects the text with two regexes to pick the element type and
 * rewrite the literal into bracket form. Time-only payloads that carry an offset have the offset
 * stripped and receive an EWI. The column lookups find the symbol by table and column name, by
 * column position or from a column expression, then apply the same PERIOD type test.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.SymbolTable;

#nullable disable

namespace Miberia.Snow.T12ToSnow
{
    internal static class TdPeriodLiteralHelper
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;
        /// <summary>
        /// Matches a sign, one or two digits, a colon and two digits, such as "+05:30" or "-8:00".
        /// </summary>
        private static readonly Regex TimeZoneOffset = new(@"[+-]\d{1,2}:\d{2}", RegexOptions.Compiled);
        /// <summary>
        /// Matches a four-two-two digit group joined by hyphens, which marks a date part in the
        /// payload.
        /// </summary>
        private static readonly Regex DatePart = new(@"\d{4}-\d{2}-\d{2}", RegexOptions.Compiled);

        /// <summary>
        /// True for "(10:00:00, 11:00:00)"; false for null, empty, a payload without a leading "("
        /// or one whose comma is not followed by a space.
        /// </summary>
        internal static bool IsPeriodParenthesisPayload(string payload)
        {
            return !string.IsNullOrEmpty(payload)
                && payload.StartsWith('(')
                && payload.Contains(", ", StringComparison.Ordinal);
        }

        internal static bool IsPeriodColumn(IColumnSymbol column)
        {
            // A null column or type yields false instead of throwing.
            return column?.Type?.Value == (SqlType)Miberia.T12Data.Sql.Ast.TdType.Period;
        }

        internal static int? GetPeriodElementPrecision(IColumnSymbol column)
        {
            // Precision is returned only for a PERIOD symbol type whose element size declares one;
            // the range check keeps the cast to int within bounds.
            if (column?.Type is TdPeriodSymbolType periodType
                && periodType.DateTime.Size is { HasPrecision: true } size
                && size.Precision is >= int.MinValue and <= int.MaxValue)
            {
                return (int)size.Precision;
            }

            return null;
        }

        internal static bool TryResolvePeriodColumnFromTableSymbol(
            string tableName,
            string columnName,
            ISymbolResolverContext ctx,
            out IColumnSymbol column)
        {
            column = TdToSnowTransformationUtilities.FindColumnInTable(
                ctx.SymbolResolver,
                tableName,
                columnName);
            return IsPeriodColumn(column);
        }

        internal static bool TryResolvePeriodColumnByIndex(
            string tableName,
            int columnIndex,
            ISymbolResolverContext ctx,
            out IColumnSymbol column)
        {
            column = null;
            // Bad input returns false with the column left null.
            if (string.IsNullOrEmpty(tableName) || columnIndex < 0 || ctx.SymbolResolver == null)
            {
                return false;
            }

            var table = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName);
            // The index counts only column symbols, starting at zero; an index past the end, or a
            // missing table, gives null and therefore false.
            column = table?.Symbols?
                .OfType<IColumnSymbol>()
                .ElementAtOrDefault(columnIndex);
            return IsPeriodColumn(column);
        }

        internal static bool TryResolvePeriodColumnFromColumnExpression(
            SqlExpr columnExpr,
            ISymbolResolverContext ctx,
            out IColumnSymbol column)
        {
            column = TdToSnowTransformationUtilities.GetColumnSymbol(
                ctx.SymbolResolver,
                columnExpr);
            return IsPeriodColumn(column);
        }

        internal static SqlExpr RewriteTdPeriodLiteral(
            T12Data.Sql.Ast.TdPeriodLiteral node,
            T12ToSnowReplacerContext ctx,
            IEwiProcessor ewiProcessor)
        {
            // Period literals that do not wrap a plain literal, or whose payload is empty, fall
            // back to a Copy of the node.
            if (node.PeriodLiteral is not SqlLiteralExpr literal)
            {
                return node.Copy(null, ctx);
            }

            var payload = literal.GetLiteral(LiteralFormat.Unquoted);
            if (string.IsNullOrEmpty(payload))
            {
                return node.Copy(null, ctx);
            }

            var elementPrecision = TdDecorations.GetPeriodLiteralPrecision(literal, ctx.ItemInstance);
            return RewritePayload(payload, ctx, ewiProcessor, elementPrecision);
        }

        internal static SqlExpr RewriteImplicitPeriodString(
            SqlLiteralExpr node,
            T12ToSnowReplacerContext ctx,
            IEwiProcessor ewiProcessor)
        {
            var payload = node.GetLiteral(LiteralFormat.Unquoted);
            // Strings that do not look like a period payload are returned as the same node.
            if (!IsPeriodParenthesisPayload(payload))
            {
                return node;
            }

            var elementPrecision = TdDecorations.GetPeriodLiteralPrecision(node, ctx.ItemInstance);
            return RewritePayload(payload, ctx, ewiProcessor, elementPrecision);
        }

        private static SqlExpr RewritePayload(
            string payload,
            T12ToSnowReplacerContext ctx,
            IEwiProcessor ewiProcessor,
            int? elementPrecision)
        {
            // For "(10:00:00+02:00, 11:00:00+02:00)" there is an offset but no date, so converted
            // is true, the offsets are removed and the element type becomes TIME.
            var hasTimeZone = TimeZoneOffset.IsMatch(payload);
            var hasDate = DatePart.IsMatch(payload);
            // A colon appears in any time value, so a timestamp is assumed only when a date is
            // present as well.
            var hasTimestamp = payload.Contains(':');
            var hasTimestampValue = hasDate && hasTimestamp;
            var converted = hasTimeZone && !hasDate;

            var literalPayload = payload;
            if (converted)
            {
                literalPayload = TimeZoneOffset.Replace(payload, string.Empty);
            }

            // The rewritten literal always uses bracket form, built from the payload after any
            // offset was removed.
            var periodLiteral = Sf.PeriodLiteral(
                Sql.Literal(ToBracketForm(literalPayload)),
                true,
                ResolveElementType(hasDate, hasTimestampValue, hasTimeZone, elementPrecision),
                true);

            // The EWI is added only when offsets were stripped, because that literal no longer
            // carries them.
            if (converted)
            {
                ewiProcessor.AddEwiDecoration(
                    periodLiteral,
                    ctx,
                    IssueName.EXTERNAL_DATATYPE_FOR_ASSIGNMENT,
                    CommentPos.Behind);
            }

            return periodLiteral;
        }

        private static SqlDataType ResolveElementType(
            bool hasDate,
            bool hasTimestamp,
            bool hasTimeZone,
            int? elementPrecision)
        {
            var elementSize = CreatePrecision(elementPrecision);

            // Date and time give TIMESTAMP_TZ with an offset or TIMESTAMP_NTZ without one; a date
            // alone gives DATE, which takes no precision; anything else gives TIME.
            return hasTimestamp
                ? hasTimeZone
                    ? Sql.DateTimeType(Sf.TimestampTZ(elementSize))
                    : Sql.DateTimeType(Sql.TimestampNTZ(elementSize))
                : hasDate
                    ? Sql.DateTimeType(Sql.Date())
                    : Sql.DateTimeType(Sql.Time(elementSize));
        }

        private static SqlDataTypeSize CreatePrecision(int? elementPrecision)
        {
            // A null precision yields a null size, so the element type is emitted without a
            // precision.
            return elementPrecision is null
                ? null
                : Sql.DataTypeSize(
                    Sql.LiteralPrecision(elementPrecision.Value));
        }

        internal static string ToBracketForm(string payload)
        {
            // Only the opening parenthesis is replaced, so "(a, b)" becomes "[a, b)", keeping the
            // closing parenthesis.
            return payload.StartsWith('(')
                ? "[" + payload[1..]
                : payload;
        }
    }
}
