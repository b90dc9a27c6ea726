/*
 * Attaches comments to syntax-tree nodes at the above, left, right and below positions, and turns
 * statements into commented-out text marked with an EWI decoration. Many entry points first drop
 * text for which EwiProcessor.EwiMustBeRemoved is true, or text that is blank. They then add the
 * comment either through node.ApplyToComments or through the shared Natives.AddCommentInPosition.
 * They return the resulting node, so callers must keep the returned value rather than the node
 * they passed in. Dictionaries keyed by CommentPos pass through TranscribeComments, which has a
 * Python hook, and through GetFlatComments, which needs all four keys. The commenting-out helpers
 * cut a node's own comments, print or wrap the node, hang it on an empty query and put the EWI
 * above it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;

using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Class for adding comments to a node.
    /// </summary>
    public static partial class NodeCommentsUtils
    {
        /// <summary>
        /// Shared singleton that both TranscribeComments and the string overloads of
        /// AddCommentInPosition use to place one comment object at a given position.
        /// </summary>
        public static NodeCommentsNatives Natives => NodeCommentsNatives.Instance;

        /// <summary>
        /// Adds the given original comments to the node in their positions.
        /// </summary>
        /// <typeparam name="T">Node type</typeparam>
        /// <param name="node">Node to comment</param>
        public static T AddOriginalComments<T>(this T node, Dictionary<CommentPos, List<IComment>> comments, ICopyTrackerTokenSource context = default(ICopyTrackerTokenSource)) where T : class, IAst
        {
            // A dictionary that has keys but only empty lists still passes this check; in that
            // case TranscribeComments simply loops over nothing.
            if (comments == null || !comments.Any())
            {
                return node;
            }

            node = TranscribeComments(node, comments, context);
            return node;
        }

        /// <summary>
        /// Adds the original comments above, left, right and below the node.
        /// </summary>
        /// <typeparam name="T">Node type</typeparam>
        /// <param name="node">Node to comment</param>
        public static void AddOriginalComments<T>(ref T node, List<IComment> above = null, List<IComment> left = null, List<IComment> right = null, List<IComment> below = null, ToSnowContext context = null) where T : class, IAst
        {
            // All four positions are always present, with null arguments replaced by empty lists,
            // so the dictionary also meets the every-key requirement of GetFlatComments.
            var comments = new Dictionary<CommentPos, List<IComment>>
            {
                {CommentPos.Above, above ?? new List<IComment>()},
                {CommentPos.Left, left ?? new List<IComment>()},
                {CommentPos.Right, right ?? new List<IComment>()},
                {CommentPos.Below, below ?? new List<IComment>()}
            };

            // The node returned by the extension overload is written back through ref, so the
            // caller's variable ends up holding the commented node.
            node = AddOriginalComments(node, comments, context);
        }

        public static T ApplyBlockCommentToNodeAbove<T>(
            string nodePrinted,
            T node,
            string message = "",
            bool atBegin = false,
            bool isBlockComment = true)
            where T : class, ICompound
        {
            // The message is checked before anything else, so a message flagged for removal also
            // stops the printed node text from being added.
            if (EwiProcessor.EwiMustBeRemoved(message))
            {
                return node;
            }

            if (string.IsNullOrEmpty(nodePrinted))
            {
                return node;
            }

            // Blank lines are dropped by RemoveEmptyEntries, so each remaining line becomes its
            // own comment rather than one multi-line comment.
            var comments = new List<string>(message.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries));
            var lines = new List<string>(nodePrinted.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries));

            if (!string.IsNullOrEmpty(message))
            {
                // Message lines are applied before the node lines. With atBegin false and message
                // "A\nB" over printed "x\ny", the above list ends with A, B, x, y. With atBegin
                // true, each line is inserted at index 0, giving y, x, B, A ahead of the existing
                // comments.
                ApplyCommentsToMultipleLines(ref node, comments, atBegin, isBlockComment);
            }

            ApplyCommentsToMultipleLines(ref node, lines, atBegin, isBlockComment);

            return node;
        }

        public static List<IComment> ExtractFlatCommentsFromNode<T>(
            ref T node,
            List<IComment> extractedComments,
            IDecorable decorable = null) where T : Compound
        {
            // Every comment, embedded ones included, is cut off the node through ref, so the
            // caller's node is left without comments. The four positions are then merged in enum
            // order.
            var comments = GetFlatComments(
                CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All, false, null));
            // The caller's list is extended in place and returned as the same instance, so it can
            // gather comments from several nodes.
            extractedComments.AddRange(comments);
            return extractedComments;
        }

        public static T ApplyBlockCommentToSqlNodeAbove<T>(
            IList<string> comments,
            T node,
            string message = "",
            bool atBegin = false)
            where T : class, ICompound
        {

            if (EwiProcessor.EwiMustBeRemoved(message))
            {
                return node;
            }

            // The message comment goes in first, and then each code string becomes its own block
            // comment. When atBegin is true, every insertion lands at index 0, so the final order
            // is reversed, with the last code string on top.
            if (!string.IsNullOrEmpty(message))
            {
                node = ApplyBlockCommentToSqlNodeAbove(message, node, atBegin);
            }

            foreach (var code in comments)
            {
                // Entries that are blank or flagged for removal are skipped one by one; they do
                // not stop the remaining entries.
                if (EwiProcessor.EwiMustBeRemoved(code)
                    || string.IsNullOrWhiteSpace(code))
                {
                    continue;
                }

                node = ApplyBlockCommentToSqlNodeAbove(code, node, atBegin);
            }

            return node;
        }

        public static T ApplyBlockCommentToSqlNodeBelow<T>(
            IList<string> comments,
            T node,
            string message = "",
            ToSnowContext context = null)
            where T : class, ICompound
        {
            if (EwiProcessor.EwiMustBeRemoved(message))
            {
                return node;
            }

            if (!string.IsNullOrEmpty(message))
            {
                // The fourth ApplyToComments argument edits the below list. Below comments are
                // always appended, so they follow any existing ones in the given order: message
                // first, then each code string.
                node = node.ApplyToComments(null, null, null, belowComments => belowComments.Add(SqlEmit.Instance.BlockComment(message)), context: context);
            }

            foreach (var code in comments)
            {
                if (EwiProcessor.EwiMustBeRemoved(code)
                    || string.IsNullOrWhiteSpace(code))
                {
                    continue;
                }

                node = node.ApplyToComments(
                    null,
                    null,
                    null,
                    belowComments => belowComments.Add(SqlEmit.Instance.BlockComment(code)),
                    context: context);
            }

            return node;
        }

        public static T ApplyBlockCommentToSqlNodeLeft<T>(
            string comment,
            T node,
            ToSnowContext context = null)
            where T : class, ICompound
        {
            if (EwiProcessor.EwiMustBeRemoved(comment))
            {
                return node;
            }

            if (!string.IsNullOrWhiteSpace(comment))
            {
                // Only the left list is edited; the null first argument leaves the above comments
                // untouched.
                node = node.ApplyToComments(
                    null,
                    leftComments => leftComments.Add(SqlEmit.Instance.BlockComment(comment)),
                    context: context);
            }

            return node;
        }

        public static T ApplyBlockCommentToSqlNodeRight<T>(
            this T node,
            string comment,
            ToSnowContext context = null)
            where T : class, ICompound
        {
            if (EwiProcessor.EwiMustBeRemoved(comment))
            {
                return node;
            }

            if (!string.IsNullOrWhiteSpace(comment))
            {
                // The third ApplyToComments argument is the right list. Being an extension method,
                // this can be chained straight after building a node.
                node = node.ApplyToComments(
                    null,
                    null,
                    rightComments => rightComments.Add(SqlEmit.Instance.BlockComment(comment)),
                    context: context);
            }

            return node;
        }

        public static T CommentAsJs<T>(
            List<IComment> comments,
            T node,
            ToSnowContext context = null) where T : class, IJSProgramElement
        {
            // A null list leaves the node unchanged; an empty list still calls ApplyToComments but
            // adds nothing.
            if (comments != null)
            {
                node = node.ApplyToComments(
                    aboveComments =>
                    {
                        TransformToJsComments(comments, aboveComments);
                    },
                    context: context);
            }
            return node;
        }

        public static T CommentAsJsDictionary<T>(
            Dictionary<CommentPos, List<IComment>> comments,
            T node,
            ToSnowContext context = null) where T : class, IJSProgramElement
        {
            if (comments != null)
            {
                // The lambda always writes to the above list, so comments under every key,
                // including left, right and below, end up above the JavaScript node.
                // ApplyToComments runs once per dictionary entry.
                foreach (var commentsInPosition in comments)
                {
                    node = node.ApplyToComments(
                        aboveComments =>
                        {
                            TransformToJsComments(commentsInPosition.Value, aboveComments);
                        },
                        context: context);
                }
            }
            return node;
        }

        public static string NormalizeSpaces(string code)
        {
            var regex = new Regex("[ ]{2,}", RegexOptions.Compiled);

            // Tabs and the platform newline become spaces, runs of two or more spaces collapse to
            // one, and then spaces beside parentheses are removed. For example, "f (\ta , b )"
            // becomes "f(a , b)"; the space before the comma is kept.
            return regex.Replace(code.Replace('\t', ' ').Replace(Environment.NewLine, " "), " ").Replace(") ", ")")
                .Replace("( ", "(").Replace(" )", ")").Replace(" (", "(");
        }

        public static string ObtainSqlNodeToComment(ICompound node, AstLocatorToken locator)
        {
            // The printing is handed to CommonUtils, with the locator identifying the current file
            // for the printer.
            return CommonUtils.PrettyPrintBlockCommentAware(node, locator);
        }

        public static T TranscribeComments<T>(T node, Dictionary<CommentPos, List<IComment>> comments, ICopyTrackerTokenSource context = null) where T : class, IAst
        {
            foreach (var positionComment in comments)
            {
                foreach (var comment in positionComment.Value)
                {
                    // For Python nodes, a block comment becomes one line comment per line
                    // (TranscribePythonComment, in NodeCommentsUtils.Python.cs).
                    bool handled = false;
                    // The hook can take over a comment. When it sets handled, the native insertion
                    // below is skipped for that comment only, and the loop goes on with the next
                    // one.
                    TranscribePythonComment(ref node, comment, ref handled);
                    if (handled)
                    {
                        continue;
                    }

                    // Comments are added one at a time, in dictionary order and then list order,
                    // with each call working on the node returned by the previous call.
                    node = Natives.AddCommentInPosition(node, positionComment.Key, comment, context);
                }
            }

            return node;
        }

        static partial void TranscribePythonComment<T>(ref T node, IComment comment, ref bool handled) where T : class, IAst;

        /// <summary>
        /// Puts <paramref name="comment"/> (e.g. an EWI text from ProcessEWI) above the token <paramref name="node"/> and
        /// returns the token. (Added: IdentifierConverter uses it and this class lacked it.)
        /// </summary>
        public static TNode AppendCommentAboveNode<TNode>(string comment, TNode node) where TNode : class, IAtom
        {
            // Nodes that are not an Atom, and empty text, leave the node as it was.
            if (string.IsNullOrEmpty(comment) || node is not Atom atom)
            {
                return node;
            }

            IComment toAdd = comment.StartsWith("--", StringComparison.Ordinal)
                ? new LineComment(comment)
                : new BlockComment(comment.StartsWith("/*", StringComparison.Ordinal) ? comment : "/*" + comment + "*/");
            atom.ApplyToComments(above => above.Add(toAdd));
            return node;
        }

        public static void AddCommentsViaBuilder<TCompound>(CompoundBuilder<TCompound> builder, string comment, CommentPos commentPos, LanguageServices services)
            where TCompound : class, ICompound
        {
            if (string.IsNullOrWhiteSpace(comment))
            {
                return;
            }

            // Only Above and Below reach the builder; Left, Right and any other position are
            // ignored without an error.
            switch (commentPos)
            {
                case CommentPos.Above:
                    builder.AddCommentsAbove(services, comment);
                    break;

                case CommentPos.Below:
                    builder.AddCommentsBelow(services, comment);
                    break;
                default:
                    break;
            }
        }

        public static T AddCommentInPosition<T>(
            this T node,
            CommentPos commentPos,
            string comment,
            SqlEmit emit,
            IDecorable decorable,
            ToSnowContext context = null)
            where T : class, ICompound
        {
            if (EwiProcessor.EwiMustBeRemoved(comment))
            {
                return node;
            }

            if (!string.IsNullOrWhiteSpace(comment))
            {
                // Above uses a line comment, and every other position uses a block comment, both
                // created through the emit that was passed in. The decorable parameter does not
                // take part in this choice.
                Comment commentStatement = commentPos != CommentPos.Above ?
                    emit.BlockComment(comment) :
                    emit.LineComment(comment);

                node = Natives.AddCommentInPosition(node, commentPos, commentStatement, context);
            }

            return node;
        }

        public static T AddCommentInPosition<T>(
            this T node,
            CommentPos commentPos,
            string comment,
            ToSnowContext context = null,
            bool asLineComment = false)
            where T : class, ICompound
        {
            if (EwiProcessor.EwiMustBeRemoved(comment)
                || string.IsNullOrWhiteSpace(comment))
            {
                return node;
            }

            // A line comment is used above the node, or anywhere when asLineComment is set. Only
            // the line form goes through CheckAsteriskComment; the block form keeps the raw text.
            bool useLineComment = commentPos == CommentPos.Above || asLineComment;
            if (useLineComment)
            {
                comment = CommentUtils.CheckAsteriskComment(comment);
            }

            Comment commentStatement = !useLineComment ?
                BlockComment.Emit(node.Services, comment) :
                LineComment.Emit(comment, node.Services);

            node = Natives.AddCommentInPosition(node, commentPos, commentStatement, context);

            return node;
        }

        public static T InsertCommentAtTop<T>(this T node, string comment, ToSnowContext context)
            where T : class, ICompound
        {
            if (
                EwiProcessor.EwiMustBeRemoved(comment)
                || string.IsNullOrWhiteSpace(comment)
            )
            {
                return node;
            }
            comment = CommentUtils.CheckAsteriskComment(comment);
            var commentLine = LineComment.Emit(comment, node.Services);
            // Insert(0) puts the comment ahead of every existing above comment, as opposed to the
            // appending overloads.
            return node.ApplyToComments(
                aboveList => aboveList.Insert(0, commentLine),
                context: context);
        }

        public static T InsertCommentAtTop<T>(this T node, EwiBreakingComment comment, ToSnowContext context)
            where T : class, ICompound
        {

            // The EWI comment object is inserted as it is, with no conversion; only its Text is
            // checked for removal.
            if (EwiProcessor.EwiMustBeRemoved(comment.Text))
            {
                return node;
            }

            return node.ApplyToComments(
                aboveList => aboveList.Insert(0, comment),
                context: context);
        }

        public static List<IComment> GetFlatComments(Dictionary<CommentPos, List<IComment>> comments)
        {
            var merged = new List<IComment>();
            // Every CommentPos value is indexed directly, so the dictionary must hold a key for
            // each position or a KeyNotFoundException is thrown. The merged order follows the
            // enum's declaration order, not the dictionary's order.
            // Distinct: the enum holds aliases of its four places (framework stand-in), which GetValues repeats.
            foreach (CommentPos position in Enum.GetValues(typeof(CommentPos)).Cast<CommentPos>().Distinct())
            {
                // Empty lists are skipped, so a position with no comments adds nothing to the
                // merged result.
                if (comments[position].Count > 0)
                {
                    merged.AddRange(comments[position]);
                }
            }

            return merged;
        }

        public static ISqlStatement CommentOutSqlNodeWithEwiAsQuery(
            this Compound node,
            IAst originalNode,
            IAssessmentContext ctx,
            IssueName issueName,
            params string[] ewiArgs)
        {
            // Comments are cut before the node is wrapped, so the wrapped node carries none of its
            // own. They are kept as real comments on the empty query.
            var commentsStore = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All, false, null);
            var commentedNode = CommentedNode.Create(node);
            // The commented-out node goes after the original below comments, so comments that were
            // above, left or right of the node come first when flattened into the query.
            commentsStore[CommentPos.Below].Add(commentedNode);

            var result = SfEmit.Instance
                .EmptyQuery()
                .AddOriginalComments(commentsStore);

            // The EWI is placed above the empty query, while originalNode is passed as its source
            // node.
            ctx.EwiManager.AddEwiDecoration(result, originalNode, ctx,
                issueName, CommentPos.Above, ewiArgs);
            return result;
        }

        public static SqlCompound CommentOutSqlNodeWithEwi(
            this SqlCompound node,
            Compound originalNode,
            IAssessmentContext ctx,
            IssueName issueName,
            params string[] ewiArgs)
        {
            // The node itself is printed as a comment (its type kept for the callers), the EWI above it.
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node);

            // The EWI is added after the node has been commented out, so it stays above the
            // commented text.
            ctx.EwiManager.AddEwiDecoration(node, originalNode, ctx,
                issueName, CommentPos.Above, ewiArgs);

            return node;
        }

        public static ISqlStatement CommentOutSqlNodeWithEwiAsQueryInTransformer(
            this ICompound node,
            IAssessmentContext ctx,
            IssueName issueName,
            params string[] ewiArgs)
        {
            var emptyQueryComments = new Comments();
            // Only a Compound can have its comments cut and moved to the empty query. Any other
            // ICompound keeps its comments and is printed with them, and the empty query starts
            // with no comments.
            if (node is Compound n)
            {
                var cutComments = CommentUtils.CutNodeComments(ref n, EmbeddedCommentsBehavior.All, false, null);
                node = n;
                emptyQueryComments = CommentUtils.ToCommentsStruct(cutComments);
            }

            // The node is printed after its comments were cut, so they do not show up twice in the
            // commented code.
            var code = CommonUtils.PrettyPrintBlockCommentAware(node, ctx.CurrentFileLocator);
            var result = ApplyBlockCommentToSqlNodeAbove(
                new List<string> { code },
                SfEmit.Instance.EmptyQuery(emptyQueryComments));
            ctx.EwiManager.AddEwiDecoration(result, node, ctx,
                issueName, CommentPos.Above, ewiArgs);
            return result;
        }

        public static T AppendCommentedCompoundWithEwiToNode<T>(this T node, ICompound compound, string ewiMessage, ToSnowContext ctx, CommentPos commentPos = CommentPos.Below) where T : class, ICompound
        {
            // The compound is printed once, and the whole text becomes one comment on node, not
            // one comment per line.
            var statementText = CommonUtils.PrettyPrint(
                compound,
                ctx.CurrentFileLocator,
                true,
                false,
                ctx.ItemInstance);

            // This goes through the emit overload, so the default Below position gives a block
            // comment, while Above would give a line comment.
            node = node.AddCommentInPosition(commentPos, statementText, SqlEmit.Instance, ctx.ItemInstance, ctx);
            // The StatementCommentedIssue EWI is always put above the receiving node, wherever the
            // printed statement was placed.
            ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.StatementCommentedIssue, CommentPos.Above, ewiMessage);

            return node;
        }

        private static void ProcessBlockComment(Sequence.Builder<IComment> aboveComments, JSEmit js, BlockComment block)
        {
            // All lines of the source block go into one JavaScript block comment after the
            // asterisk check, so line breaks are kept.
            var lines = block.Lines.ToArray();
            aboveComments.Add(js.BlockComment(CommentUtils.CheckAsteriskComment(lines)));
        }

        private static void ProcessLineComment(Sequence.Builder<IComment> aboveComments, JSEmit js, LineComment line)
        {
            var text = line.Text;
            // Line comments whose text is blank are dropped instead of being turned into empty
            // JavaScript comments.
            if (!string.IsNullOrWhiteSpace(text))
            {
                aboveComments.Add(js.LineComment(CommentUtils.CheckAsteriskComment(text)));
            }
        }

        private static void TransformToJsComments(List<IComment> comments, Sequence.Builder<IComment> aboveComments)
        {
            JSEmit js = JSEmit.Instance;

            foreach (var comment in comments)
            {
                // Only line and block comments are converted; a comment of any other type is left
                // out of the JavaScript output.
                switch (comment)
                {
                    case LineComment line:
                        ProcessLineComment(aboveComments, js, line);
                        break;
                    case BlockComment block:
                        ProcessBlockComment(aboveComments, js, block);
                        break;
                }
            }
        }

        private static void ApplyCommentsToMultipleLines<T>(ref T node, List<string> lines, bool atBegin, bool isBlockComment, ToSnowContext context = null) where T : class, ICompound
        {
            // The services are read once from the incoming node and reused for every line, even
            // though node is replaced on each pass.
            LanguageServices services = node.Services;
            foreach (var line in lines)
            {
                // Each line causes a separate ApplyToComments call, which yields a new node value
                // every time, and the next line is applied to that value.
                node = node.ApplyToComments(
                    aboveComments =>
                    {
                        if (atBegin)
                        {
                            aboveComments.Insert(0, GetsBlockOrLineComment(line, isBlockComment, services));
                        }
                        else
                        {
                            aboveComments.Add(GetsBlockOrLineComment(line, isBlockComment, services));
                        }
                    }, context: context);
            }

        }

        private static Comment GetsBlockOrLineComment(string code, bool isBlockComment, LanguageServices services)
        {
            // The block form keeps the text as given, while the line form first goes through
            // CheckAsteriskComment.
            return isBlockComment ? BlockComment.Emit(services, code) : LineComment.Emit(CommentUtils.CheckAsteriskComment(code), services);
        }

        private static void AddComment(Sequence.Builder<IComment> comments, string code, bool atBegin = false, bool useLineComment = false)
        {
            // Line comments are trimmed, but block comments keep their surrounding whitespace.
            // atBegin then chooses between appending and inserting at index 0.
            Comment comment = !useLineComment ? SqlEmit.Instance.BlockComment(code) : SqlEmit.Instance.LineComment(code.Trim());

            if (!atBegin)
            {
                comments.Add(comment);
            }
            else
            {
                comments.Insert(0, comment);
            }
        }

        private static T AppendCommentAboveCompoundNode<T>(
            string comment,
            T node,
            Func<string, IComment> lineCommentToEmit,
            ICopyTrackerTokenSource copyTrackerTokenSource = default)
            where T : class, ICompound
        {
            if (!string.IsNullOrWhiteSpace(comment))
            {
                // Inserting at index 0 puts the new comment above all existing ones; the
                // copy-tracker source is passed on to ApplyToComments.
                node = node.ApplyToComments(
                    aboveComments => aboveComments.Insert(0, lineCommentToEmit(comment)),
                    context: copyTrackerTokenSource);
            }

            return node;
        }

        private static T AppendCommentAboveAtomNode<T>(string comment, T node, Func<string, IComment> lineCommentToEmit)
            where T : Atom
        {
            if (!string.IsNullOrWhiteSpace(comment))
            {
                // All four lists are read so that SetComments can write the left, right and below
                // comments back unchanged while only the above list is replaced.
                node.GetComments(
                    out Sequence<IComment> aboveComments,
                    out Sequence<IComment> leftComments,
                    out Sequence<IComment> rightComments,
                    out Sequence<IComment> belowComments);

                var newAboveComments = new List<IComment>() ?? aboveComments.ToList();
                newAboveComments.Add(lineCommentToEmit(comment));
                node = CommentsManager.SetComments(node,
                    newAboveComments,
                    leftComments,
                    rightComments,
                    belowComments);
            }

            return node;
        }

        private static T ApplyBlockCommentToSqlNodeAbove<T>(string comment, T node, bool atBegin = false, ToSnowContext context = null)
            where T : class, ICompound
        {
            // This is the single-comment core behind the list overload. Each call adds one block
            // comment, appended at the end or inserted at index 0.
            return
                node
                    .ApplyToComments(aboveComments =>
                        {
                            if (!atBegin)
                            {
                                aboveComments.Add(SqlEmit.Instance.BlockComment(comment));
                            }
                            else
                            {
                                aboveComments.Insert(0, SqlEmit.Instance.BlockComment(comment));
                            }
                        },
                        context: context);
        }

    }
}
