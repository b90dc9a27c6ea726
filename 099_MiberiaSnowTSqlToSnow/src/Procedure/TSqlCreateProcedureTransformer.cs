/*
 * Builds the JavaScript program for a CREATE PROCEDURE. IsApplicable accepts every procedure and
 * creates per-node state with an empty statement sequence. Transform merges the comments around
 * AS, BEGIN and END into the JSProgram builder, and stores its element sequence as both the main
 * slot and the context's root target. It then routes the routine body's output into the separate
 * statement sequence. AfterChildren assembles the program in order: first the helpers, then the
 * body statements, then the variables and labels from the label manager. The embedded level is
 * raised before the children and lowered after them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCreateProcedureTransformer : TSqlBaseTransformer<SqlCreateProcedure, TSqlToJSContext, CreateProcedureStruct>
{
	protected override bool IsApplicable(SqlCreateProcedure delegator, TSqlToJSContext context, out CreateProcedureStruct localCtx)
	{
		localCtx = new()
		{
			ClientsCodeBuilder = new()
		};
		return true;
	}

	protected override void Transform(SqlCreateProcedure node, IBuilderSlot target, TSqlToJSContext ctx, ref CreateProcedureStruct localCtx)
	{
		// The body must be a TSqlRoutineBody; any other body makes this cast throw
		// InvalidCastException.
		TSqlRoutineBody routineBody = (TSqlRoutineBody)node.RoutineBody;

		Dictionary<CommentPos, List<IComment>> comments = [];

		// Copy comments from the AS key, BEGIN keyword, END keyword
		var copiedAsComments = CommentUtils.CopyNodeComments(routineBody.Aas.Value, EmbeddedCommentsBehavior.ADD);
		var copiedBeginComments = CommentUtils.CopyNodeComments(routineBody.GetBegin(), EmbeddedCommentsBehavior.ADD);
		TSqlRoutineEmitter.MergeComments(ref comments, copiedAsComments);
		TSqlRoutineEmitter.MergeComments(ref comments, copiedBeginComments);

		// END may be absent; its comments are merged only when GetEnd returns a node.
		var end = routineBody.GetEnd();
		if (end is not null)
		{
			var copiedEndComments = CommentUtils.CopyNodeComments(end, EmbeddedCommentsBehavior.ADD);
			TSqlRoutineEmitter.MergeComments(ref comments, copiedEndComments);
		}

		// Resolve the concrete IBuilderSlot if needed so we store a seq-based slot.
		if (target is IBuilderSlot<JSProgram> jsTarget)
		{
			var builder = CommentUtils.AddOriginalComments<JSProgram.Builder, JSProgram>(jsTarget.GetBuilder(JSProgram.Factory), comments, JSLanguageServices.Instance);
			// Kept in localCtx so AfterChildren can fill this sequence after the body has been
			// visited.
			localCtx.MainBuilderSlot = builder.ElementsBuilder;
			ctx.RootTarget = localCtx.MainBuilderSlot;
			((TSqlRoutineBody)node.RoutineBody).SetTarget(localCtx.ClientsCodeBuilder, ctx);

			// Exec validation runs against the helpers slot only after the body has been given its
			// target.
			TSqlExecHelperGenerator.Instance.ValidateExec(ctx.HelpersManager.HelpersBuilderSlot, ctx);
		}
	}

	protected override void BeforeChildren(SqlCreateProcedure node, TSqlToJSContext ctx, ref CreateProcedureStruct localCtx)
	{
		ctx.IncreaseEmbeddedLevel();
		base.BeforeChildren(node, ctx, ref localCtx);
	}

	protected override void AfterChildren(SqlCreateProcedure node, TSqlToJSContext ctx, ref CreateProcedureStruct localCtx)
	{
		ctx.DecreaseEmbeddedLevel();

		var target = localCtx.MainBuilderSlot;

		// Helpers are added first, so they come before the body statements in the program.
		ctx.HelpersManager.AddHelpersToTarget(target, ctx);
		int qtyHelpers = ctx.HelpersManager.HelpersBuilderSlot.Count;

		// Add all the statements from the routine main body.
		target.AddRange(localCtx.ClientsCodeBuilder.Build());

		// Variables and labels follow the body, and use qtyHelpers, the helpers slot count read
		// after the helpers were added.
		ctx.LabelManager.AddVariablesToTarget(target, qtyHelpers);
		ctx.LabelManager.AddLabelsToTarget(target);
		base.AfterChildren(node, ctx, ref localCtx);
	}
}

/// <summary>
/// Per-procedure state carried from Transform to AfterChildren: MainBuilderSlot is the program's
/// element sequence, and ClientsCodeBuilder collects the body statements until they are built and
/// appended.
/// </summary>
public struct CreateProcedureStruct
{

	public SequenceBuilder<IJSProgramElement> MainBuilderSlot { get; set; }
	public SequenceBuilder<JSStat> ClientsCodeBuilder { get; set; }
}
