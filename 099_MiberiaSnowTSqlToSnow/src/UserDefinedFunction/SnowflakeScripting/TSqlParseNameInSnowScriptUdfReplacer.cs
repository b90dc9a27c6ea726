/*
 * Rewrites two-argument PARSENAME calls inside SnowScript UDFs into one CASE expression built from
 * REVERSE and regular expressions. The input is reversed so that part 1, the rightmost name part,
 * becomes the first match. A validity test checks the part number and the part count,
 * REGEXP_SUBSTR extracts the requested part, and the result is reversed back and stripped of
 * bracket or double-quote delimiters. Because input and part number appear several times in the
 * output, the inline form depends on AreArgumentsReadTwiceSafe accepting them; otherwise a
 * PARSENAME_UDF call is produced.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting
{
    /// <summary>
    /// Converts PARSENAME(name, part) in SnowScript UDFs into an inline expression.
    /// When the arguments cannot safely be referenced more than once, a PARSENAME_UDF call is used instead.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlParseNameInSnowScriptUdfReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private const int ArgumentCount = 2;

        /// <summary>
        /// Highest part number accepted; it also caps the validity pattern at MaxParts - 1 extra
        /// separated parts after the first.
        /// </summary>
        private const int MaxParts = 4;

        /// <summary>
        /// One name part as it reads after REVERSE: a bracketed part appears as ]...[ with ]] as
        /// its escape, a double-quoted part keeps "" as its escape, and an unquoted part is any run
        /// without ], ., " or [. Its three capture groups shift the group numbering that PartGroup
        /// relies on.
        /// </summary>
        private const string Part = @"(\]([^]]|\]\])*\[|""([^""]|"""")*""|[^].[""[]*)";

        private const string PartSeparator = ".";

        private const string BracketOpen = "[";

        private const string BracketEscape = "]]";

        private const string BracketClose = "]";

        private const string QuoteOpen = "\"";

        private const string QuoteEscape = "\"\"";

        /// <summary>
        /// The REGEXP_SUBSTR parameter that asks for a submatch instead of the whole match.
        /// </summary>
        private const string SubmatchFlag = "e";

        /// <summary>
        /// In the extraction pattern, group 1 is the repeated skipped part with its separator,
        /// groups 2 to 4 are Part inside it, and group 5 is the outer group of the final Part, the
        /// part requested.
        /// </summary>
        private const int PartGroup = 5;

        public override PriorityLevel SCPriority => PriorityLevel.ClauseFunctionSelectSetCase10000;

        protected override object SelectionKey => "PARSENAME";

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
            context.IsUdfUseInSnowScriptUDF && node.ArgumentList.Arguments.Count == ArgumentCount &&
            SnowScriptUdfInlineArgument.AreArgumentsReadTwiceSafe(node);

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            if (!SnowScriptUdfInlineArgument.AreArgumentsReadTwiceSafe(node))
            {
                // UdfManager may be null, in which case the null-conditional yields null instead
                // of a call.
                return ctx.UdfManager?.GetUdfInvocation(
                    "PARSENAME_UDF", node.ArgumentList, ctx, false, default);
            }

            SnowScriptUdfHelperInlineExpr.MarkTransformed(ctx);

            // The arguments are referenced more than once, so they are grouped to keep their precedence.
            var input = SnowScriptUdfHelperInlineExpr.Group(FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0).Expr);
            // The part number is used both in the range test and spliced into the extraction
            // pattern, so both uses share this grouped expression.
            var partNumber = SnowScriptUdfHelperInlineExpr.Group(FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1).Expr);
            var reverse = TSqlFunctionCallBuilder.Call("REVERSE", input);

            // Part numbers outside 1 to 4 and inputs ending in a separator, such as 'a.b.', fail
            // this test.
            var hasDelimiters = Sql.And(
                Sql.BetweenPredicate(
                    partNumber,
                    Sql.BetweenPredicatePart2(
                        Sql.SignedNumericLiteral(1),
                        Sql.SignedNumericLiteral(MaxParts))),
                Sql.NotEq(
                    right: Sql.LiteralExpr(PartSeparator),
                    left: TSqlFunctionCallBuilder.Call(
                        "RIGHT",
                        input,
                        Sql.SignedNumericLiteral(1))));

            // The reversed input must consist of at most MaxParts separated parts.
            var matchesNumberOfDelimiters = TSqlFunctionCallBuilder.Call(
                "REGEXP_LIKE",
                reverse,
                SnowScriptUdfHelperInlineExpr.ScriptingLiteral(
                    $"{Part}(\\{PartSeparator}{Part}){{0,{MaxParts - 1}}}"));

            var isValid = Sql.And(hasDelimiters, matchesNumberOfDelimiters);

            var submatchPart = Sql.LiteralExpr(SubmatchFlag);
            var submatchFromOnlyPartNumberSpecified = Sql.SignedNumericLiteral(PartGroup);

            // Skips (partNumber - 1) parts of the reversed input and captures the next one.
            var oneProtoNameSpecifiedIndexOfPart = Sql.Concatenation(
                Sql.Concatenation(
                    SnowScriptUdfHelperInlineExpr.ScriptingLiteral($"^({Part}\\{PartSeparator}){{"),
                    Sql.ParenthesizedExpr(
                        new List<SqlExpr> { Sql.Minus(partNumber, Sql.SignedNumericLiteral(1)) })),
                SnowScriptUdfHelperInlineExpr.ScriptingLiteral($"}}{Part}(\\{PartSeparator}|$)"));

            // The skip count is concatenated into the pattern at run time. For
            // PARSENAME('db.dbo.tbl', 2), the reversed input 'lbt.obd.bd' skips 'lbt.', group 5
            // captures 'obd', and the outer REVERSE gives 'dbo'; position and occurrence are both
            // 1.
            var part = TSqlFunctionCallBuilder.Call(
                "REVERSE",
                TSqlFunctionCallBuilder.Call(
                    "REGEXP_SUBSTR",
                    reverse,
                    oneProtoNameSpecifiedIndexOfPart,
                    Sql.SignedNumericLiteral(1),
                    Sql.SignedNumericLiteral(1),
                    submatchPart,
                    submatchFromOnlyPartNumberSpecified));

            // Brackets are checked before double quotes, and any other part is returned exactly as
            // extracted.
            var unquotedPart = Sql.CaseExpr(
                null,
                Zenletia.Common.AST.Sequence.Create(new List<SqlCaseOption>
                {
                    Sql.CaseWhen(
                        StartsWith(part, BracketOpen),
                        Unquote(part, BracketEscape, BracketClose)),
                    Sql.CaseWhen(
                        StartsWith(part, QuoteOpen),
                        Unquote(part, QuoteEscape, QuoteOpen)),
                    Sql.CaseElse(part),
                }));

            // NULLIF turns an empty part, for example part 2 of 'a..b', into NULL; input that
            // fails isValid also yields NULL.
            return Sql.CaseExpr(
                null,
                Zenletia.Common.AST.Sequence.Create(new List<SqlCaseOption>
                {
                    Sql.CaseWhen(
                        isValid,
                        TSqlFunctionCallBuilder.Call("NULLIF", unquotedPart, Sql.LiteralExpr(string.Empty))),
                    Sql.CaseElse(Sql.LiteralExpr(SqlLiteral.Null)),
                }));
        }

        private static SqlExpr StartsWith(SqlExpr part, string delimiter)
            => // LEFT(part, 1) = delimiter
            Sql.Eql(
                TSqlFunctionCallBuilder.Call(
                    "LEFT",
                    part,
                    Sql.SignedNumericLiteral(1)),
                Sql.LiteralExpr(delimiter));

        /// <summary>
        /// Example: '[a]]b]' becomes 'a]]b' after SUBSTR and then 'a]b' after REPLACE.
        /// </summary>
        private static SqlExpr Unquote(SqlExpr part, string escape, string delimiter)
        {
            // Given part "[v]" or "\"v\"":
            // SUBSTR(part,2,LENGTH(part)-2) strips the open and close delimiters.
            var delimitersStripped = TSqlFunctionCallBuilder.Call(
                "SUBSTR",
                part,
                Sql.SignedNumericLiteral(2),
                Sql.Minus(TSqlFunctionCallBuilder.Call("LENGTH", part), Sql.SignedNumericLiteral(2)));

            // REPLACE(delimitersStripped, escape, delimiter) turns doubled delimiters back into single ones.
            return TSqlFunctionCallBuilder.Call(
                "REPLACE",
                delimitersStripped,
                Sql.LiteralExpr(escape),
                Sql.LiteralExpr(delimiter));
        }
    }
}
