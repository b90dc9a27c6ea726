/*
 * Decides whether a LIKE can become a REGEXP_LIKE call and, if so, builds that call. IsApplicable
 * defers to the public static RewritesToRegex, which requires three things: no ESCAPE clause, a
 * non-Unicode pattern that the digit-class translator accepts, and a left operand the guard does
 * not pin to LIKE (or one that is a rerouted catalog name). NewNode repeats the translation
 * through TryGetRegex, so it relies on IsApplicable having passed first.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Rewrites a T-SQL <c>LIKE</c> pattern built on a digit class such as <c>[0-9]</c> into an
/// equivalent regular-expression match: <c>x LIKE 'pattern'</c> -> <c>REGEXP_LIKE(x, 'regex', 's')</c>.
/// A <c>NOT LIKE</c> is rewritten to the negated match.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLikeDigitClassToRegexpLikeReplacer : TSqlSingleReplaceAstDelegate<SqlLikeExpression, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Passed as the third REGEXP_LIKE argument; in Snowflake the 's' parameter lets '.' also match
    /// newline characters.
    /// </summary>
    private const string MatchParameters = "s";

    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlLikeDigitClassToRegexpLikeReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override object SelectionKey => AnyKey;

    /// <summary>
    /// The ESCAPE check runs first, so a pattern with an escape character is never translated. The
    /// operand rule then lets the rewrite through either when the guard does not insist on keeping
    /// LIKE or when the operand is a rerouted catalog name.
    /// </summary>
    public static bool RewritesToRegex(SqlLikeExpression node, TSqlToSnowContext ctx, ISystemCatalogMapper mapper) =>
        !node.EscapeSpecifier.HasValue
        && TryGetRegex(node, out _)
        && (!TSqlLikeRegexRewriteGuard.OperandKeepsLike(node.Left, ctx) || TSqlReroutedCatalogNameOperand.IsReroutedCatalogName(node.Left, ctx, mapper));

    protected override bool IsApplicable(SqlLikeExpression node, TSqlToSnowContext ctx)
        => RewritesToRegex(node, ctx, systemCatalogMapper);

    protected override SqlExpr NewNode(SqlLikeExpression node, TSqlToSnowContext ctx)
    {
        // The boolean result is ignored because IsApplicable already proved the translation
        // succeeds; if it failed here, regex would stay empty.
        TryGetRegex(node, out string regex);
        SqlExpr match = Sql.FunctionExpr(
            Sql.SingleNameExpr("REGEXP_LIKE"),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(node.Left),
                Sql.Argument(Sql.LiteralExpr(TSqlPatternRegex.ToSnowflakeStringLiteralBody(regex))),
                Sql.Argument(Sql.LiteralExpr(MatchParameters)),
            }));
        // A NOT LIKE becomes NOT(REGEXP_LIKE(...)), so negation wraps the whole call rather than
        // changing the pattern.
        return node.Not.HasValue ? Sql.Not(match) : match;
    }

    private static bool TryGetRegex(SqlLikeExpression node, out string regex)
    {
        // Assigned first so the out parameter holds a defined value even when pattern extraction
        // fails and TryTranslate never runs.
        regex = string.Empty;
        return TSqlLikeRegexRewriteGuard.TryGetNonUnicodePattern(node, out string pattern)
            && TSqlLikeDigitClassPattern.TryTranslate(pattern, out regex);
    }
}
