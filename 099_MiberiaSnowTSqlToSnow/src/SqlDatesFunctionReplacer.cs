/*
 * Rewrites SQL Server DATEADD, DATEDIFF and DATEDIFF_BIG calls by renaming DATEDIFF_BIG to
 * DATEDIFF, mapping the interval argument, and turning numeric literals in date positions into
 * expressions built on the 01/01/1900 base date. NewNode works on a copy of the argument list. It
 * maps argument 0 and replaces a numeric last date at index 2. For the DATEDIFF forms it also
 * replaces the first date at index 1. Eight-digit YYYYMMDD literals are then respelled as ISO
 * dates, and both decisions go to TSqlDateLiteralRewriter.Mark. A DATEDIFF over system-table
 * foreign keys takes a separate path that renames modify_date or create_date arguments and skips
 * respelling and marking.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.DateLiterals;
using Miberia.Snow.TSqlToSnow.Functions;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Converts SQL Server DATEADD, DATEDIFF and DATEDIFF_BIG function calls.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlDatesFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// IsZero checks this exact text first and falls back to a decimal parse, so spellings such
        /// as "00" or "0.0" also count as zero.
        /// </summary>
        private const string Zero = "0";
        /// <summary>
        /// Base date that numeric date arguments are measured from; a literal 5 becomes this date
        /// plus 5 days.
        /// </summary>
        private const string ZeroDay = "01/01/1900";
        private const string DateDiff = "DATEDIFF";
        private const string DateDiffBig = "DATEDIFF_BIG";
        private const string DateAdd = "DATEADD";
        /// <summary>
        /// Argument positions: 0 is the interval and 1 and 2 are the dates of DATEDIFF. In DATEADD,
        /// index 1 is the amount to add, which is why only the DATEDIFF path touches index 1.
        /// </summary>
        private const int FirstDateIndex = 1;
        private const int LastDateIndex = 2;

        public override PriorityLevel SCPriority => PriorityLevel.ContextRequired;

        /// <summary>
        /// The ZeroDay text cast to a datetime. It is used alone for a zero argument and as the
        /// left side of a plus for any other number.
        /// </summary>
        private static SqlExplicitCast date = Sql.ExplicitCast(
            Sql.LiteralExpr(
                ZeroDay), Sql.DateTimeType(Sql.Date()));

        /// <summary>
        /// Builds a new case-insensitive dictionary on each access. Its keys are also the selection
        /// keys, and DATEDIFF_BIG maps to DATEDIFF so only DATEDIFF is emitted.
        /// </summary>
        private ImmutableDictionary<string, string> EquivalenceMapping => ImmutableDictionary
            .Create<string, string>(StringComparer.OrdinalIgnoreCase)
            .Add(DateAdd, DateAdd)
            .Add(DateDiff, DateDiff)
            .Add(DateDiffBig, DateDiff);

        protected override object[] GetSelectionKeys() => EquivalenceMapping.Keys.ToArray();

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // For example, "datediff_big" resolves to "DATEDIFF". A name missing from the mapping
            // keeps its original spelling.
            string functionName = EquivalenceMapping.TryGetValue(node.GetFunctionName(), out var func) ? func : node.GetFunctionName();
            // True for both DATEDIFF and DATEDIFF_BIG once they are mapped. False for DATEADD.
            bool isDateDiff = functionName == DateDiff;

            var newArgumentList = node.ArgumentList.Arguments.ToList();

            // Indexes 0 and 2 are read directly, so at least three arguments are expected here.
            MapInterval(newArgumentList);

            ReplaceArgument(newArgumentList, LastDateIndex);

            // The system-table path builds its own list from the untouched source arguments. The
            // interval and last-date rewrites are therefore applied to it as well.
            if (isDateDiff && IsSystemTableForeignKeyTranslation(node, ctx, out var newArgumentListWithKeys))
            {
                MapInterval(newArgumentListWithKeys);
                ReplaceArgument(newArgumentListWithKeys, LastDateIndex);
                // The system-table path also replaces the first date, but it does no YYYYMMDD
                // respelling and adds no date-literal mark.
                ReplaceArgument(
                    index: FirstDateIndex,
                    newArgumentList: newArgumentListWithKeys);

                return Sql.CompositeFunction(Sql.SingleNameExpr(functionName), Sql.ArgumentList(newArgumentListWithKeys));
            }

            // Runs after ReplaceArgument, so it inspects the argument as already rewritten.
            var lastDateLiteralDecision = RespellDateLiteral(newArgumentList, LastDateIndex);
            // Stays NoAction for DATEADD, whose index 1 is a number and not a date.
            TSqlDateLiteralDecision firstDateDecision = TSqlDateLiteralDecision.NoAction;
            if (isDateDiff)
            {
                ReplaceArgument(newArgumentList, FirstDateIndex);
                firstDateDecision = RespellDateLiteral(newArgumentList, FirstDateIndex);
            }
            var sqlFunction = Sql.CompositeFunction(Sql.SingleNameExpr(functionName), Sql.ArgumentList(newArgumentList));
            // Receives both decisions so any reformat or review mark is attached to the new call.
            TSqlDateLiteralRewriter.Mark(EwiProcessor, sqlFunction, ctx, firstDateDecision, lastDateLiteralDecision);
            return sqlFunction;
        }

        /// <summary>
        /// Reformats an eight-digit YYYYMMDD date literal into ISO-8601. An all-digit
        /// literal that is not a valid eight-digit date is left untouched and flagged
        /// for a manual date-part review.
        /// </summary>
        private static TSqlDateLiteralDecision RespellDateLiteral(List<SqlArgumentBase> newArgumentList, int index)
        {
            // Entries that are not plain SqlArgument nodes are skipped.
            if (newArgumentList[index] is not SqlArgument argument)
            {
                return TSqlDateLiteralDecision.NoAction;
            }

            var expression = argument.Expr.GetSingleInnerExpr();
            // Only all-digit literals go further; "2024-01-15" contains dashes and yields
            // NoAction.
            if (!TSqlDateLiteralRewriter.IsCandidateBound(expression, out var literalExpr)
                || !literalExpr.GetLiteral().All(char.IsDigit))
            {
                return TSqlDateLiteralDecision.NoAction;
            }

            var literal = literalExpr.GetLiteral();
            // Example: "20240115" parses and becomes "2024-01-15". "20241301" (month 13) or a
            // seven-digit value fails and falls through to Mark.
            if (literal.Length == 8
                && DateTime.TryParseExact(literal, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
            {
                var decision = new TSqlDateLiteralDecision(
                    TSqlDateLiteralAction.Reformat,
                    parsed.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                newArgumentList[index] = Sql.Argument(TSqlDateLiteralRewriter.Apply(expression, decision));
                return decision;
            }

            // Mark leaves the literal in the list unchanged and only records it for review.
            return new TSqlDateLiteralDecision(TSqlDateLiteralAction.Mark, literal);
        }

        /// <summary>
        /// The out list is always a fresh copy of the source arguments, even when false is
        /// returned. The caller uses it only on true.
        /// </summary>
        private static bool IsSystemTableForeignKeyTranslation(SqlFunctionExpr node, TSqlToSnowContext ctx, out List<SqlArgumentBase> newArgumentList)
        {
            newArgumentList = node.ArgumentList.Arguments.ToList();
            if (!node.IsSysTableForeignKeys(ctx.ItemInstance))
                return false;

            // Returns at the first match, so only the first argument ending in modify_date or
            // create_date is renamed.
            foreach (var argument in newArgumentList)
            {
                int index = newArgumentList.IndexOf(argument);
                // Uses the last token in lower case, so a qualified or upper-case name such as
                // o.MODIFY_DATE still matches.
                var name = argument.GetExpr().GetEnd().Text.ToLower();
                var compareColumn = name switch { "modify_date" => "LAST_ALTERED", "create_date" => "CREATED", _ => string.Empty };

                if (!string.IsNullOrEmpty(compareColumn))
                {
                    newArgumentList[index] = Sql.Argument(Sql.SingleNameExpr(Sql.Ident(compareColumn)));
                    return true;
                }
            }
            // A system-table call with neither column returns false, and the caller falls back to
            // the normal path.
            return false;
        }

        private static void MapInterval(List<SqlArgumentBase> newArgumentList)
        {
            // Argument 0 is the date part; its translation is handled by DateFunctionUtils.
            newArgumentList[0] = DateFunctionUtils.MapDatetimeInterval(newArgumentList[0]);
        }

        private static void ReplaceArgument(List<SqlArgumentBase> newArgumentList, int index)
        {
            // Only numeric literals, with or without a negation, are replaced; any other
            // expression is left as is.
            if (newArgumentList[index] is SqlArgument argument && GetLiteralNumber(argument.Expr, out var literalArgument))
            {
                GetNewArgumentList(index, literalArgument, newArgumentList);
            }
        }

        private static void GetNewArgumentList(int index, string literalExpr, List<SqlArgumentBase> newArgumentList)
        {
            if (IsZero(literalExpr))
            {
                // Example: 0 or "0.00" becomes the parenthesized base date with no interval added.
                newArgumentList[index] = Sql.Argument(Sql.ParenthesizedExpr([date]));
            }
            else
            {
                // Example: -3 becomes the interval "-3 days", added to the base date and wrapped
                // in parentheses.
                var intervalLiteralExrp = Sql.IntervalLiteral(AddDays(literalExpr));
                var functionPlus = Sql.Plus(date, intervalLiteralExrp);
                newArgumentList[index] = Sql.Argument(Sql.ParenthesizedExpr([functionPlus]));
            }
        }

        private static bool IsZero(string literalNumber)
        {
            // The parse uses the invariant culture, so "-0" and "0.0" are zero whatever the
            // machine's locale.
            return literalNumber == Zero || decimal.TryParse(literalNumber, NumberStyles.Number, CultureInfo.InvariantCulture, out var decimalZero) && decimalZero == decimal.Zero;
        }

        private static bool GetLiteralNumber(SqlExpr argument, out string literalArgument)
        {
            // An empty result means no numeric literal was found and makes the method return
            // false.
            literalArgument = string.Empty;
            var expression = argument.GetSingleInnerExpr();
            if (expression is SqlSignedNumericLiteral numericLiteral)
            {
                literalArgument = numericLiteral.Literal.Text;
            }
            else if (expression is SqlNegate negate && negate.Expr.GetSingleInnerExpr() is SqlSignedNumericLiteral negatedLiteral)
            {
                // A negated literal gets a leading "-", so -(5) yields "-5".
                literalArgument = "-" + negatedLiteral.Literal.Text;
            }
            return literalArgument != string.Empty;
        }

        private static string AddDays(string literalNumber)
        {
            // No check is made on the text, so "1.5" becomes "1.5 days".
            return $"{literalNumber} days";
        }
    }
}
