/*
 * Rewrites DATE_TRUNC calls whose unit is in a set of century, decade, millennium and WEEKS
 * aliases. Other units are left to other handling. The unit text is turned into a number n. When n
 * is 0, the result is DATE_TRUNC('week', ts). Otherwise the result is DATEADD(year, -(EXTRACT of
 * year from ts, minus 1 when n > 10) mod n, DATE_TRUNC(year, ts)). That expression steps back from
 * the start of the year to the start of the n-year period.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using PgSql = Miberia.Pg.Sql.Ast.PgEmit;

using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgDateTruncReplacer
        : SingleReplaceAstDelegate<
            SqlFunctionExpr,
            SqlFunctionExpr,
            PgToSnowContext>
    {
        /// <summary>
        /// The selection key is DATE_TRUNC, supplied through SelectKey.
        /// </summary>
        protected override object SelectionKey => SelectKey();

        private static PgSql Pg => PgSql.Instance;

        /// <summary>
        /// Compared case-insensitively. Unlike the set in the DATE_PART replacer, this one has no
        /// millisecond or microsecond units.
        /// </summary>
        private HashSet<string> UnsupportedDateParts { get; } = new(StringComparer.OrdinalIgnoreCase)
        {
            "C",
            "CENT",
            "CENTS",
            "CENTURIES",
            "CENTURY",
            "DEC",
            "DECADE",
            "DECADES",
            "DECS",
            "MIL",
            "MILLENNIA",
            "MILLENNIUM",
            "MILS",
            "WEEKS"
        };

        /// <summary>
        /// The unit comes from the literal in argument 0, and only units in the set take this
        /// rewrite.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context)
        {
            string datePart = FunctionArgumentUtils.ExtractLiteralArgument(node, 0);

            return IsUnsupportedDatePart(datePart);
        }

        private bool IsUnsupportedDatePart(string datePart) => UnsupportedDateParts.Contains(datePart);

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // The number returned here picks the branch: 0 produces a week truncation, and any
            // other value is used as the period length n in years.
            int chronologicalInterval = PgFunctionUtils.ConvertStringChronologicalIntervalToNumber(
                FunctionArgumentUtils.ExtractLiteralArgument(node, 0));

            // The timestamp is taken from the second argument; a trailing time zone is not used here.
            SqlArgumentBase timestamp = node.ArgumentList.Arguments[1];

            SqlFunctionExpr functionExpr;
            if (IsDefaultChronologicalInterval(chronologicalInterval))
            {
                functionExpr = CreateDateTruncFunction(timestamp);
            }
            else
            {
                functionExpr = ProcessChronologicalInterval(chronologicalInterval, timestamp);
            }

            return functionExpr;
        }

        /// <summary>
        /// Zero is the only value routed to the week branch.
        /// </summary>
        private bool IsDefaultChronologicalInterval(int chronologicalInterval) => chronologicalInterval == 0;

        private SqlFunctionExpr CreateDateTruncFunction(SqlArgumentBase timestamp)
        {
            return PgFunctionUtils.CreateNewFunction(
                "DATE_TRUNC",
                "week",
                timestamp);
        }

        /// <summary>
        /// The same yearDatePart argument object is placed in three spots: the EXTRACT, the
        /// DATE_TRUNC and the DATEADD unit.
        /// </summary>
        private SqlFunctionExpr ProcessChronologicalInterval(int chronologicalInterval, SqlArgumentBase timestamp)
        {
            SqlArgument yearDatePart = CreateYearArgument();

            SqlArgument dateAddFirstArgument = CreateDateAddFirstArgument(
                chronologicalInterval,
                yearDatePart,
                timestamp);

            SqlArgument dateAddSecondArgument = CreateDateAddSecondArgument(yearDatePart, timestamp);

            return CreateDateAddFunction(
                yearDatePart,
                dateAddFirstArgument,
                dateAddSecondArgument);
        }

        private SqlArgument CreateYearArgument()
        {
            // Year is emitted as a name expression, while the week branch passes the text week.
            return ConvertToArgument(Sql.SingleNameExpr("year"));
        }

        private SqlArgument ConvertToArgument(SqlExpr expression) => Sql.Argument(expression);

        private SqlArgument CreateDateAddFirstArgument(
            int chronologicalInterval,
            SqlArgumentBase yearDatePart,
            SqlArgumentBase timestamp)
        {
            SqlFunctionExpr extractFunction = CreateExtractFunction(yearDatePart, timestamp);

            return ComplementExtractFunction(extractFunction, chronologicalInterval);
        }

        private SqlFunctionExpr CreateExtractFunction(SqlArgumentBase year, SqlArgumentBase timestamp)
            => PgFunctionUtils.CreateNewFunctionWithCompositeArgument("EXTRACT", year, timestamp);

        /// <summary>
        /// Worked example with n = 10 and year 2023: -(2023) mod 10 is -3, so DATEADD moves
        /// 2023-01-01 back to 2020-01-01.
        /// </summary>
        private SqlArgument ComplementExtractFunction(SqlFunctionExpr extractFunction, int chronologicalInterval)
        {
            SqlExpr expression = extractFunction;

            // Above 10, one is subtracted so periods start at years ending in 1. With n = 100 and
            // year 2023, -(2022) mod 100 is -22, and 2023-01-01 becomes 2001-01-01.
            if (IsChronologicalIntervalMoreThanDecade(chronologicalInterval))
            {
                expression = AddMinusOneToExpr(expression);
            }

            // The parentheses make the negation cover the whole subtraction, giving -(y - 1)
            // rather than -y - 1.
            expression = AddParenthesisToExpr(expression);

            expression = AddNegationToExpr(expression);

            // Mod is applied after the negation, so the offset is zero or negative. This assumes
            // the mod result takes the sign of the dividend, as SQL MOD does.
            expression = AddModuleToExpr(expression, chronologicalInterval);

            return ConvertToArgument(expression);
        }

        private bool IsChronologicalIntervalMoreThanDecade(int chronologicalInterval)
            => chronologicalInterval > 10;

        private SqlExpr AddMinusOneToExpr(SqlExpr expression)
            => Sql.Minus(expression, Sql.SignedNumericLiteral(1));

        private SqlExpr AddParenthesisToExpr(SqlExpr expression)
            => Sql.ParenthesizedExpr(new List<SqlExpr>() { expression });

        private SqlExpr AddNegationToExpr(SqlExpr expression)
            => Sql.Negate(expression);

        private SqlExpr AddModuleToExpr(SqlExpr expression, int chronologicalInterval)
            => Sql.Mod(expression, Sql.SignedNumericLiteral(chronologicalInterval));

        private SqlArgument CreateDateAddSecondArgument(SqlArgumentBase yearDatePart, SqlArgumentBase timestamp)
        {
            // DATE_TRUNC(year, ts) gives January 1 of the timestamp's year, and the negative
            // offset is added to that date.
            SqlFunctionExpr dateTruncFunction = CreateDateTruncFunction(yearDatePart, timestamp);

            return ConvertToArgument(dateTruncFunction);
        }

        private SqlFunctionExpr CreateDateTruncFunction(SqlArgumentBase year, SqlArgumentBase timestamp)
        {
            return PgFunctionUtils.CreateNewFunction(
                "DATE_TRUNC",
                year,
                timestamp);
        }

        /// <summary>
        /// The arguments are the unit, then the offset, then the base date, in that order.
        /// </summary>
        private SqlFunctionExpr CreateDateAddFunction(
            SqlArgumentBase yearDatePart,
            SqlArgumentBase firstArgument,
            SqlArgumentBase secondArgument)
        {
            return PgFunctionUtils.CreateNewFunction(
                "DATEADD",
                yearDatePart,
                firstArgument,
                secondArgument
            );
        }

        private object SelectKey() => "DATE_TRUNC";
    }
}
