/*
 * Collects comment and special-whitespace tokens from the T-SQL scanner into one list and hands
 * them to the base comment filter. FilterTokens runs first: it consumes consecutive comment
 * tokens, joins block-comment parts into a single comment, and stops at the first real token. The
 * other overrides all read the shared list: GetAllComments exports it, SetTokenComments attaches
 * it to tokens, and ResetComments trims it back to a source offset.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Common.Collections;
using Miberia.Transact.Script.Ast;

namespace Miberia.Transact.Script.Parser
{
    class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        #region Properties
        /// <summary>
        /// Creates the list on first use, so the field stays null until a comment is actually seen.
        /// </summary>
        private ArrayList<IComment> Comments() =>
        comments ?? (comments = new ArrayList<IComment>());
        #endregion

        #region Construction and Initialization
        public CommentsFilter(TSqlScriptParser parser)
            : base(parser, false)
        { }
        #endregion

        #region Overrides
        public override Sequence<IComment>[] GetAllComments()
        {
            if (comments == null || comments.Count == 0)
            {
                return null;
            }

            Sequence<IComment> empty = null;
            // Only the first of the four slots carries comments; the other three are left null.
            return new Sequence<IComment>[] { comments.ToCmtSeq(0, comments.Count), empty, empty, empty };
        }

        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            // Holds the pieces of a block comment that the scanner delivered in parts, until the
            // closing token arrives.
            List<(string val, LocationInfo loc)> block = null;
            
            do
            {
                switch (tk.kind)
                {
                    case Tokens._BLOCKCOMMENTPART:
                        (block ??= new()).Add((tk.val, CreateLocationInfo(tk)));
                        break;
                    // For example, two part tokens followed by this token yield one comment built
                    // from three pieces.
                    case Tokens._BLOCKCOMMENT:
                        if (block == null || block.Count == 0)
                        {
                            Comments().Add(CreateBlockComment(new[] { (tk.val, CreateLocationInfo(tk)) }));
                        }
                        else
                        {
                            block.Add((tk.val, CreateLocationInfo(tk)));
                            Comments().Add(CreateBlockComment(block.ToArray()));
                            block.Clear();
                        }
                        break;
                    case Tokens.LINECOMMENT:
                        {
                            var loc = CreateLocationInfo(tk);
                            Comments().Add(CreateLineComment(tk.val, ref loc));
                            break;
                        }
                    case Tokens.SPECIALWHITESPACECOMMENT:
                        {
                            var loc = CreateLocationInfo(tk);
                            Comments().Add(new TSqlsWhiteSpace(SpecialWhitespace.NormalizeToAscii(tk.val), ref loc));
                            break;
                        }
                    default:
                        // Returns true with tk left on the first non-comment token, which the
                        // caller then parses.
                        return true;
                }
            } while (scanner.Next(ref tk));

            // The scanner ran out of tokens while it was still inside comments.
            return false;
        }

        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            if (comments != null && comments.Count > 0)
            {
                return SetComments(tk, comments, start: 0, isLast,
                    cmt => false);
            }

            return false;
        }

        protected override void ResetComments(int offset)
        {
            if (comments == null)
            {
                return;
            }

            var start = 0;
            var cnt = comments.Count;
            var token = GetLocatorToken();
            // Stops at the first comment that starts at or after the offset, or whose location
            // cannot be resolved. For example, with comments at offsets 5, 20 and 40 and an offset
            // of 30, the first two are kept and the third is removed.
            while (start < cnt &&
                comments[start].GetLocation(token, out var loc) &&
                loc.Offset1 < offset)
            {
                start++;
            }

            comments.RemoveRange(start, cnt - start);
        }
        #endregion

        #region Fields
        /// <summary>
        /// Holds comments in scan order, which ResetComments relies on.
        /// </summary>
        ArrayList<IComment> comments;
        #endregion
    }
}
