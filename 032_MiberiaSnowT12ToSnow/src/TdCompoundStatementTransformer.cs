/*
 * Translates a SQL compound statement into JavaScript. Transform sorts the body into declarations,
 * exception handler sections, cursor statements and the rest, then emits them in that order, with
 * the error handlers placed after the handler sections. It registers helpers for exec, cursors and
 * the exit-handler exception on the context's helper manager as needed. A procedure body writes
 * straight into the target sequence; any other compound fills a new block that is then added to
 * the target. AfterChildren adds the exit-handler throw once the body's children have been
 * visited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using ExAnsiSql = Miberia.AnsiSql.AST;
using ExTdSql = Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    using DefaultContext = T12ToJsTransformerContext;
    using TdNodeUsing = ExAnsiSql.SqlCompoundStat;
    using sb = Zenletia.Common.AST.IBuilderSlot<Zenletia.JavaScript.AST.JSBlock>;
    using TargetNode = Zenletia.JavaScript.AST.JSBlock;

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCompoundStatementTransformer : TdBaseTransformAstDelegate<TdNodeUsing, DefaultContext, CompoundStatementContextStruct>
    {
        /// <summary>
        /// Injected by the importing constructor and used only to add the cursor helper when the
        /// body has cursor statements.
        /// </summary>
        private readonly TdCursorHelperGenerator tdCursorHelperGenerator;

        [ImportingConstructor]
        public TdCompoundStatementTransformer(TdCursorHelperGenerator tdCursorHelperGenerator)
        {
            this.tdCursorHelperGenerator = tdCursorHelperGenerator;
        }


        protected override bool IsApplicable(TdNodeUsing delegator, DefaultContext context, out CompoundStatementContextStruct localCtx)
        {
            // Every call creates new lists and a new dictionary, so handler data from one compound
            // is never shared with another.
            localCtx = default;
            localCtx.BlocksExithandlers = new List<JSBlock.Builder>();
            localCtx.HandlersWithCodeValue = new Dictionary<string, string>();
            localCtx.HandlersToGenerate = new List<string>();
            localCtx.DefaultHandler = new List<string>();
            return true;
        }

        protected override void Transform(TdNodeUsing node, IBuilderSlot target, DefaultContext ctx, ref CompoundStatementContextStruct localCtx)
        {
            // Read before the comments are cut, from the node as passed in.
            var isParentProcedure = node.GetDecorationIsParentProcedureBody(ctx.ItemInstance);
            // The node is passed by ref, so the code below works on whatever node CutNodeComments
            // leaves there.
            var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            var clientCodeTarget = CommentUtils.AddOriginalComments<JSBlock.Builder, JSBlock>(new JSBlock.Builder(), comments, JSLanguageServices.Instance);

            // For a procedure body, statements go directly into the target sequence; otherwise
            // they go into the new block's statements.
            var slotBlock = isParentProcedure ? target as SequenceBuilder<JSStat> : clientCodeTarget.StatsBuilder;

            // Only sequence-builder targets are handled; any other target type reaches the
            // exception below.
            if (TargetUtils.TargetIsSequenceBuilder(target))
            {
                // Here we want to go over each of the different statements independently
                FilterItems(node.Statements, out var declarations, out var conditionalHandlers, out var cursors, out var otherNodes);

                // Conditions from the declarations are stored in localCtx first, so the handler
                // sections transformed below can use them.
                ConditionalHandlerTransformer.Instance.StoreConditionalsFromLocalDeclarations(declarations, ref localCtx);

                ctx.SetDefaultCurrentIndex();
                TdExecHelperGenerator.Instance.ValidateExec(ctx.HelpersManager.HelpersBuilderSlot, ctx);
                // The cursor helper is added only when at least one statement was classed as a
                // cursor statement.
                if(cursors.Any())
                {
                    tdCursorHelperGenerator.AddJsCursorHelper(ctx.HelpersManager.HelpersBuilderSlot, ctx);
                }
                // Emission order is declarations, then cursors, then handler sections, then error
                // handlers, then all other statements.
                declarations.ToSeq().SetTarget(slotBlock, ctx);
                cursors.ToSeq().SetTarget(slotBlock, ctx);
                TransformEachCoditionalHandlerNode(conditionalHandlers, slotBlock, ctx, ref localCtx);
                
                if(conditionalHandlers.Any())
                {
                    // The flag and the EXIT_HANDLER_EX helper are set only when the body has at
                    // least one handler section.
                    ctx.IsExitHandlerHelperNeeded = true;
                    ctx.HelpersManager.AddHelperAdderMethod("EXIT_HANDLER_EX", (sb) => TdToJsTransformationUtilities.Instance.DeclarateExitHandlerException(sb));
                    // Built from localCtx after every handler section has been transformed into
                    // it.
                    slotBlock.Add(ConditionalHandlerTransformer.Instance.CreateErrorHandlers(ref localCtx));
                }

                otherNodes.ToSeq().SetTarget(slotBlock, ctx);

                // if it is not parent of a procedure body we should create a block expression
                if (!(isParentProcedure || TargetUtils.AddStatWithBuilder<JSBlock, JSBlock.Builder>(target, clientCodeTarget)))
                {
                    // Reached only when the block could not be added as a statement; a procedure
                    // body skips both adds because its statements are already in the target.
                    TargetUtils.AddProgramElementWithBuilder<JSBlock, JSBlock.Builder>(target, clientCodeTarget);
                }
            }
            else
            {
                throw new NotImplementedException($"Not implemented transform for the target type {target.GetType()}");
            }
        }

        protected override void AfterChildren(TdNodeUsing node, DefaultContext ctx, ref CompoundStatementContextStruct localCtx)
        {
            // Runs once the body's children are visited and before the base AfterChildren, using
            // the handler state gathered in localCtx.
            ConditionalHandlerTransformer.Instance.AddThrowErrorForVarExitHandler(localCtx);
            base.AfterChildren(node, ctx, ref localCtx);
        }

        private void TransformEachCoditionalHandlerNode(IEnumerable<ExAnsiSql.SqlExceptionHandlerSection> nodes, IBuilderSlot target, DefaultContext ctx, ref CompoundStatementContextStruct localCtx)
        {
            foreach (var node in nodes)
            {
                ConditionalHandlerTransformer.Instance.TransformSingleConditionalHandlerNode(node, target, ctx, ref localCtx);
            }
        }

        /// <summary>
        /// Unwraps one level of label or TdStat wrapper, then counts both FOR statements and cursor
        /// declarations. For example, a labeled FOR loop lands in the cursors group.
        /// </summary>
        private bool IsCursor(ExAnsiSql.ISqlStatement node)
        {
            var nodeToEvaluate = node;
            if (node is ExAnsiSql.SqlLabeledStat labeledSt)
            {
                nodeToEvaluate = ((ExTdSql.TdStat)labeledSt.Statement).Stat;
            }
            else if (node is ExTdSql.TdStat tdStat)
            {
                nodeToEvaluate = tdStat.Stat;
            }
            return nodeToEvaluate is ExAnsiSql.SqlForStatement || nodeToEvaluate is ExAnsiSql.SqlCursorDeclare;
        }

        /// <summary>
        /// Each statement goes into exactly one list, tested in the order declaration, handler
        /// section, cursor, other; empty input gives four empty lists.
        /// </summary>
        private void FilterItems(IEnumerable<ExAnsiSql.ISqlStatement> stats, out List<ExAnsiSql.SqlDeclareStatement> declarations, out List<ExAnsiSql.SqlExceptionHandlerSection> conditionalHandlers, out List<ExAnsiSql.ISqlStatement> cursors, out List<ExAnsiSql.ISqlStatement> statsFiltered)
        {
            declarations = new List<ExAnsiSql.SqlDeclareStatement>();
            conditionalHandlers = new List<ExAnsiSql.SqlExceptionHandlerSection>();
            cursors = new List<ExAnsiSql.ISqlStatement>();
            statsFiltered = new List<ExAnsiSql.ISqlStatement>();
            foreach (var stat in stats)
            {
                if (stat is ExAnsiSql.SqlDeclareStatement declareStatement)
                {
                    declarations.Add(declareStatement);
                }
                else if (stat is ExAnsiSql.SqlExceptionHandlerSection conditionalHandler)
                {
                    conditionalHandlers.Add(conditionalHandler);
                }
                else if (IsCursor(stat))
                {
                    cursors.Add(stat);
                }
                else
                {
                    statsFiltered.Add(stat);
                }
            }
        }
    }
}
