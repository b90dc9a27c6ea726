/*
 * Turns a procedure definition into a JavaScript program in two phases that share a
 * CreateProcedureStruct. Transform records the program's element list as the main slot and routes
 * characteristics and body into a separate client-code sequence. After the children fill that
 * sequence, AfterChildren writes helpers into the main slot, wraps it in a try/catch if an exit
 * handler is needed, and appends the client code. The embedded level raised in BeforeChildren is
 * lowered again in AfterChildren.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCreateProcedureTransformer : TdBaseTransformAstDelegate<SqlCreateProcedure, T12ToJsTransformerContext, CreateProcedureStruct>
    {
        /// <summary>
        /// Name of the catch variable, used both to declare it and to test and rethrow it.
        /// </summary>
        const string ExceptionName = "e";

        protected override void BeforeChildren(SqlCreateProcedure node, T12ToJsTransformerContext ctx, ref CreateProcedureStruct localCtx)
        {
            ctx.IncreaseEmbeddedLevel();
            if (node.RoutineBody is TdProcedureBody procBody)
            {
                ProcedureBodyUtils.SetDecorationIsParentProcedureBody(procBody, ctx.ItemInstance);
            }

            base.BeforeChildren(node, ctx, ref localCtx);
        }

        protected override void AfterChildren(SqlCreateProcedure node, T12ToJsTransformerContext ctx, ref CreateProcedureStruct localCtx)
        {
            ctx.DecreaseEmbeddedLevel();
            // Helpers, including the HANDLE_NOTFOUND adder, are added to the main slot before the
            // client code, so they precede it in the program.
            ctx.HelpersManager.AddHelperAdderMethod<T12ToJsTransformerContext>("HANDLE_NOTFOUND", Utilities.TdExecHelperGenerator.Instance.AddNotFoundHelpers);
            IBuilderSlot mainTarget = localCtx.MainBuilderSlot;
            var commentsExtraction = ExtractRoutineCharacteristicsComments(ref node);
            ctx.HelpersManager.AddHelpersToTarget(mainTarget, ctx, commentsExtraction);
            // When an exit handler is needed, the client code goes into the try body instead of
            // straight into the program elements.
            if (ctx.IsExitHandlerHelperNeeded) { mainTarget = GetMainTryCatchBuilder(mainTarget); }

            TargetUtils.AddRange(mainTarget, localCtx.ClientsCodeBuilder.Build());

            base.AfterChildren(node, ctx, ref localCtx);
        }

        protected override bool IsApplicable(SqlCreateProcedure delegator, T12ToJsTransformerContext context, out CreateProcedureStruct localCtx)
        {
            // Always applicable; each node gets a fresh client-code sequence that Transform fills
            // and AfterChildren drains.
            localCtx = default(CreateProcedureStruct);
            localCtx.ClientsCodeBuilder = new SequenceBuilder<JSStat>(null);
            return true;
        }

        protected override void Transform(SqlCreateProcedure node, IBuilderSlot target, T12ToJsTransformerContext ctx, ref CreateProcedureStruct localCtx)
        {
            // Only a JavaScript program target is handled; any other target gets nothing from this
            // method.
            if (!(target is IBuilderSlot<JSProgram> builderTarget)) { return; }

            var builder = builderTarget.GetBuilder(JSProgram.Factory);
            localCtx.MainBuilderSlot = builder.ElementsBuilder;

            // Right clauses are left out; the remaining characteristics are routed to the client
            // code ahead of the body.
            node.RoutineCharacteristics.Where(item => !(item is SqlRightClause)).ToList().ToSeq().SetTarget(localCtx.ClientsCodeBuilder, ctx);
            node.RoutineBody.SetTarget(localCtx.ClientsCodeBuilder, ctx);
            ctx.RootTarget = builder.ElementsBuilder;
        }

        private List<IComment> ExtractRoutineCharacteristicsComments(ref SqlCreateProcedure node)
        {
            var extractedComments = new List<IComment>();
            // Every characteristic is cast to Compound, so one of another type throws; comments
            // accumulate characteristics first, then a TdProcedureBody.
            node.RoutineCharacteristics.ForEach((characteristic, _) =>
              {
                  var comp = (Compound)characteristic;
                  extractedComments = NodeCommentsUtils.ExtractFlatCommentsFromNode(ref comp, extractedComments);
                  return;
              });

            if (node.RoutineBody is TdProcedureBody body)
            {
                extractedComments = NodeCommentsUtils.ExtractFlatCommentsFromNode(ref body, extractedComments);
            }

            return extractedComments;
        }

        private SequenceBuilder<JSStat> GetMainTryCatchBuilder(IBuilderSlot target)
        {
            var ast = JSEmit.Instance;

            var tryBuilder = new JSTry.Builder(null);
            // Builds try { … } catch (e) { if e is not equal to EXIT_HANDLER_EX, throw e }, so
            // only the exit-handler exception is swallowed.
            var exprNotEql = ast.NotEql(ast.SingleAccess(ExceptionName), ast.SingleAccess("EXIT_HANDLER_EX"), null);
            tryBuilder.Catch = ast.Catch(ExceptionName, ast.Block(
                ast.If(exprNotEql, ast.Throw(ast.SingleAccess(ExceptionName), true), null)));

            target.AddWithBuilder<JSTry, JSTry.Builder>(tryBuilder);

            // Returns the try body so the caller's statements land inside the protected block.
            return tryBuilder.GetBodyBuilder().StatsBuilder;
        }
    }
}
