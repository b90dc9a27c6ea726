/*
 * Turns a T-SQL COMMIT TRANSACTION node into a Snowflake COMMIT statement in the generated
 * JavaScript. The steps are the same as for BEGIN: the comments are cut and re-attached, and a new
 * embedded-statement context is built. The statement is then emitted and the node's children are
 * skipped.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// `COMMIT TRANSACTION` is emitted as a Snowflake `COMMIT` statement run from the
/// generated JavaScript, keeping the original comments.
/// </summary>
[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCommitTransformer : TSqlBaseTransformer<TSqlCommitTransaction, TSqlToJSContext>
{
    protected override void Transform(TSqlCommitTransaction node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        var originalStatement = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
        // The variable emitteBegin holds the COMMIT statement, with the comments cut from the
        // source node attached to it.
        SfCommit emitteBegin = NodeCommentsUtils.AddOriginalComments(  SfEmit.Instance.Commit(), originalStatement);
        // The embedded context is built from the transformer's EWI processor and location service,
        // and copies three settings from ctx.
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
        // The visitor does not descend into this node, because the COMMIT has already been written
        // to the target.
        ctx.Visitor.SkipChildren();
    }
}
