using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Common.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.SnowMapGrammar.Parser
{
    /// <summary>
    /// Comments filter for the mapping grammar parser.
    /// </summary>
    public class SMapCommentsFilter : CommentsFilter
    {
        /// <summary>
        /// Holds a list of comments.
        /// </summary>
        class InputSection
        {
            /// <summary>
            /// Adds a comment to the comments list
            /// </summary>
            public void AddComment(IComment cmt)
            {
                // The list is created lazily, so Comments stays null until the first comment
                // arrives and readers must check for null.
                if (this.Comments == null)
                {
                    this.Comments = new ArrayList<IComment>();
                }
                this.Comments.Add(cmt);
            }
            /// <summary>
            /// Adds a list of comments to the comments list
            /// </summary>
            public void AddComments(ArrayList<IComment> cmts)
            {
                // A null list is ignored and leaves Comments untouched, even if it is still null.
                if (cmts != null)
                {
                    if (this.Comments == null)
                    {
                        this.Comments = new ArrayList<IComment>();
                    }
                    this.Comments.AddRange(cmts);
                }
            }
            /// <summary>
            /// Holds the comments extracted from the parser.
            /// </summary>
            public ArrayList<IComment> Comments;
        }

        //Holds the comments for the current section.
        InputSection currentSection = new InputSection();

        /// <summary>
        /// Empty constructor
        /// </summary>
        /// <param name="parser"></param>
        /// <param name="requiresEolToken"></param>
        public SMapCommentsFilter(BaseParser parser, bool requiresEolToken = false) : base(parser, requiresEolToken)
        {
        }

        /// <summary>
        /// Filters the tokens and extracts the comments.
        /// We need to concatenate all the block comments together and then get them as a whole for the same input element.
        /// </summary>
        /// <param name="tk"></param>
        /// <param name="scanner"></param>
        /// <returns></returns>
        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            List<(string, LocationInfo)> _cmt = null;
            LocationInfo loc2;
            do
            {
                switch (tk.kind)
                {
                    // Part tokens are only buffered here; they become a comment once the closing
                    // 20000 token arrives, so a run of parts with no closing token is never added
                    // to the section.
                    case 20001: // block comment part
                        if (_cmt == null)
                        {
                            _cmt = new List<(string, LocationInfo)>();
                        }
                        _cmt.Add((tk.val, this.CreateLocationInfo(tk, out loc2)));
                        break;
                    case 20000:// <#....#> Block comment
                        // When parts are pending, this token closes them and all pieces go into
                        // one block comment; otherwise it stands alone as a single-piece block
                        // comment.
                        if (_cmt != null && _cmt.Count != 0)
                        {
                            _cmt.Add((tk.val, this.CreateLocationInfo(tk, out loc2)));
                            currentSection.AddComment(CreateBlockComment(_cmt.ToArray()));
                            // Clearing rather than nulling keeps the buffer for the next run, and
                            // the Count check above then treats an emptied buffer like a fresh
                            // one.
                            _cmt.Clear();
                        }
                        else
                        {
                            currentSection.AddComment(CreateBlockComment(new (string, LocationInfo)[]{ (tk.val, this.CreateLocationInfo(tk, out loc2)) }));
                        }
                        break;
                    case 20002: // comment to end of line
                        LocationInfo location = this.CreateLocationInfo(tk, out loc2);
                        currentSection.AddComment(CreateLineComment(tk.val, ref location));
                        break;
                    // The first non-comment token is left in tk and true is returned so the caller
                    // handles it as a real token.
                    default:
                        return true;
                }
            } while (scanner.Next(ref tk));
            // Reached only when the scanner runs out while still on comment tokens.
            return false;
        }

        /// <summary>
        /// Sets the comments to the tok
        /// </summary>
        /// <param name="tk"></param>
        /// <param name="isLast"></param>
        /// <returns></returns>
        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            var comments = currentSection.Comments;
            if(comments is not null && comments.Count > 0)
            {
                // All comments of the current section are passed from index 0, and the predicate
                // rejects none of them.
                return base.SetComments(tk, comments, 0, isLast, (cmt) => false);
            }
            return false;

        }

        /// <summary>
        /// Returns the last comments found.
        /// </summary>
        /// <returns></returns>
        public override Sequence<IComment>[] GetAllComments()
        {
            var comments = currentSection.Comments;
            if(comments is null || comments.Count == 0)
            {
                // Callers get null, not an empty array, when no comment was collected.
                return null;
            }
            Sequence<IComment> seq = null;
            // Only the first slot holds comments, covering the whole list from 0 to Count; the
            // other three slots stay null.
            Sequence<IComment>[] array = new Sequence<IComment>[] {
            comments.ToCmtSeq(0, comments.Count),
            seq,
            seq,
            seq
            };
            
            return array;
        }

        /// <summary>
        /// Append the comments to the store.
        /// </summary>
        /// <param name="store"></param>
        /// <param name="comment"></param>
        protected override void AppendComment(TokenTextStore store, IComment comment)
        {
            throw new NotSupportedException();
        }
    }
}
