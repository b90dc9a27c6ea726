/*
 * Rewrites a Redshift SET TIMEZONE whose literal value Snowflake knows into an ALTER SESSION that
 * sets TIMEZONE to that same literal node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow.ConfigurationParameters;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSetTimeZoneToAlterSessionReplacer
    : SingleReplaceAstDelegate<PgSetClause, SqlStat, RSToSnowContext>
{
    /// <summary>
    /// VerifiedTimeZone is checked again in NewNode, which returns the clause unchanged if it then
    /// yields null.
    /// </summary>
    protected override bool IsApplicable(PgSetClause node, RSToSnowContext ctx)
        => RSConfigurationParameter.VerifiedTimeZone(node) is not null;

    protected override void EnterNode(PgSetClause node, RSToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren();
        base.EnterNode(node, ctx);
    }

    protected override SqlStat NewNode(PgSetClause node, RSToSnowContext ctx)
    {
        if (RSConfigurationParameter.VerifiedTimeZone(node) is not { } literal)
            return node;

        // The verified literal is reused as the value instead of a new literal being built.
        var assignment = Sf.AlterSessionSetParameter(
            Sql.SimpleName(RSConfigurationParameter.TimeZone),
            literal);
        return Sf.AlterSession(Sf.AlterSessionSet(new List<SfAlterSessionSetParameter> { assignment }));
    }
}
