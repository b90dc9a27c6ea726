/*
 * Reports whether a SQL override's parsed SELECT contains a SYS_CONTEXT call whose first two
 * literal arguments are USERENV and SESSION_USER, compared case-insensitively. Matches rejects
 * blank input and parses with no SELECT. Otherwise a Searcher walks the SELECT's children and runs
 * a callback on each function expression. The callback sets a captured flag on the first
 * qualifying call.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Detects SQL overrides that reference Oracle/Snowflake `SYS_CONTEXT('USERENV', 'SESSION_USER')`.
/// The function is allowed to pass through unchanged (no translation done here);
/// matching only reports whether such a call is present.
/// </summary>
public static class InfPcSessionUserSqlOverride
{
    private const string SysContextFunctionName = "SYS_CONTEXT";
    private const string UserEnvParameter = "USERENV";
    private const string SessionUserParameter = "SESSION_USER";

    public static bool Matches(string sqlOverride)
    {
        // Whitespace-only or empty text is rejected before parsing.
        if (string.IsNullOrWhiteSpace(sqlOverride))
        {
            return false;
        }

        InfPcSqlOverrideParser.Result result = InfPcSqlOverrideParser.Parse(sqlOverride);
        // A parse that yields no SELECT counts as no match rather than an error.
        if (result.Select == null)
        {
            return false;
        }

        return ContainsSessionUserSysContext(result.Select);
    }

    private static bool ContainsSessionUserSysContext(SqlSelect select)
    {
        // The callback reports through this captured local; the SearchState instance it receives
        // is ignored.
        bool found = false;

        var state = new SearchState();
        var searcher = new Searcher<SearchState>();
        searcher.Spec = RSpec<ReplaceState>.New((SqlFunctionExpr function, SearchState _) =>
        {
            // After the first hit, later function nodes are skipped cheaply, though the traversal
            // itself still visits them.
            if (found)
            {
                return;
            }

            if (!string.Equals(
                FunctionArgumentUtils.GetFunctionName(function),
                SysContextFunctionName,
                System.StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Calls with fewer than two arguments cannot match. Extra arguments beyond the second
            // are ignored, so SYS_CONTEXT('USERENV', 'SESSION_USER', 10) still matches.
            if (function.ArgumentList == null || function.ArgumentList.Arguments.Count < 2)
            {
                return;
            }

            // Both leading arguments must be literals, so a column reference or expression in
            // either position means no match.
            if (!TryGetUnquotedLiteral(function.ArgumentList.Arguments[0], out string firstArg) ||
                !TryGetUnquotedLiteral(function.ArgumentList.Arguments[1], out string secondArg))
            {
                return;
            }

            if (string.Equals(firstArg, UserEnvParameter, System.StringComparison.OrdinalIgnoreCase) &&
                string.Equals(secondArg, SessionUserParameter, System.StringComparison.OrdinalIgnoreCase))
            {
                found = true;
            }
        });

        searcher.Execute(select, Traversal.Children, state);
        return found;
    }

    private static bool TryGetUnquotedLiteral(SqlArgumentBase argumentBase, out string value)
    {
        value = string.Empty;

        // Only a plain argument wrapping a literal expression qualifies; any other argument kind
        // is rejected.
        if (argumentBase is not SqlArgument sqlArgument ||
            sqlArgument.Expr is not SqlLiteralExpr literal)
        {
            return false;
        }

        // Repeated quotes and identifier delimiters are stripped so that the quoted 'USERENV' can
        // be compared with the bare constant.
        value = CommonUtils.StripIdentifierDelimiters(
            LiteralEmitterUtils.RemoveMultipleQuotes(literal.Literal.Text));
        // A literal that strips down to nothing is treated as not found.
        return value.Length > 0;
    }
}
