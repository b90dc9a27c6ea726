using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Assessment.AssessmentMode;
using ExtensionalDelegates = Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Rewrites REGEXP_REPLACE, keeping subject, pattern, replacement and position, then inserting an
/// occurrence argument before the flags.
/// </summary>
[Export("Nz->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
public class PgRegexpReplaceReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
{
    private readonly IPatternMatchingHelper PatternMatchingHelper;
    private const string RegexParameter = "regex_string";
    private const int FirstParameter = 0;
    private const int SecondParameter = 1;
    private const int ThirdParameter = 2;
    private const int FourthParameter = 3;
    private const int FifthParameter = 4;
    /// <summary>
    /// Occurrence value inserted ahead of the flags, since in the target form flags come after
    /// occurrence.
    /// </summary>
    private const int OccurrencesParameter = 0;

    /// <summary>
    /// The helper may be null because AllowDefault is set, and ProcessArgument calls it without a
    /// check.
    /// </summary>
    [ImportingConstructor]
    public PgRegexpReplaceReplacer(
        [Import(AllowDefault = true)] IPatternMatchingHelper patternMatchingHelper)
    {
        PatternMatchingHelper = patternMatchingHelper;
    }

    protected override object SelectionKey => "REGEXP_REPLACE";

    protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context)
    {
        // Both subject and pattern must be present, because ReplaceNode indexes the second
        // argument directly.
        return HasArgument(node, FirstParameter) && HasArgument(node, SecondParameter);
    }

    private bool HasArgument(SqlFunctionExpr node, int index)
    {
        // Guards against a short list as well as a null entry at that position.
        return node.ArgumentList.Arguments.Count >= index + 1 && node.ArgumentList.Arguments[index] != null;
    }

    /// <summary>
    /// Replaces REGEXP_REPLACE function based on constraints founded in <see href="https://docs.snowflake.com/en/sql-reference/functions/regexp_replace">Snowflake REGEXP_REPLACE</see>
    /// </summary>
    /// <param name="node">Parsed node</param>
    /// <param name="ctx">Replacer context</param>
    /// <param name="result"> Reutrn node with modifications</param>
    protected override bool ReplaceNode(SqlFunctionExpr node, PgToSnowContext ctx, out SqlFunctionExpr result)
    {
        var subject = ProcessFirstParameter(node, ctx);
        // A subject that is not a plain SqlArgument with an expression leaves the node unchanged
        // and reports no replacement.
        if (subject != null)
        {
            var regexArgument = ProcessSecondParameter(node, ctx);
            List<SqlArgumentBase> newArguments = [subject, regexArgument];

            // Order matters: each step appends to the list, so the output position of each
            // argument follows the call order.
            newArguments = ProcessThirdParameter(node, newArguments, ctx);
            newArguments = ProcessFourthParameter(node, newArguments, ctx);
            newArguments = ProcessFifthParameter(node, newArguments, ctx);

            // Virtual so subclasses can emit a different function name or argument shape.
            result = CreateResult(node, newArguments, ctx);
            return true;
        }

        result = node;
        return false;
    }

    protected virtual SqlFunctionExpr CreateResult(SqlFunctionExpr node, List<SqlArgumentBase> arguments, PgToSnowContext ctx)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"REGEXP_REPLACE"),
            Sql.ArgumentList(arguments));
    }

    private SqlArgumentBase ProcessFirstParameter(SqlFunctionExpr node, PgToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;

        return ProcessArgument(arguments, FirstParameter, ctx);
    }

    /// <summary>
    /// Given that the second parameter is the pattern to replace, we should validate:
    /// - If the argument is an string literal, returns it unchanged
    /// - If the argument is a function, adds a warning and and leaves the factor unchanged
    /// - Determines if the pattern is a posix construction using <see href="src/(source/Language/source/Snow/Snow.Common/Utils/RegexUtils.cs)"/>
    /// if it is not a valid posix, it adds a warning and leaves the argument unchanged
    /// </summary>
    /// <param name="node">SqlFunctionExpr node</param>
    /// <param name="ctx">Pg to snow context</param>
    /// <returns>Processed second argument</returns>
    private SqlArgumentBase ProcessSecondParameter(SqlFunctionExpr node, PgToSnowContext ctx)
    {
        var argument = node.ArgumentList.Arguments[SecondParameter];

        if (IsSecondArgumentNonLiteral(argument))
        {
            // Self-referenced EWI: PGRPLC1018 -> PGRPLC1018
            EwiProcessor.AddEwiDecoration(argument, ctx, Issues.IssueName.PgRpLc1018, CommentPos.Right, RegexParameter);
        }
        else if (!IsValidPosixArgument(argument))
        {
            // Self-referenced EWI: PGRPLA1006 -> PGRPLA1006
            var functionName = FunctionArgumentUtils.GetFunctionName(node);
            // Any non-literal pattern gets PgRpLc1018 instead, so a pattern receives at most one
            // of these warnings.
            EwiProcessor.AddEwiDecoration(argument, ctx, Issues.IssueName.PgRpLa1006, CommentPos.Right, functionName);
        }
        return argument;
    }

    private List<SqlArgumentBase> ProcessThirdParameter(
        SqlFunctionExpr node,
        List<SqlArgumentBase> newArguments,
        PgToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;
        // Without a replacement argument, the fourth and fifth are never reached by index here but
        // are checked separately below.
        if (arguments.Count <= ThirdParameter)
        {
            return newArguments;
        }

        var argument = ProcessArgument(arguments, ThirdParameter, ctx);
        if (argument is not null)
        {
            newArguments.Add(argument);
        }

        return newArguments;
    }

    private List<SqlArgumentBase> ProcessFourthParameter(
        SqlFunctionExpr node,
        List<SqlArgumentBase> newArguments,
        PgToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;
        if (arguments.Count <= FourthParameter)
        {
            return newArguments;
        }

        // Position is passed through unchanged.
        var argument = arguments[FourthParameter];
        if (FunctionArgumentUtils.GetExpression(argument) is SqlLiteralExpr flagsLiteral
            && flagsLiteral.Literal.Text.StartsWith('\''))
        {
            // A string in this position holds the flags, so default position and occurrence go first.
            newArguments.Add(Sql.Argument(Sql.LiteralExpr((SqlLiteral)1)));
            newArguments.Add(Sql.Argument(Sql.LiteralExpr((SqlLiteral)OccurrencesParameter)));
            newArguments.Add(RemovePearlCompatibility(argument));
            return newArguments;
        }

        newArguments.Add(argument);

        return newArguments;
    }

    private List<SqlArgumentBase> ProcessFifthParameter(
        SqlFunctionExpr node,
        List<SqlArgumentBase> newArguments,
        PgToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;
        if (arguments.Count <= FifthParameter)
        {
            return newArguments;
        }

        var argument = arguments[FifthParameter];

        // When flags are present, occurrence is always 0, meaning every match is replaced, and no
        // source occurrence is read.
        var occurrencesArgument = Sql.Argument(Sql.LiteralExpr((SqlLiteral)OccurrencesParameter));
        newArguments.Add(occurrencesArgument);

        argument = RemovePearlCompatibility(argument);
        newArguments.Add(argument);

        return newArguments;
    }

    private bool IsSecondArgumentNonLiteral(SqlArgumentBase argument)
    {
        return FunctionArgumentUtils.GetExpression(argument) is not SqlLiteralExpr;
    }

    private SqlArgument ProcessArgument(
        Sequence<SqlArgumentBase, SqlComma> arguments,
        int position,
        PgToSnowContext ctx)
    {
        var argument = arguments[position] as SqlArgument;
        if (argument?.Expr is not null)
        {
            // The subject and replacement are rewritten through the pattern matching helper; the
            // pattern is not.
            return Sql.Argument(PatternMatchingHelper.GetConditionExpression(argument.Expr, ctx));
        }

        return null;
    }

    /// <summary>
    /// This function removes the pearl compatilbity option that indicates the regex engine to change some
    /// constructions. For example \s will have the semantic of [:space:].
    /// For Snowflake's regex engine we have removed this option since there is not an equivalent.
    /// </summary>
    /// <param name="argument">Sql argument</param>
    /// <returns>Sql argument without P option</returns>
    private SqlArgumentBase RemovePearlCompatibility(SqlArgumentBase argument)
    {
        // The check ignores case but Replace removes only lowercase 'p', so a literal holding only
        // uppercase 'P' keeps it and is still rebuilt.
        if (argument is SqlArgument sqlArgument
               && sqlArgument.Expr is SqlLiteralExpr sqlLiteral
               && sqlLiteral.Literal.Text.Contains('p', StringComparison.OrdinalIgnoreCase))
        {
            var literalText = sqlLiteral.Literal.Text.Replace("p", string.Empty);
            // The literal text still carries its quote characters, so they are stripped before
            // making a new literal, e.g. 'gp' becomes g.
            var newLiteral = Sql.LiteralExpr(LiteralEmitterUtils.RemoveMultipleQuotes(literalText));
            return Sql.Argument(newLiteral);
        }

        return argument;
    }

    private bool IsValidPosixArgument(SqlArgumentBase argument)
    {
        if (argument is SqlArgument sqlArgument)
        {
            return sqlArgument.Expr is SqlLiteralExpr sqlLiteral
                && RegexUtils.IsPosixPattern(sqlLiteral.Literal.Text);
        }
        // Arguments that are not SqlArgument count as valid and get no warning.
        return true;
    }
}
