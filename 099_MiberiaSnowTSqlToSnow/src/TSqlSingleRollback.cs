/*
 * Turns a ROLLBACK into a new rollback node that carries the original comments and passes it to
 * the shared JavaScript statement emitter. It then stops the visitor from walking into the
 * original node.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

[Export]
public class TSqlSingleRollback
{
    private readonly IEwiProcessor ewiProcessor;
    private readonly ILocationService locationService;

    [ImportingConstructor]
    public TSqlSingleRollback(
        IEwiProcessor ewiProcessor, ILocationService locationService)
    {
        this.locationService = locationService;
        this.ewiProcessor = ewiProcessor;
    }

    public void Transform(SqlCompound node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Comments are cut from the source node first, so they move to the new node instead of
        // staying on the old one.
        var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
        var newNode = SqlEmit.Instance.Rollback(null, null)
            .AddOriginalComments(comments);
        // The emitter gets its own embedded-statement context, which copies the file locator,
        // code-unit hierarchy and assessment setup from the JavaScript context.
        var tsqlTransformationContext = new TSqlEmbeddedStatementContext(
                ewiProcessor,
                locationService,
                null)
            {
                CurrentFileLocator = ctx.CurrentFileLocator,
                CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy,
                AssessmentSetup = ctx.AssessmentSetup
            };
        TSqlToJsTransformationUtilities.Instance.AddJsStatementCheckingParameters(
            newNode, target, tsqlTransformationContext);
        ctx.Visitor.SkipChildren();  // we already migrated so we don't want to also migrate it twice
    }
}
