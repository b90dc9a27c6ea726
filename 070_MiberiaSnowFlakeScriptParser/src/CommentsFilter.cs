/*
 * Pulls comment and whitespace tokens out of the scanner's stream into one list, so that the
 * parser receives only real tokens. FilterTokens consumes each run of such tokens and joins the
 * 20001 pieces with the next 20000 token into one block comment. GetAllComments exposes the list,
 * and ResetComments trims it when the parse position moves back.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Common.Collections;
using Miberia.SnowFlake.Script.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.SnowFlake.Script.Parser
{
    class CommentsFilter(SfsParser parser) : Zenletia.Common.Tools.Parser.CommentsFilter(parser, false)
    {
        /// <summary>
        /// Stays null until the first comment is added.
        /// </summary>
        ArrayList<IComment>? comments;

        public override Sequence<IComment>[]? GetAllComments()
        {
            if (comments == null || comments.Count == 0)
            {
                return null;
            }
            Sequence<IComment>? n = null;
            // Only the first of the four slots gets comments; the other three are null.
            return [comments.ToCmtSeq(0, comments.Count), n, n, n];
        }

        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            ArrayList<IComment> Comments()
            {
                return comments ??= [];
            }

            // Holds block pieces until a closing 20000 token arrives.
            List<(string str, LocationInfo loc)>? multilines = null;
            do
            {
                switch (tk.kind)
                {
                    case 20001:
                        (multilines ??= []).Add((tk.val, CreateLocationInfo(tk, out _)));
                        break;
                    case 20000:
                        // A 20000 token with no pending pieces is a one-part block.
                        if (multilines == null || multilines.Count == 0)
                        {
                            Comments().Add(CreateBlockComment([
                                (tk.val, CreateLocationInfo(tk, out _))
                            ]));
                        }
                        else
                        {
                            multilines.Add((tk.val, CreateLocationInfo(tk, out _)));
                            Comments().Add(CreateBlockComment(multilines.ToArray()));
                            // Clearing lets the next block start empty.
                            multilines.Clear();
                        }
                        break;
                    case 13:
                        {
                            var li = CreateLocationInfo(tk, out _);
                            Comments().Add(CreateLineComment(tk.val, li));
                            break;
                        }
                    case 14:
                        {
                            var li = CreateLocationInfo(tk, out _);
                            Comments().Add(new SfsWhitespace(SpecialWhitespace.NormalizeToAscii(tk.val), ref li));
                            break;
                        }
                    default:
                        // Any other kind ends the run, and true tells the caller that tk is a real
                        // token.
                        return true;
                }
            }
            while (scanner.Next(ref tk));
            // The scanner ran out while still reading comments.
            return false;
        }

        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            return SetComments(tk, comments, 0, isLast, cmt => false);
        }

        protected override void ResetComments(int offset)
        {
            if (comments == null) return;
            var i = 0;
            var n = comments.Count;
            var lt = GetLocatorToken();
            // This keeps leading comments that start before offset. It stops at the first comment
            // whose location can't be read, so that comment and all later ones are removed.
            while (i < n && comments[i].GetLocation(lt, out var lo) && lo.Offset1 < offset)
            {
                i += 1;
            }
            comments.RemoveRange(i, n - i);
        }
    }
}
