/*
 * Comments out the statement holding a Redshift SET that
 * RSConfigurationParameter.IsDroppedSessionGuc flags. It attaches the parameter-removed EWI to
 * that statement rather than to the clause.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow.ConfigurationParameters;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSetDroppedSessionGucReplacer
    : SingleReplaceAstDelegate<PgSetClause, PgSetClause, RSToSnowContext>
{
    protected override bool IsApplicable(PgSetClause node, RSToSnowContext ctx)
        => RSConfigurationParameter.IsDroppedSessionGuc(node);

    protected override void EnterNode(PgSetClause node, RSToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren();
        base.EnterNode(node, ctx);
    }

    protected override PgSetClause NewNode(PgSetClause node, RSToSnowContext ctx)
    {
        // The nearest PgStat ancestor is used when there is one; otherwise the clause itself is
        // commented out and decorated.
        var hostStatement = ctx.GetParents().FirstOfType<PgStat>(ctx) as ICompound ?? node;
        PrettyPrinter.CommentOut(ctx.ItemInstance, hostStatement);
        Decorations.SetHasCommentOutMarker(hostStatement, ctx.ItemInstance);
        base.EwiProcessor.AddEwiDecoration(
            hostStatement,
            ctx,
            IssueName.RedshiftSessionConfigurationParameterRemoved,
            CommentPos.Left,
            RSConfigurationParameter.Name(node));
        // The clause is returned as is; only its host is changed.
        return node;
    }
}
