/*
 * Pulls comment and whitespace tokens out of the token stream and stores each one as a node in a
 * single list that is created on first use. FilterTokens fills that list as the scanner advances.
 * SetTokenComments hands the list to the base class to attach to a token. ResetComments drops
 * entries at or past a source offset. GetAllComments exposes the list as the first of four
 * sequences.
 */
using Zenletia.Common.AST;
using Miberia.Common.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.T12Data.Script.Parser
{
    internal class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        /// <summary>
        /// Stays null until FilterTokens stores something, so every member that reads it checks for
        /// null first.
        /// </summary>
        private ArrayList<IComment> comments;

        public CommentsFilter(TdsParser parser) : base(parser, false) { }

        /// <summary>Returns all the comments as a sequence node.</summary>
        public override Sequence<IComment>[] GetAllComments()
        {
            if (comments == null || comments.Count == 0)
                return null;

            Sequence<IComment> s_comments = comments.ToCmtSeq(0, comments.Count);
            Sequence<IComment> emptySequence = null;
            // Only the first slot holds comments; the other three are always null.
            return new Sequence<IComment>[] { s_comments, emptySequence, emptySequence, emptySequence };
        }
        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            ArrayList<IComment> Comments() => comments ?? (comments = new ArrayList<IComment>());
            List<(string text, LocationInfo LocationInfo)> multilineComment = null;
            LocationInfo getLI1 = default, getLI2 = default, getLI3 = default, getLI4 = default, getLI5 = default, getLI6 = default;

            // Consumes tokens until one is neither a comment nor whitespace. It then returns true
            // with tk left on that token, or returns false once the scanner runs out.
            do
            {
                switch (tk.kind)
                {
                    //_MULTILINECOMMENTBODY_
                    case 20001:
                        // Preserve comments spanning multiple lines
                        if (multilineComment == null)
                        {
                            multilineComment = new List<(string text, LocationInfo LocationInfo)>();
                        }
                        // Body parts are buffered until the next 20000 token joins them into one
                        // block comment.
                        multilineComment.Add((tk.val, base.CreateLocationInfo(tk, ref getLI1, false)));
                        continue;
                    //_MULTILINECOMMENT_MARK_START_
                    case 20000:
                        // A 20000 token with nothing buffered becomes a block comment on its own.
                        // Otherwise it is appended after the buffered parts, and the buffer is
                        // cleared so the next group starts empty.
                        if (multilineComment == null || multilineComment.Count == 0)
                        {
                            Comments().Add(
                            CreateBlockComment(
                                new[] { (tk.val, base.CreateLocationInfo(tk, ref getLI2, false)) }));
                        }
                        else
                        {
                            multilineComment.Add((tk.val, base.CreateLocationInfo(tk, ref getLI3, false)));
                            Comments().Add(CreateBlockComment(multilineComment.ToArray()));
                            multilineComment.Clear();
                        }
                        continue;

                    //_LONG_LINE_COMMENT_
                    case 364:
                        LocationInfo isp1 = base.CreateLocationInfo(tk, ref getLI4, false);
                        // Long line comments pass 0 as the last argument, and short ones pass 1.
                        Comments().Add(CreateLineComment(tk.val, ref isp1, 0));
                        continue;

                    //_SHORT_LINE_COMMENT_
                    case 20002:
                        LocationInfo isp2 = base.CreateLocationInfo(tk, ref getLI5, false);
                        Comments().Add(CreateLineComment(tk.val, ref isp2, 1));
                        continue;

                    //_WHITESPACE_
                    case 365:
                        // Whitespace is normalized to ASCII and stored in the same list as the
                        // comments, so it keeps its place in source order.
                        Comments().Add(new TdsWhitespace(SpecialWhitespace.NormalizeToAscii(tk.val), ref base.CreateLocationInfo(tk, ref getLI6, false)));
                        continue;

                    default:
                        return true;
                }
            } while (scanner.Next(ref tk));
            return false;
        }
        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            if (this.comments != null && this.comments.Count > 0)
            {
                return base.SetComments(tk, this.comments, 0, isLast, delegate (IComment cmt) { return false; });
            }
            return false;
        }
        protected override void ResetComments(int offset)
        {
            if (comments == null) return;

            int lo = 0, hi = comments.Count;
            AstLocatorToken locator = this.GetLocatorToken();

            Location position = new Location();
            // Keeps the leading run of comments that start before offset, relying on FilterTokens
            // having appended them in source order. The loop stops at the first comment at or past
            // offset, or at one whose location can't be read, and everything from there on is
            // removed. Example: comments starting at 5, 12 and 30 with offset 20 give lo = 2, so
            // only the last one is removed.
            while (lo < hi && comments[lo].GetLocation(locator, ref position) && position.Offset1 < offset)
                lo++;

            this.comments.RemoveRange(lo, hi - lo);
        }

        private ArrayList<IComment> CommentsOrInit() { return this.comments ?? (this.comments = new ArrayList<IComment>()); }
    }
}
