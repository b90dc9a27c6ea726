/*
 * Builds the JavaScript program for a CREATE FUNCTION. When the target is a program slot, the
 * original comments are attached and the program's element list becomes the root target. The
 * function body is redirected into a separate statement builder. After the children are visited,
 * the program is assembled in a fixed order: helpers, label variables, labels, and finally the
 * body statements.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>
/// These are per-node builders shared between Transform and AfterChildren through the localCtx
/// reference.
/// </summary>
public struct CreateFunctionStruct
{
   public SequenceBuilder<IJSProgramElement>? MainBuilderSlot {get;set;}
   public SequenceBuilder<JSStat>? ClientsCodeBuilder {get;set;}
}

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCreateFunctionTransformer : TSqlBaseTransformer<SqlCreateFunction, TSqlToJSContext, CreateFunctionStruct>
{
    protected override bool IsApplicable(SqlCreateFunction delegator, TSqlToJSContext context, out CreateFunctionStruct localCtx)
    {
        // The body builder is created here so that it exists before Transform points the body at
        // it. Applicability is unconditional.
        localCtx = new CreateFunctionStruct
        {
            ClientsCodeBuilder = new SequenceBuilder<JSStat>(),
        };
        return true;
    }

    protected override void Transform(SqlCreateFunction node, IBuilderSlot target, TSqlToJSContext ctx, ref CreateFunctionStruct localCtx)
    {
        // The comments collected here are reattached to the program builder below.
        var comments = TSqlRoutineEmitter.AddCommentsToFunction(node, target);
        
        if(target is IBuilderSlot<JSProgram> jsProgramBuilderSlot)
        {
            var builder = CommentUtils.AddOriginalComments<JSProgram.Builder, JSProgram>(jsProgramBuilderSlot.GetBuilder<JSProgram, JSProgram.Builder>(JSProgram.Factory), comments, JSLanguageServices.Instance);
            localCtx.MainBuilderSlot = builder.ElementsBuilder;
            // Nested transformers emit root-level elements, such as helpers, into this same
            // element list.
            ctx.RootTarget = builder.ElementsBuilder;
            // The body's statements are collected apart from the program elements and are appended
            // last in AfterChildren.
            node.Body.Value.SetTarget(localCtx.ClientsCodeBuilder, ctx);
            if(ctx is TSqlToJSContext jsContext)
            {
                // Exec helpers are validated against the helper slot once the root target is set
                // up.
                TSqlExecHelperGenerator.Instance.ValidateExec(ctx.HelpersManager.HelpersBuilderSlot, jsContext);
            }
        }
    }

    protected override void BeforeChildren(SqlCreateFunction node, TSqlToJSContext ctx, ref CreateFunctionStruct localCtx)
    {
        // The increase must stay paired with the decrease at the start of AfterChildren.
        ctx.IncreaseEmbeddedLevel();
        base.BeforeChildren(node, ctx, ref localCtx);
    }

    protected override void AfterChildren(SqlCreateFunction node, TSqlToJSContext ctx, ref CreateFunctionStruct localCtx)
    {
        ctx.DecreaseEmbeddedLevel();
        var sequenceBuilder = localCtx.MainBuilderSlot!;

        // Helpers go into the element list first.
        ctx.HelpersManager.AddHelpersToTarget(sequenceBuilder, ctx, null);        

        // The number of helper elements just added is passed as the offset for the label variables
        // that follow them.
        int offset = ctx.HelpersManager.HelpersBuilderSlot.Count;
        ctx.LabelManager.AddVariablesToTarget(sequenceBuilder, offset);

        ctx.LabelManager.AddLabelsToTarget(sequenceBuilder);

        // The body code is appended after all generated declarations.
        sequenceBuilder.AddRange(localCtx.ClientsCodeBuilder!.Build());
        
        
        base.AfterChildren(node, ctx, ref localCtx);
    }
}
