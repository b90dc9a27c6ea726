using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using ExtensionalDelegates = Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Rewrites QUOTE_LITERAL(s) as CONCAT('', REPLACE(REPLACE(s, backslashes, doubled backslashes),
/// quote, doubled quote), ''), so the result is wrapped in quotes with inner quotes and backslashes
/// escaped.
/// </summary>
[Export("Nz->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
public class PgQuoteLiteralReplacer
    : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
{
    /// <summary>
    /// Simulate the escaping process that postgres does with backslashes
    /// In postgres every time a backslash is encountered is replaced by two backslashes.
    /// Which means that we should replace every time we encounter two by eight.
    ///
    /// NOTE: example
    ///     postgres input: '\\' -> output: '\\\\';
    ///     snow input: '\\' -> output '\\\\\\\\';
    /// </summary>
    private const int InputBackslashCount = 2;
    /// <summary>
    /// Ratio to InputBackslashCount must stay 1:4, so that each pair of source backslashes becomes
    /// eight.
    /// </summary>
    private const int OutputBacklashCount = 8;

    protected override object SelectionKey => "QUOTE_LITERAL";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
    {
        // Only the first argument is used; any further arguments are dropped.
        var argument = node.ArgumentList.Arguments.First;
        var backslashArgument = Sql.Argument(Sql.LiteralExpr(new string('\\', InputBackslashCount)));

        // NOTE: the escape term is converted into 8 literal backslashes cause
        // escape is the term replaced by pg, so it should have the same length
        // as the replacement term
        var escapedArgument = Sql.Argument(Sql.LiteralExpr(new string('\\', OutputBacklashCount)));

        // NOTE: replace(<original_string>, '\\','\\\\\\\\')
        var firstArgumentList = Sql.ArgumentList(
            new List<SqlArgumentBase> {argument,
                backslashArgument,
                escapedArgument});

        // Backslashes are doubled before quotes, so the quotes added by the second REPLACE are
        // never touched by the backslash step.
        var firstReplaceFunctionCall = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"REPLACE"),
            firstArgumentList);

        // The same argument object is reused as the search term of the inner REPLACE and as both
        // CONCAT wrappers.
        var quoteArgument = Sql.Argument(Sql.LiteralExpr((SqlLiteral)"''"));
        var singleQuoteArgument = Sql.Argument(Sql.LiteralExpr((SqlLiteral)"''''"));

        var argumentList = Sql.ArgumentList(new List<SqlArgumentBase> {
            Sql.Argument(firstReplaceFunctionCall),
            quoteArgument,
            singleQuoteArgument});

        var secondReplaceFunctionCall = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"REPLACE"),
            argumentList);

        var finalArgumentList = Sql.ArgumentList(
        new List<SqlArgumentBase> {
            quoteArgument,
            Sql.Argument(secondReplaceFunctionCall),
            quoteArgument
        });
        return Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"CONCAT"),
            finalArgumentList);
    }
}
