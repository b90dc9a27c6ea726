/*
 * Collects the comments and special whitespace that the scanner produces, so that the parser only
 * sees code tokens. FilterTokens consumes comment tokens into a lazily created list until it
 * reaches a non-comment token. A block comment that arrives as several tokens is rebuilt into one
 * comment. GetAllComments and SetTokenComments read that list, and ResetComments trims it back
 * when the parser rewinds to an earlier offset.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.Hv.Script.Ast;
using System.Collections.Generic;
using Miberia.Common.Collections;

namespace Miberia.Hv.Script.Parser;

internal class CommentsFilter(HvsParser parser) : Zenletia.Common.Tools.Parser.CommentsFilter(parser, false)
{
    /// <summary>
    /// Token kinds that the switch below collects as pieces of one block comment, finished by the
    /// matching end kind.
    /// </summary>
    private const int BlockCommentPart = 20001;
    private const int BlockCommentEnd = 20000;

    private Miberia.Common.Collections.ArrayList<IComment> comments;
    /// <summary>
    /// Returns null when nothing was collected. Otherwise it returns four sequences: the first
    /// holds every comment in scan order and the other three are null.
    /// </summary>
    public override Sequence<IComment>[] GetAllComments()
    {
        if (comments == null || comments.Count == 0)
        {
            return null;
        }
        Sequence<IComment> item = null;
        return [comments.ToCmtSeq(0, comments.Count), item, item, item];
    }
    /// <summary>
    /// Returns true with tk on the first non-comment token, or false once the scanner runs out.
    /// </summary>
    protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
    {
        List<(string, LocationInfo)> blockParts = null;
        do
        {
            switch (tk.kind)
            {
                case BlockCommentPart:
                    blockParts ??= new List<(string, LocationInfo)>();
                    blockParts.Add((tk.val, CreateLocationInfo(tk, out _)));
                    break;
                case BlockCommentEnd:
                    // An end token with no pending parts is a block comment that fits in a single
                    // token.
                    if (blockParts == null || blockParts.Count == 0)
                    {
                        Comments().Add(CreateBlockComment(new[] { (tk.val, CreateLocationInfo(tk, out _)) }));
                    }
                    else
                    {
                        // For example, two part tokens followed by an end token give one block
                        // comment of three pieces, in scan order. Clearing the parts lets a later
                        // block in the same call start fresh.
                        blockParts.Add((tk.val, CreateLocationInfo(tk, out _)));
                        Comments().Add(CreateBlockComment(blockParts.ToArray()));
                        blockParts.Clear();
                    }
                    break;
                case Tokens.LINECOMMENT:
                    {
                        LocationInfo value3;
                        LocationInfo locationInfo3 = CreateLocationInfo(tk, out value3);
                        Comments().Add(CreateLineComment(tk.val, locationInfo3));
                        break;
                    }
                case Tokens.SPECIALWHITESPACECOMMENT:
                    Comments().Add(new HvsWhitespace(SpecialWhitespace.NormalizeToAscii(tk.val), CreateLocationInfo(tk, out _)));
                    break;
                default:
                    return true;
            }
        }
        while (scanner.Next(ref tk));
        return false;
        // Creates the shared list on first use, so a file without comments keeps the field null.
        Miberia.Common.Collections.ArrayList<IComment> Comments() => comments ??= new Miberia.Common.Collections.ArrayList<IComment>();
    }
    protected override bool SetTokenComments(Token tk, bool isLast)
    {
        return SetComments(tk, comments, 0, isLast, cmt => false);
    }
    /// <summary>
    /// Keeps the leading comments that start before offset and drops the rest. For example,
    /// comments at 5, 20 and 40 with offset 20 leave only the one at 5. A comment whose location
    /// cannot be resolved also ends the kept prefix.
    /// </summary>
    protected override void ResetComments(int offset)
    {
        if (comments == null)
        {
            return;
        }
        int i = 0;
        int count = comments.Count;
        AstLocatorToken locatorToken = GetLocatorToken();
        FullLocation location = default(FullLocation);
        while (i < count && comments[i].GetLocation(locatorToken, out location) && !(location.Offset1 >= offset))
        {
            i++;
        }
        comments.RemoveRange(i, count - i);
    }
}
