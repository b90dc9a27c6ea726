using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting
{
    /// <summary>
    /// Transformer of T-SQL <c>QUOTENAME</c> with two arguments to a Snowflake Scripting expression.
    ///
    /// <code>
    ///   QUOTENAME(<literal>column, delimiter</literal>) -> (Snowflake Scripting CASE expression)
    /// </code>
    ///
    /// <list type="bullet">
    /// <item>
    /// <term>T-Sql</term>
    /// <description>QUOTENAME([column], [Delimiter]).</description>
    /// </item>
    ///  <item>
    /// <term>Snowflake Scripting</term>
    /// <description> First, it ensures that each argument can be read more than once; otherwise the call is kept.
    /// Then, it builds a CASE expression that picks the quoting characters from the first character of the delimiter.
    ///
    ///
    /// CASE
    ///   WHEN (null check of [Column] OR null check of Delimiter) THEN NULL
    ///   WHEN [Column] is too long THEN NULL
    ///   WHEN Delimiter = '' OR LEFT(Delimiter, 1) = '[' OR LEFT(Delimiter, 1) = ']' THEN [Column] quoted with '[' and ']'
    ///   WHEN LEFT(Delimiter, 1) = '"' THEN [Column] quoted with '"'
    ///   WHEN LEFT(Delimiter, 1) = '''' THEN [Column] quoted with ''''
    ///   WHEN LEFT(Delimiter, 1) = '(' OR LEFT(Delimiter, 1) = ')' THEN [Column] quoted with '(' and ')'
    ///   WHEN LEFT(Delimiter, 1) = '&lt;' OR LEFT(Delimiter, 1) = '&gt;' THEN [Column] quoted with '&lt;' and '&gt;'
    ///   WHEN LEFT(Delimiter, 1) = '{' OR LEFT(Delimiter, 1) = '}' THEN [Column] quoted with '{' and '}'
    ///   WHEN LEFT(Delimiter, 1) = '`' THEN [Column] quoted with '`'
    ///  ELSE NULL
    ///  END;
    /// </description>
    /// </item>
    /// </list>
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlQuoteNameInSnowScriptUdfReplacer : TSqlQuoteNameInSnowScriptUdfBaseReplacer
    {
        /// <summary>
        /// <see cref="BaseReplaceAstDelegate{TNode, TReplaced, TContext}.ArgumentCount"/>
        /// </summary>
        protected override int ArgumentCount => QuoteNameArgumentCount;

        private const int QuoteNameArgumentCount = 2;

        /// <summary>
        /// Each entry lists the first characters that select one pair of quotes. Either the opening
        /// or the closing character selects the same pair, e.g. ")" gives "(value)". Brackets are
        /// handled apart from this table, with the empty delimiter.
        /// </summary>
        private static readonly (
            string[] Prefix,
            string OpeningDelimiter,
            string ClosingDelimiter
        )[] Delimiters =
        {
            (new[] { "\"" }, "\"", "\""),
            (new[] { "'" }, "'", "'"),
            (new[] { "(", ")" }, "(", ")"),  // [( or )] => ( value )
            (new[] { "<", ">" }, "<", ">"),  // [< or >] => < value >
            (new[] { "{", "}" }, "{", "}"),  // [{ or }] => { value }
            (new[] { "`" }, "`", "`"),
        };

        /// <summary>
        /// <see cref="BaseReplaceAstDelegate{TNode, TReplaced, TContext}.NewNode"/>
        /// </summary>
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Each argument is copied into several predicates and quoted branches of the CASE, so
            // an argument that cannot be read twice keeps the original call instead.
            if (!SnowScriptUdfInlineArgument.AreArgumentsReadTwiceSafe(node))
            {
                return KeepHelper(node, ctx);
            }

            // Marked only after the read-twice check passes; the kept path above returns without
            // marking.
            SnowScriptUdfHelperInlineExpr.MarkTransformed(ctx);
            // Both arguments are grouped because each is repeated inside larger expressions, such
            // as the null checks and the LEFT call.
            var column = SnowScriptUdfHelperInlineExpr.Group(FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0).Expr);
            var delimitersExpr = SnowScriptUdfHelperInlineExpr.Group(FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1).Expr);

            // Only the first character of the delimiter decides the quoting, so a delimiter like
            // "[x" still selects brackets.
            var firstCharCall = TSqlFunctionCallBuilder.Call("LEFT", delimitersExpr, Sql.SignedNumericLiteral(1));
            // The null checks are the first WHEN, so a null column or delimiter yields NULL before
            // any length or delimiter test runs.
            var starting = Sql.Or(Sql.NullPredicate(column, Sql.NullPredicateIsNotNull()), Sql.NullPredicate(delimitersExpr, Sql.NullPredicateIsNotNull()));
            // An empty delimiter is tested against the whole expression, not its first character,
            // and joins '[' and ']' in selecting bracket quoting.
            var bracketPredicate = Sql.Or(
                Sql.Or(
                    Sql.Eql(delimitersExpr, Literal(string.Empty), null, default),
                    Sql.Eql(firstCharCall, Literal("["), null, default)
                ),
                Sql.Eql(firstCharCall, Literal("]"), null, default)
            );

            // Order matters: null handling, then the length limit, then brackets, then the table
            // entries. The first matching WHEN wins, so a too long value is NULL whatever the
            // delimiter.
            var caseOptions = new List<SqlCaseOption>()
            {
                Sql.CaseWhen(starting, Sql.LiteralExpr(SqlLiteral.Null)),
                Sql.CaseWhen(IsTooLong(column), Sql.LiteralExpr(SqlLiteral.Null)),
                Sql.CaseWhen(bracketPredicate, Quote(column, "[", "]")),
            };

            /*
                 In each loop iteration it checks if the delimiters are the one in the prefix and create the quoted function.
             */
            foreach ((string[] firstExpressPrefixes, string openingDelimiter, string closingDelimiter) in Delimiters)
            {
                // Every Prefix array has at least one element; index 0 seeds the OR chain.
                SqlExpr initialExpression = Sql.Eql(firstCharCall, Literal(firstExpressPrefixes[0]), null, default);
                // Further prefixes are ORed on, e.g. { "(", ")" } gives LEFT(d,1) = '(' OR
                // LEFT(d,1) = ')'.
                var firstExpressPredicate = firstExpressPrefixes.Skip(1)
                    .Aggregate(initialExpression, (selected, selector) => Sql.Or(selected,
                        Sql.Eql(firstCharCall, Literal(selector), null, default)
                        ));
                // One WHEN per table entry, added in table order after the bracket branch.
                caseOptions.Add(Sql.CaseWhen(firstExpressPredicate, Quote(column, openingDelimiter, closingDelimiter)));
            }

            // Any other first character, e.g. '*', falls through to NULL.
            caseOptions.Add(Sql.CaseElse(Sql.LiteralExpr(SqlLiteral.Null)));
            return Sql.CaseExpr(null, Sequence.Create(caseOptions));
        }
    }
}
