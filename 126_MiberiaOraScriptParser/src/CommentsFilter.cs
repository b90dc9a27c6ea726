// Added: Miberia.Ora.Script.Parser.CommentsFilter (the filter ScriptParser.CreateCommentsFilter makes) is used by
// the first commit but not held by it; written from its callers on the pattern of the other script parsers'
// filters (124's): it turns the trivia of this part's scanner into comments of the source (line comments 196,
// runs of special whitespace 197 as OrasWhitespace, the pieces of a block comment 20001 up to 20000 as one
// block comment) and hands them to the next token.
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Script.Ast;
using Miberia.Common.Collections;

namespace Miberia.Ora.Script.Parser
{
    internal class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        /// <summary>Null until the first comment or whitespace token arrives.</summary>
        private ArrayList<IComment> comments;

        public CommentsFilter(ScriptParser parser)
            : base(parser, false)
        {
        }

        /// <summary>Null when there are no comments; otherwise all of them as the first sequence.</summary>
        public override Sequence<IComment>[] GetAllComments()
        {
            if (comments == null || comments.Count == 0)
                return null;
            return new[] { comments.ToCmtSeq(0, comments.Count), null, null, null };
        }

        /// <summary>Consumes trivia tokens until a token for the parser comes (true) or the input ends (false).</summary>
        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            ArrayList<IComment> Comments() => comments ??= new ArrayList<IComment>();
            List<(string txt, LocationInfo loc)> commentBlock = null;
            do
            {
                int kind = tk.kind;
                if (kind == Tokens._BLOCKCOMMENTPART)
                {
                    commentBlock ??= new List<(string txt, LocationInfo loc)>();
                    commentBlock.Add((tk.val, CreateLocationInfo(tk, false)));
                }
                else if (kind == Tokens._BLOCKCOMMENT)
                {
                    if (commentBlock == null || commentBlock.Count == 0)
                    {
                        Comments().Add(CreateBlockComment(new[] { (tk.val, CreateLocationInfo(tk, false)) }));
                    }
                    else
                    {
                        commentBlock.Add((tk.val, CreateLocationInfo(tk, false)));
                        Comments().Add(CreateBlockComment(commentBlock.ToArray()));
                        commentBlock.Clear();
                    }
                }
                else if (kind == Tokens._LINECOMMENT)
                {
                    Comments().Add(CreateLineComment(tk.val, CreateLocationInfo(tk, false)));
                }
                else if (kind == Tokens._SPECIALWHITESPACECOMMENT)
                {
                    var loc = CreateLocationInfo(tk, false);
                    Comments().Add(new OrasWhitespace(SpecialWhitespace.NormalizeToAscii(tk.val), ref loc));
                }
                else
                {
                    return true;
                }
            }
            while (scanner.Next(ref tk));
            return false;
        }

        protected override bool SetTokenComments(Token tk, bool isLast)
            => SetComments(tk, comments, 0, isLast, static cmt => false);

        /// <summary>Drops the comments at or after <paramref name="offset"/> (for a rescan from there).</summary>
        protected override void ResetComments(int offset)
        {
            if (comments == null)
                return;
            int l = 0, r = comments.Count;
            var locatorToken = GetLocatorToken();
            while (l < r)
            {
                if (!comments[l].GetLocation(locatorToken, out var location) || location.Offset1 >= offset)
                    break;
                l++;
            }
            comments.RemoveRange(l, r - l);
        }
    }
}
