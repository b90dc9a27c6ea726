/*
 * Writes every EWI decorated on a compound node into the output as a comment and registers it for
 * reporting, under the "PrintEwis" delegate contract. IsApplicable collects the node's EWIs and
 * whether the node is commented out, and it applies only when there is at least one EWI. Replace
 * then handles the EWIs in order, and each insertion works on the result of the one before it.
 * Warnings and errors become breaking "!!!RESOLVE EWI!!!" comments unless the node renders its
 * EWIs as difference notes. JavaScript and Python nodes take their own comment paths. EWIs that
 * have an AI fix are also queued with their source and output paths.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common.Contexts;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Common.AI;

namespace Miberia.Snow.Common.Delegates.CountEwis
{
    /// <summary>
    /// Per-node state that IsApplicable hands to Replace.
    /// </summary>
    public struct AddEwisLocalContext
    {
        public List<Ewi> Ewis { get; set; }
        public bool IsCommentedOut { get; set; }
    }

    [Export("PrintEwis", typeof(IExtensibleAstDelegate))]
    public partial class AddEwisReplacer : BaseReplaceAstDelegate<ICompound, ICompound, ReportPrintEwisContext, AddEwisLocalContext>
    {
        internal readonly Issues.IEwiFormatter EwiFormatter;
        internal readonly Issues.IEwiInformationService EwiInformationService;
        /// <summary>
        /// Optional import that may be null; Replace checks it before queueing AI fixes.
        /// </summary>
        private readonly IAiContextBuilder AiContextBuilder;
        /// <summary>
        /// Optional import that may be null; without it no AI fix is queued, even when a fix
        /// exists.
        /// </summary>
        private readonly IOutputFilePathProducer OutputFilePathProducer;
        /// <summary>
        /// Medium priority, below the VeryHigh of ParsingErrorEwiReplacer.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        [ImportingConstructor]
        public AddEwisReplacer(
            [Import(AllowDefault = false)] Issues.IEwiFormatter ewiFormatter,
            [Import(AllowDefault = false)] Issues.IEwiInformationService ewiInformationService,
            [Import(AllowDefault = true)] IAiContextBuilder aiContextBuilder,
            [Import(AllowDefault = true)] IOutputFilePathProducer outputFilePathProducer)
        {
            EwiFormatter = ewiFormatter;
            EwiInformationService = ewiInformationService;
            AiContextBuilder = aiContextBuilder;
            OutputFilePathProducer = outputFilePathProducer;
        }

        protected override bool IsApplicable(ICompound node, ReportPrintEwisContext context, out AddEwisLocalContext localCtx)
        {
            localCtx = new AddEwisLocalContext();
            localCtx.Ewis = node.GetDecorationEwis(context.ItemInstance);
            localCtx.IsCommentedOut = node.IsCommented(context.ItemInstance);
            // With no EWIs the node is left untouched and Replace never runs.
            return localCtx.Ewis.Any();
        }

        protected override bool Replace(ICompound node, ReportPrintEwisContext ctx, ref AddEwisLocalContext localCtx, out ICompound result)
        {
            result = node;
            // Checked once for the node, so every EWI on it gets the same choice between breaking
            // and plain comments.
            bool isDifferenceNoteContainer = node.IsEwiRenderedAsDifferenceNote(ctx.ItemInstance);
            foreach (var ewi in localCtx.Ewis)
            {
                // ParsingErrorEwiReplacer, ahead of this one, registers the parsing error of every error node.
                if (!(node.IsError && ewi.IssueName == Issues.IssueName.ParsingError))
                    EwiProcessor.RegisterEwi(ctx, EwiProcessor.PrepareEwiArguments(ewi, ctx));
                // The comment text is built before its form is chosen, so the breaking form only
                // wraps it.
                var ewiComment = EwiFormatter.CreateEwiComment(ewi.IssueName, ewi.EwiDescriptionArguments.ToArray());
                if (!isDifferenceNoteContainer && (EwiInformationService.IsWarning(ewi.IssueName) || EwiInformationService.IsError(ewi.IssueName)))
                {
                    var breakingEwiComment = EwiBreakingComment.New("!!!RESOLVE EWI!!! /*" + ewiComment + "*/!!!");
                    result = (result is IJS || IsPythonNode(result))
                        ? AddEwiToNode(result, breakingEwiComment, ewi.Position, ctx)
                        : NodeCommentsNatives.Instance.AddCommentInPosition(result, ewi.Position, breakingEwiComment, ctx);
                }
                else
                {
                    result = (result is IJS || IsPythonNode(result))
                        ? AddEwiToNode(result, ewiComment, ewi.Position, ctx)
                        : NodeCommentsUtils.AddCommentInPosition(result, ewi.Position, ewiComment, Sql, ctx.ItemInstance, ctx);

                    // Only plain comments on a commented-out node comment the result out in the
                    // source builder; Python nodes are skipped.
                    if (localCtx.IsCommentedOut && !IsPythonNode(result))
                    {
                        PrettyPrinter.CommentOut(ctx.CurrentItem.SourceBuilder, result);
                    }
                }

                // The == true test also covers a null AiContextBuilder, and the output path needs
                // the producer.
                if (AiContextBuilder?.HasFix(ewi.Code) == true && OutputFilePathProducer != null)
                {
                    // The item name serves both as the fix queue's source path and as the input to
                    // GetOutputPath.
                    var filePath = ctx.CurrentItem.Source.GetItemName();
                    AiContextBuilder.AddToFixQueue(filePath, OutputFilePathProducer.GetOutputPath(filePath), ewi.Code);
                }
            }
            // Always reports a replacement, because IsApplicable guaranteed at least one EWI was
            // processed.
            return true;
        }

        // Whether the node is a Python node (NodeCommentsUtils-style partial: the test is in
        // AddEwisReplacer.Python.cs, which waits for 076_MiberiaPythonAST; without it no node is one).
        private static bool IsPythonNode(ICompound node)
        {
            bool isPython = false;
            IsPythonNode(node, ref isPython);
            return isPython;
        }

        static partial void IsPythonNode(ICompound node, ref bool isPython);

        /// <summary>
        /// Breaking-comment overload: Above inserts at the top of the node, and any other position
        /// goes through NodeCommentsNatives.
        /// </summary>
        private ICompound AddEwiToNode(ICompound result, EwiBreakingComment comment, CommentPos position, ReportPrintEwisContext context)
        {
            if (position != CommentPos.Above)
            {
                return NodeCommentsNatives.Instance.AddCommentInPosition(result, position, comment, context);
            }

            return result.InsertCommentAtTop(comment, context);
        }
        
        /// <summary>
        /// Plain-text overload: positions other than Above use the node's own AddCommentInPosition.
        /// </summary>
        private ICompound AddEwiToNode(ICompound result, string message, CommentPos position, ReportPrintEwisContext context)
        {
            if (position != CommentPos.Above)
            {
                return result.AddCommentInPosition(position, message, context);
            }

            return result.InsertCommentAtTop(message, context);
        }
    }
}
