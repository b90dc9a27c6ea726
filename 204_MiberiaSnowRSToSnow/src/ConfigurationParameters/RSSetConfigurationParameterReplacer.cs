/*
 * Removes a Redshift SET clause that no other replacer in this folder converts or drops. It places
 * an EWI comment naming the parameter beside the clause, comments out the enclosing statement, and
 * records the EWI for the file and for the current code unit. It applies only when the time zone,
 * result cache and dropped-setting checks all fail, so a clause matched by any of them is left
 * alone here.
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
public class RSSetConfigurationParameterReplacer
    : SingleReplaceAstDelegate<PgSetClause, PgSetClause, RSToSnowContext>
{
    private readonly IEwiFormatter ewiFormatter;

    [ImportingConstructor]
    public RSSetConfigurationParameterReplacer(IEwiFormatter ewiFormatter)
    {
        this.ewiFormatter = ewiFormatter;
    }

    protected override bool IsApplicable(PgSetClause node, RSToSnowContext ctx)
        => RSConfigurationParameter.VerifiedTimeZone(node) is null
    && RSConfigurationParameter.VerifiedResultCacheBoolean(node) is null
    && !RSConfigurationParameter.IsDroppedSessionGuc(node);

    protected override void EnterNode(PgSetClause node, RSToSnowContext ctx)
    {
        // Skipping the children before the base entry keeps the visitor from descending into the
        // clause being replaced.
        ctx.Visitor.SkipChildren();
        base.EnterNode(node, ctx);
    }

    protected override PgSetClause NewNode(PgSetClause node, RSToSnowContext ctx)
    {
        string parameterName = RSConfigurationParameter.Name(node);
        string ewiComment
            = ewiFormatter.CreateEwiComment(
                IssueName.RedshiftSessionConfigurationParameterRemoved,
                parameterName);
        node = NodeCommentsUtils.AddCommentInPosition(
            node, CommentPos.Left, ewiComment, Sql, ctx.ItemInstance, ctx);

        // Comment out the enclosing statement, or the clause itself when there is none.
        var hostStatement = ctx.GetParents().FirstOfType<PgStat>(ctx) as ICompound ?? node;
        PrettyPrinter.CommentOut(ctx.ItemInstance, hostStatement);
        // The marker is set on the same node that was commented out, whether that is the statement
        // or the clause.
        Decorations.SetHasCommentOutMarker(hostStatement, ctx.ItemInstance);

        base.EwiProcessor.ProcessEWI(
            IssueName.RedshiftSessionConfigurationParameterRemoved,
            ctx.CurrentFileName,
            parameterName);
        ctx.CodeUnitInformationHierarchy.GetCurrentCodeUnit()
            ?.AddEwi(IssueName.RedshiftSessionConfigurationParameterRemoved);

        return node;
    }
}
