/*
 * Rewrites CAN_JSON_PARSE by copying the call under the name TRY_PARSE_JSON and wrapping it in an
 * IS NOT NULL predicate. The result is true exactly when parsing succeeds.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.RSToSnow;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Converts RS CAN_JSON_PARSE into a Snowflake expression that reports whether
/// TRY_PARSE_JSON succeeds.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSCanJsonParseFunctionReplacer
    : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
{
    protected override object SelectionKey => "CAN_JSON_PARSE";

    protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        var tryParse = node.Copy(
            Sql.SingleNameExpr("TRY_PARSE_JSON"),
            argumentList: null,
            ctx);

        // A null input makes TRY_PARSE_JSON return null as well, so this predicate yields false
        // for it rather than null.
        return Sql.NullPredicate(
            tryParse,
            Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
    }
}
