// Added: the comments filter of the Netezza script parser (NzsParser, not in the first commit), taken over
// from the BigQuery script parser's (198) for the trivia kinds of the Ansi script scanner (124) that NzsParser
// uses: 28 a line comment, 29 a run of special whitespace, 20001/20000 the pieces of a block comment.
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using Miberia.Common.Collections;

namespace Miberia.Netezza.Script.Parser
{
    public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        /// <summary>
        /// Null until the first comment or whitespace token arrives.
        /// </summary>
        private ArrayList<IComment> comments;

        public CommentsFilter(NzsParser parser)
            : base(parser, false)
        {
        }

        /// <summary>
        /// Returns null when there are no comments; otherwise all collected comments become the
        /// first sequence, and the other three slots stay null.
        /// </summary>
        public override Sequence<IComment>[] GetAllComments()
        {
            if (comments == null || comments.Count == 0)
            {
                return null;
            }

            Sequence<IComment> 
                innerComments = null, 
                trailingComments = null, extraComments = null;
            {
                return new[]
                {
                    comments.ToCmtSeq(0, comments.Count),
                    innerComments,
                    trailingComments,
                    extraComments,
                };
            }
        }

        /// <summary>
        /// Consumes comment and whitespace tokens until a real token shows up. Returning true hands
        /// that token to the parser; false means the input ended on trivia.
        /// </summary>
        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            ArrayList<IComment> Comments() => comments ??= new ArrayList<IComment>();
            List<(string txt, LocationInfo loc)> commentBlock = null;

            {
                do
                {
                    var tkKind = tk.kind;
                    switch (tkKind)
                    {
                        // Pieces of a block comment pile up until the closing piece (20000)
                        // arrives; then they are stored as one comment.
                        case 20001:
                            commentBlock ??= new List<(string txt, LocationInfo loc)>();
                            commentBlock.Add((tk.val, CreateLocationInfo(tk, false)));
                            break;
                        case 20000:
                            if (commentBlock == null || commentBlock.Count == 0)
                            {
                                Comments().Add(CreateBlockComment(new[] { (tk.val, CreateLocationInfo(tk, false)) }));
                                break;
                            }
                            commentBlock.Add((tk.val, CreateLocationInfo(tk, false)));
                            Comments().Add(CreateBlockComment(commentBlock.ToArray()));
                            commentBlock.Clear();
                            break;
                        case 28:
                            var loc = CreateLocationInfo(tk, false);
                            Comments().Add(CreateLineComment(tk.val, loc));
                            break;
                        case 29:
                            // A run of special whitespace separates tokens like a space; the script
                            // language has no whitespace node to keep it in.
                            break;
                        default:
                            return true;
                    }
                }
                while (scanner.Next(ref tk));

                return false;
            }
        }

        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            return SetComments(
                tk, comments,
                0, isLast,
                static cmt => false);
        }

        /// <summary>
        /// Comments are never written back to a token text store here.
        /// </summary>
        protected override void AppendComment(TokenTextStore store, IComment comment)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Comments at or after the offset, or whose location cannot be resolved, are dropped from
        /// the first such one to the end, keeping the earlier prefix for re-scanning.
        /// </summary>
        protected override void ResetComments(int offset)
        {
            if (comments == null)
            {
                return;
            }

            int l = 0, r = comments.Count;
            var locatorToken = GetLocatorToken();
            while (l < r)
            {
                if (!comments[l].GetLocation(locatorToken, out var location) || location.Offset1 >= offset)
                {
                    break;
                }

                l++;
            }
            comments.RemoveRange(l, r - l);
        }
    }
}
