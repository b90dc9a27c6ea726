using System;
using System.ComponentModel.Composition;
using System.Globalization;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Functions;
using Miberia.TasksTests;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Translates <c>REGEXP_SUBSTR_GPL</c> calls with constant string literal regex patterns and constant integer position, occurrence and group arguments into Snowflake regex settings. The
/// match argument may be NULL or a constant string that can be represented by Snowflake's match-parameter argument. Results are stored on the function node as decorations, rewritten by
/// <see cref="TdRegexpSubstrGplTranslationReplacer" /> during function replacement.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdRegexpSubstrGplTranslationPreProcess : BaseSearchAstDelegate<SqlFunctionExpr, T12PreProcessContext>
{
    protected override void Visit(SqlFunctionExpr node, T12PreProcessContext ctx)
    {
        // Calls inside dynamic SQL blocks or with irregular argument lists are left untouched, as
        // is any item without an instance to decorate.
        if (ctx.ItemInstance == null || ctx.DynamicSqlBlock.IsInside
            || !FunctionArgumentUtils.CompareFunctionName(node, "REGEXP_SUBSTR_GPL", StringComparison.OrdinalIgnoreCase) || !TdRegexpSubstrGplReplacerBase.HasRegularArguments(node))
        {
            return;
        }

        var arguments = node.ArgumentList.Arguments;
        // Arguments are indexed as source 0, pattern 1, start 2, occurrence 3, match 4, group 5;
        // the group accepts 0 while start and occurrence must be at least 1.
        if (TryReadString(arguments[1], out string pattern) && TryReadCount(arguments[2], out int startPosition) && startPosition >= 1
            && TryReadCount(arguments[3], out int occurrence) && occurrence >= 1 && TryReadCount(arguments[5], out int resultGroup)
            && TryReadMatchArg(arguments[4], out string matchLetters)
            && TdRegexpSubstrGplPatternTranslator.TryTranslate(pattern, matchLetters, startPosition, occurrence, resultGroup, out string snowflakePattern))
        {
            // The decoration is only set when every argument is constant and the pattern
            // translates; otherwise the call stays undecorated for the replacer.
            TdDecorations.SetRegexpSubstrGplTranslation(node, ctx.ItemInstance, snowflakePattern, TdRegexpSubstrGplPatternTranslator.SnowflakeParameters(matchLetters), resultGroup);
        }
    }

    // A plain string literal; returns its inner text without the surrounding quotes.
    private static bool TryReadString(SqlArgumentBase argument, out string text)
    {
        text = string.Empty;
        if (argument is not SqlArgument { Expr: SqlLiteralExpr literal } || !TdRegexpFunctionReplacer.IsPlainStringLiteral(literal))
        {
            return false;
        }

        string quoted = literal.Literal.Text;
        // Strips the first and last character, so '' yields an empty pattern text.
        text = quoted.Substring(1, quoted.Length - 2);
        return true;
    }

    // A non-negative integer literal (e.g. the SUBSTR start, occurrence and group arguments).
    private static bool TryReadCount(SqlArgumentBase argument, out int value)
    {
        value = 0;
        // NumberStyles.None rejects signs, spaces and separators, so only plain digits parse;
        // values above int.MaxValue fail rather than wrap.
        return argument is SqlArgument { Expr: SqlLiteralExpr { Literal.Text: string digits } }
            && int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out value);
    }

    // Either a NULL argument or a match-string literal made only of Snowflake-representable match letters.
    private static bool TryReadMatchArg(SqlArgumentBase argument, out string letters)
    {
        // A NULL match argument is treated as the letter c.
        letters = "c";
        if (argument is SqlArgument { Expr: SqlExpr expression } && expression.IsNullExpression())
        {
            return true;
        }

        return TryReadString(argument, out letters) && TdRegexpSubstrGplPatternTranslator.IsSupportedMatchArg(letters);
    }
}
