/*
 * Gathers the comment tokens that the expression scanner yields and hands them to the shared
 * comment-filter base. FilterTokens reads each run of comment tokens into one InputSection that
 * lasts as long as the filter, and stops at the first real token. SetTokenComments then attaches
 * that collected list to a token. GetAllComments returns the same list in the first of four slots.
 */
namespace Snowflake.SnowConvert.InfExpr.Parser
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Parsers.Coco;
    using Miberia.Common.Collections;
    using System;
    using System.Collections.Generic;


    public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        /// <summary>
        /// Holds every comment gathered across all calls. Nothing in this class empties it, so
        /// later calls still see earlier comments.
        /// </summary>
        private InputSection currentSection = new InputSection();

        public CommentsFilter(BaseParser parser) : base (parser, false)
        {
        }

        #region Overrides
        /// <summary>
        /// Moves tk through the scanner while it is a block or line comment, and turns each one
        /// into a comment object. For example, two line comments followed by an identifier store
        /// two comments and return true, with tk left on the IDENT token. If the scanner ends
        /// first, the method returns false.
        /// </summary>
        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            // These are local const copies because case labels need compile-time constants, and
            // the readonly fields in Tokens would not compile here.
            const int _BLOCKCOMMENT = global::Snowflake.SnowConvert.InfExpr.Parser.Tokens.BLOCKCOMMENT;
            const int _LINECOMMENT = global::Snowflake.SnowConvert.InfExpr.Parser.Tokens.LINECOMMENT;

            // Each comment kind has its own begin location, passed by ref to CreateLocationInfo.
            // Both start at default on every call.
            LocationInfo blockBegin = default, lineBegin = default;
            do
            {
                switch (tk.kind)
                {
                    // Begin i1 The block comments are matched with current tokens
                    case _BLOCKCOMMENT:
                        {
                            var blockLocation = this.CreateLocationInfo(tk, ref blockBegin, false);
                            currentSection.AddComment(CreateBlockComment(new[]
                            {
                                (tk.val, blockLocation)
                            }));
                            break;
                        }
                    
                    // End i1
                    // Begin i5 The line comments are matched with current tokens
                    case _LINECOMMENT:
                        {
                            var tokenLocation = this.CreateLocationInfo(tk, ref lineBegin, false);
                            currentSection.AddComment(CreateLineComment(tk.val, ref tokenLocation));
                            break;
                        }
                    
                    // End i5
                    default:
                        // The real token stays in tk for the caller to consume.
                        return true;
                }
            }
            while (scanner.Next(ref tk));
            
            // This is reached only when Next fails, meaning the input ended during or right after
            // a run of comments.
            return false;
        }

        /// <summary>
        /// Passes the whole collected list, starting at index 0, to the base SetComments, with a
        /// predicate that returns false for every comment. Returns false when nothing has been
        /// collected.
        /// </summary>
        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            var currentComments = currentSection.Comments;
            if (currentComments != null && currentComments.Count > 0)
            {
                return base.SetComments(tk, currentComments, 0, false, cmt => false);
            }
            return false;
        }

        public override Sequence<IComment>[] GetAllComments()
        {
            var comments = currentSection.Comments;
            // Returns null when no comment was seen. Otherwise slot 0 holds every collected
            // comment and slots 1 to 3 stay null.
            if (comments is null || comments.Count == 0)
            {
                return null;
            }
            Sequence<IComment> nullSeq = null;
            Sequence<IComment>[] ret = new Sequence<IComment>[]
            {
                comments.ToCmtSeq(0, comments.Count),
                nullSeq,
                nullSeq,
                nullSeq
            };
            return ret;
        }

        /// <summary>
        /// This always throws, so callers must not send text-store output through this filter.
        /// </summary>
        protected override void AppendComment(TokenTextStore store, IComment comment)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Makes the protected base CreateEol callable at internal visibility within this assembly.
        /// </summary>
        internal new Token CreateEol(Token prevTk)
        {
            return base.CreateEol(prevTk);
        }
        #endregion Overrides

        /// <summary>
        /// Comments stays null until the first add, so readers must null-check it, as
        /// GetAllComments and SetTokenComments do.
        /// </summary>
        protected class InputSection
        {
            public ArrayList<IComment> Comments;
            public InputSection()
            {
            }

            public void AddComment(IComment cmt)
            {
                if (this.Comments is null)
                {
                    this.Comments = new ArrayList<IComment>();
                }
                this.Comments.Add(cmt);
            }

            /// <summary>
            /// A null argument is ignored and does not allocate the list.
            /// </summary>
            public void AddComments(ArrayList<IComment> cmts)
            {
                if (!(cmts is null))
                {
                    if (this.Comments is null)
                    {
                        this.Comments = new ArrayList<IComment>();
                    }
                    this.Comments.AddRange(cmts);
                }
            }
        }
    }
}
