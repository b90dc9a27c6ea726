/*
 * Turns a T-SQL BEGIN TRANSACTION node into a Snowflake BEGIN statement inside the generated
 * JavaScript. The node's comments are moved onto the new statement. A utility then writes it into
 * the target slot using a fresh embedded-statement context.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// `BEGIN TRANSACTION` is emitted as a Snowflake `BEGIN` statement run from the
/// generated JavaScript, keeping the original comments.
/// </summary>
[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class
    TSqlBeginTransactionTransformer : TSqlBaseTransformer<TSqlBeginTransaction, TSqlToJSContext>
{
    protected override void Transform(TSqlBeginTransaction node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // The node is passed by ref, so its comments are cut from it and handed back here; only
        // these returned comments travel to the emitted statement.
        var originalStatement = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
        SfBegin emitteBegin = NodeCommentsUtils.AddOriginalComments(SfEmit.Instance.Begin(), originalStatement);
        // The embedded context gets the transformer's own EWI processor and location service, and
        // takes only the file locator, code-unit hierarchy and assessment setup from ctx.
        var embeddedStatementContext = new TSqlEmbeddedStatementContext(
            EwiProcessor,
            LocationService)
        {
            CurrentFileLocator = ctx.CurrentFileLocator,
            CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy,
            AssessmentSetup = ctx.AssessmentSetup
        };

        TSqlToJsTransformationUtilities.Instance.AddJsStatementCheckingParameters(
            emitteBegin, target, embeddedStatementContext);
        // The visitor skips this node's children, because the whole statement has already been
        // emitted from it.
        ctx.Visitor.SkipChildren();
    }
}
