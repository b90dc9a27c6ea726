/*
 * Gathers Python comment tokens into one section so the shared comment machinery can use them.
 * FilterTokens runs first and turns each run of comment tokens into line comments stored on
 * currentSection. SetTokenComments then attaches the whole list to a token, and GetAllComments
 * returns the same list in the first slot of a four-slot array.
 */
using System;
using System.Linq;
using System.Collections;
using Miberia.Common.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.Parser
{
    public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        /// <summary>
        /// Comments stays null until the first AddComment, so callers treat null and empty alike as
        /// no comments.
        /// </summary>
        private class InputSection
        {
            //states the section must track
            public ArrayList<IComment> Comments;

            public void AddComment(IComment cmt)
            {
                if (Comments == null)
                {
                    Comments = new ArrayList<IComment>();
                }
                Comments.Add(cmt);
            }

        }

        InputSection currentSection = new InputSection();

        internal CommentsFilter(PythonParser parser)
            : base(parser, false)
        {
        }

        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            // Consumes consecutive tokens of kind 20002 as comments; returns true once another
            // kind is reached, leaving tk on it, and false only when the scanner runs out.
            do
            {
                if (tk.kind != 20002)
                    return true;

                LocationInfo cloc;
                LocationInfo tkLoc = CreateLocationInfo(tk, out cloc);

                currentSection.AddComment(CreateLineComment(tk.val, ref tkLoc, 0));
            }
            while (scanner.Next(ref tk));

            return false;
        }

        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            var comments = currentSection.Comments;
            if (comments?.Count > 0)
            {
                // The whole list is passed from index 0, and the lambda answers false for every
                // comment.
                return SetComments(tk, comments, 0, isLast, cmt => false);
            }

            return false;
        }

        public override Sequence<IComment>[] GetAllComments()
        {
            var comments = currentSection.Comments;
            if (comments == null || comments.Count == 0)
                return null;
            Sequence<IComment> empty = null;
            // Only slot 0 holds comments; slots 1 to 3 stay null.
            Sequence<IComment>[] res = new Sequence<IComment>[4];
            res[0] = comments.ToCmtSeq(0, comments.Count);
            res[1] = empty;
            res[2] = empty;
            res[3] = empty;
            return res;
        }

        protected override void AppendComment(TokenTextStore store, IComment comment)
        {
        }
    }
}
