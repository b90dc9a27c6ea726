/*
 * Translates a T12 CREATE MACRO into a JavaScript program. The context's embedded level is raised
 * in BeforeChildren and lowered in AfterChildren, and IsMacro stays true from Transform until
 * AfterChildren. Transform gets the program builder from the target and translates the macro's SQL
 * statement into a separate client-code sequence. It also points the context's root target at the
 * program's elements. AfterChildren then registers the not-found helpers, writes every collected
 * helper into the program elements, and only then appends the client code, so the helpers come
 * before the macro body.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using exq = Miberia.T12Data.Sql.Ast;
using Zenletia.Common.Tools;
using System.Collections.Generic;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow
{
    using DefaultContext = T12ToJsTransformerContext;
    using TdCreateMacroStatementNode = exq.TdCreateMacro;
    using sb = Zenletia.Common.AST.IBuilderSlot<Zenletia.JavaScript.AST.JSProgram>;
    using TargetNode = Zenletia.JavaScript.AST.JSProgram;
    using TargetNodeBuilder = Zenletia.JavaScript.AST.JSProgram.Builder;

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCreateMacroTransformer : TdBaseTransformAstDelegate<TdCreateMacroStatementNode, DefaultContext, CreateMacroStruct>
    {
        protected override void BeforeChildren(TdCreateMacroStatementNode node, DefaultContext ctx, ref CreateMacroStruct localCtx)
        {
            ctx.IncreaseEmbeddedLevel();
            base.BeforeChildren(node, ctx, ref localCtx);
        }

        /// <summary>
        /// Always applicable; each node gets its own new client-code sequence.
        /// </summary>
        protected override bool IsApplicable(TdCreateMacroStatementNode delegator, DefaultContext context, out CreateMacroStruct localCtx)
        {
            localCtx = default;
            localCtx.ClientsCodeBuilder = new SequenceBuilder<JSStat>();
            return true;
        }

        protected override void Transform(TdCreateMacroStatementNode node, IBuilderSlot target, DefaultContext ctx, ref CreateMacroStruct localCtx)
        {
            ctx.IsMacro = true;
            var buildTargets = (target as IBuilderSlot<TargetNode>).GetBuilder(TargetNode.Factory);

            localCtx.MainBuilderSlot = buildTargets.ElementsBuilder;


            // The body is built apart from the program so AfterChildren can place it after the
            // helpers.
            node.SqlStatement.SetTarget(localCtx.ClientsCodeBuilder, ctx);
            // Anything later written through the context's root target reaches the program's
            // elements.
            ctx.RootTarget = buildTargets.ElementsBuilder;
            TdExecHelperGenerator.Instance.ValidateExec(ctx.HelpersManager.HelpersBuilderSlot, ctx);
        }

        protected override void AfterChildren(TdCreateMacroStatementNode node, DefaultContext ctx, ref CreateMacroStruct localCtx)
        {
            ctx.IsMacro = false;
            ctx.DecreaseEmbeddedLevel();
            ctx.HelpersManager.AddHelperAdderMethod<DefaultContext>("HANDLE_NOTFOUND", TdExecHelperGenerator.Instance.AddNotFoundHelpers);
            var mainSlotBuilder = localCtx.MainBuilderSlot;
            ctx.HelpersManager.AddHelpersToTarget(mainSlotBuilder, ctx);
            // Appended last, after the helpers added on the line above, which fixes the output
            // order.
            mainSlotBuilder.AddRange(localCtx.ClientsCodeBuilder.Build());
            base.AfterChildren(node, ctx, ref localCtx);
        }
    }
}
