/*
 * Rewrites SET enable_result_cache_for_session with an on or off value into an ALTER SESSION that
 * sets USE_CACHED_RESULT to TRUE or FALSE.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow.ConfigurationParameters;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSetResultCacheToAlterSessionReplacer
    : SingleReplaceAstDelegate<PgSetClause, SqlStat, RSToSnowContext>
{
    protected override void EnterNode(PgSetClause node, RSToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren();
        base.EnterNode(node, ctx);
    }

    protected override SqlStat NewNode(PgSetClause node, RSToSnowContext ctx)
    {
        // When the value does not parse, the clause is returned unchanged, so an unverified value
        // never becomes a Snowflake setting here.
        if (RSConfigurationParameter.VerifiedResultCacheBoolean(node) is not { } enable)
            return node;

        // Build the ALTER SESSION statement directly instead of reparsing text.
        string literal = enable ? "TRUE" : "FALSE";
        List<SfAlterSessionSetParameter> parameters =
            [
                Sf.AlterSessionSetParameter(
                    Sql.SimpleName(RSConfigurationParameter.UseCachedResult),
                    Sql.SingleNameExpr(literal)),
            ];
        return Sf.AlterSession(Sf.AlterSessionSet(parameters));
    }
}
