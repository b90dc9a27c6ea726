/*
 * Sits in the scanner's token stream and pulls out comment tokens, turning them into line or block
 * comment objects held in a current section. When the next real token arrives, those pending
 * comments are attached to its left side. GetAllComments hands over whatever is still pending.
 * CountLines counts lines in a text, treating CR, LF and CRLF as single breaks.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Common.Collections;

namespace Snowflake.SnowConvert.Scala.Parser
{
    public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        private readonly ScalaParser parser;
        private readonly Dictionary<Token, Sequence<IComment>[]> tokenComments = new();
        private readonly Stack<InputSection> sectionStack = new();
        /// <summary>
        /// Gathers comments read since the last real token; its list stays null until the first
        /// comment is added.
        /// </summary>
        private InputSection currentSection = new();

        internal CommentsFilter(ScalaParser parser) : base(parser, false)
        {
            this.parser = parser;
        }

        /// <summary>
        /// Exposes the base class's protected end-of-line token factory to the rest of the parser.
        /// </summary>
        internal Token CreateEol(Token prevTk)
        {
            return base.CreateEol(prevTk);
        }

        /// <summary>
        /// Wraps the given text as one line comment at tk's location and attaches it on tk's right
        /// side; the filter accepts every comment.
        /// </summary>
        internal void SetTokenRightComments(Token tk, string commts)
        {
            Miberia.Common.Collections.ArrayList<IComment> cmts = new();
            LocationInfo li = CreateLocationInfo(tk, false);
            cmts.Add(CreateLineComment(commts, ref li));
            SetComments(tk, cmts, OutputBuffer.RIGHT_SIDE, false, c => true);
        }

        /// <summary>
        /// Consumes consecutive comment tokens. It returns true with tk left on the first
        /// non-comment token, or false if the scanner runs out while still reading comments.
        /// </summary>
        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            List<(string, LocationInfo)> list = null;
            do
            {
                switch (tk.kind)
                {

                    // Pieces of a block comment build up in list until the closing BLOCKCOMMENT
                    // arrives. For example, two parts and then the close give one block comment
                    // made of three pieces.
                    case Tokens.BLOCKCOMMENTPART:
                        if (list == null)
                        {
                            list = new List<(string, LocationInfo)>();
                        }
                        list.Add((tk.val, CreateLocationInfo(tk, out _)));
                        break;

                    case Tokens.BLOCKCOMMENT:
                        // A block comment with no earlier parts becomes a one-piece block comment.
                        if (list == null || list.Count == 0)
                        {
                            currentSection.AddComment(CreateBlockComment([(tk.val, CreateLocationInfo(tk, out _))]));
                        }
                        else
                        {
                            list.Add((tk.val, CreateLocationInfo(tk, out _)));
                            currentSection.AddComment(CreateBlockComment(list.ToArray()));
                            // Cleared so the next block comment starts with no leftover pieces.
                            list.Clear();
                        }

                        break;

                    case Tokens.LINECOMMENT:
                        LocationInfo li = CreateLocationInfo(tk, out _);
                        currentSection.AddComment(CreateLineComment(tk.val, ref li));
                        break;
                    default:
                        return true;
                }
            } while (scanner.Next(ref tk));

            return false;
        }

        /// <summary>
        /// Set tokens comments.
        /// </summary>
        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            // Pending comments go on the left of tk, with a filter that accepts none; the base
            // method's result is passed back.
            var futureComments = currentSection.Comments;

            if (futureComments is { Count: > 0 })
            {
                return SetComments(tk, futureComments, OutputBuffer.LEFT_SIDE, isLast, c => false);
            }

            return false;
        }

        public override Sequence<IComment>[] GetAllComments()
        {
            var futureComments = currentSection.Comments;

            // Returns null when nothing has been collected.
            if (futureComments is not { Count: > 0 })
            {
                return null;
            }

            Sequence<IComment> s = null;
            // All pending comments go in the first slot, and the other three slots stay null.
            Sequence<IComment>[] cmts =
            [
                futureComments.ToCmtSeq(0, futureComments.Count),
                s,
                s,
                s
            ];

            return cmts;
        }

        /// <summary>
        /// Left empty, so appending a comment to the text store does nothing.
        /// </summary>
        protected override void AppendComment(Zenletia.Common.Tools.Parser.TokenTextStore store, IComment comment)
        {
        }

        /// <summary>
        /// Starts at 1, so an empty string counts as one line. A CR followed by LF is counted once,
        /// at the LF, and a CR at the very end is not counted: "a\r\nb\rc" gives 3, and "a\r" gives
        /// 1.
        /// </summary>
        internal static int CountLines(string str)
        {
            int c = 1;
            for (int i = 0, n = str.Length; i < n; i++)
            {
                switch (str[i])
                {
                    case '\n':
                        c++;
                        break;

                    case '\r':
                        var j = i + 1;
                        if (j < n && str[j] != '\n')
                        {
                            c++;
                        }
                        else
                        {
                            continue;
                        }

                        break;
                }
            }

            return c;
        }

        /// <summary>
        /// Collects comments for one stretch of input; AddComments ignores a null list.
        /// </summary>
        private class InputSection
        {
            public Miberia.Common.Collections.ArrayList<IComment> Comments;

            public void AddComment(IComment cmt)
            {
                Comments ??= new Miberia.Common.Collections.ArrayList<IComment>();
                Comments.Add(cmt);
            }

            public void AddComments(Miberia.Common.Collections.ArrayList<IComment> cmts)
            {
                if (cmts != null)
                {
                    Comments ??= new Miberia.Common.Collections.ArrayList<IComment>();
                    Comments.AddRange(cmts);
                }
            }
        }
    }
}
