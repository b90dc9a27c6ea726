/*
 * Rewrites DATE_PART, PGDATE_PART and DATEPART calls into a Snow DATE_PART call. The literal in
 * argument 0 is checked against a set of unit aliases. WEEKS becomes the unit week applied to the
 * last argument. Other listed units keep the original arguments and get a PgDatePartNotFixed issue
 * naming the unit. Units not in the set are re-emitted with the unit as a literal followed by the
 * remaining arguments. Every result is decorated with PgFunctionNotSupported.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgDatePartReplacer
        : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
    {
        /// <summary>
        /// These are the function names this delegate is selected for. A call with any of them is
        /// handled.
        /// </summary>
        protected override object[] GetSelectionKeys() => ["DATE_PART", "PGDATE_PART", "DATEPART"];

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // The unit text comes from the literal in argument 0. Both branches depend on it.
            string datePart = FunctionArgumentUtils.ExtractLiteralArgument(node, 0);

            SqlFunctionExpr replacement = IsUnsupportedDatePart(datePart)
                ? ProcessUnsupportedDateParts(datePart, node.ArgumentList, ctx)
                : ProcessSupportedDateParts(datePart, node.ArgumentList, ctx);

            // This decoration is added on every branch, including supported units. Unsupported
            // units therefore carry two issues.
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.PgFunctionNotSupported);
            return replacement;
        }

        /// <summary>
        /// The aliases are matched case-insensitively. They cover millennium, century, decade,
        /// millisecond and microsecond spellings, plus WEEKS. Singular WEEK is not in the set, so
        /// it takes the supported path unchanged.
        /// </summary>
        private HashSet<string> UnsupportedDateParts { get; } = new(StringComparer.OrdinalIgnoreCase)
        {
            "MILLENNIA",
            "MILLENNIUM",
            "MIL",
            "MILS",

            "CENTURY",
            "CENTURIES",
            "C",
            "CENT",
            "CENTS",

            "DECADE",
            "DECADES",
            "DEC",
            "DECS",

            "MILLISECOND",
            "MILLISECONDS",
            "MS",
            "MSEC",
            "MSECS",
            "MSECOND",
            "MSECONDS",
            "MILLISEC",
            "MILLISECS",
            "MILLISECON",

            "MICROSECOND",
            "MICROSECONDS",
            "MICROSEC",
            "MICROSECS",
            "USECOND",
            "US",
            "USEC",
            "USECS",

            "WEEKS"
        };

        private bool IsUnsupportedDatePart(string datePart)
            => UnsupportedDateParts.Contains(datePart);

        private SqlFunctionExpr ProcessUnsupportedDateParts(string datePart, SqlArgumentList argumentList, PgToSnowContext ctx)
        {
            // The time value is taken from the last argument, not from index 1.
            SqlArgumentBase time = argumentList.Arguments.Last;
            if (IsWeeksDatePart(datePart))
            {
                // For example, DATE_PART('weeks', ts) becomes DATE_PART with unit week and ts.
                return PgFunctionUtils.CreateNewFunction("DATE_PART", "week", time);
            }

            // The argument list is passed through unchanged. DATE_PART('century', ts) therefore
            // keeps century, and the issue records that unit as its parameter.
            var projectDatePartFunction = PgFunctionUtils.CreateNewFunction("DATE_PART", argumentList);
            EwiProcessor.AddEwiDecoration(projectDatePartFunction, ctx, IssueName.PgDatePartNotFixed, default, [datePart]);
            return projectDatePartFunction;
        }

        private bool IsWeeksDatePart(string datePart)
            => datePart.Equals("WEEKS", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The unit is rebuilt as a literal from the extracted text, and every argument after the
        /// first is appended in order. Copy keeps the original list while swapping in these
        /// arguments. For example, PGDATE_PART('day', ts) becomes DATE_PART with literal day and
        /// ts.
        /// </summary>
        private SqlFunctionExpr ProcessSupportedDateParts(string datePart, SqlArgumentList argumentList, PgToSnowContext ctx)
        {
            var newArgumentList = new List<SqlArgumentBase>()
            {
                Sql.Argument(
                    Sql.LiteralExpr(datePart))
            };

            newArgumentList.AddRange(
                argumentList.Arguments.Skip(1));

            SqlArgumentList newArguments = argumentList
                .Copy(
                    newArgumentList,
                    ctx);

            return PgFunctionUtils.CreateNewFunction("DATE_PART", newArguments);
        }
    }
}
