/*
 * Extends the base scanner with a stack of scan states for nested block comments and Scala
 * interpolated strings. `CustomScan` runs before a token is read and picks a special scan routine
 * from the state on top of the stack. `OnNextToken` runs after a token is read and pushes or pops
 * states according to that token's kind. States pushed for an interpolated `$id` or `${...}` carry
 * bits 30 and 29, so `CustomScan` routes them through its first branch. `SetScannerBehindT`
 * rewinds the reader to the start of the current token `t` and replays it.
 */
using System.CodeDom.Compiler;
using MP = Zenletia.Common.Tools.Parser;

namespace Snowflake.SnowConvert.Scala.Parser;

// Scanner hacks for string interpolation
public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
{
    /// <summary>
    /// Moves the buffer back to the start of `t` and restores its line, column and char position,
    /// then reads `tlen` characters again, adding each one through `OnAddChCore`, so the scanner
    /// ends just past `t`.
    /// </summary>
    protected void SetScannerBehindT()
    {
        buffer.Pos = t.pos;
        NextCh();
        line = t.line;
        col = t.col;
        charPos = t.charPos;
        for (var i = 0; i < tlen; i++)
        {
            base.OnAddChCore();
            NextCh();
        }
    }

    private void CustomScan(ref int tstart)
    {
        var state = ScanState;
        
        // Block comments are matched by exact equality with `InBlockComment`, while the other
        // states are tested by flag bits.
        if ((state & 1 << 29) != 0)
        {
            if (ch == '/' && buffer.Peek() == '*')
            {
                ScanBlockCommentStart(ref tstart);
            }
            else if (ch == '/' && buffer.Peek() == '/')
            {
                ScanLineComment(ref tstart);
            }
            else if ((state & InInterpolatedBlock) != 0)
            {
                ScanInterpolatedBlock();
                // Clears the flag after each block scan, so the next interpolated part starts with
                // it unset.
                IsIdInterpolated = false;
            }
            else if ((state & InInterpolatedId) != 0)
            {
                ScanInterpolatedId();
            }
        }
        else if (state == InBlockComment)
            ScanBlockCommentContinuation();
        else if ((state & InInterpolatedString) != 0)
        {
            ScanInterpolatedString();
        }
    }

    /// <summary>
    /// Runs after each token and changes the state stack to match the token just read; `CustomScan`
    /// then reads that top state on the next call.
    /// </summary>
    private void OnNextToken()
		{
			var state = ScanState;
			
            if ((state & 1 << 29) != 0)
            {
                // A block-comment opener pushes the comment state, so the next scan continues the
                // comment instead of reading ordinary tokens.
                if (t.kind == Tokens.BLOCKCOMMENTPART)
                {
                    PushState(InBlockComment);
                }
                else if (t.kind == Tokens._IPSTRING)
                {
                    StartInterpolatedString(InInterpolatedString);
                }
                else if ((state & InInterpolatedBlock) != 0)
                {
                    // No-op
                }
                else if ((state & InInterpolatedId) != 0 && t.kind == Tokens._IDENT)
                {
                    PopState();
                }
            }
            else if (state == InBlockComment)
            {
                // Leave the comment state only when the closing part closes the outermost comment,
                // so nested block comments stay open.
                if (t.kind == Tokens.BLOCKCOMMENT && nesting.Peek() != NestingKind.OpenComment)
                {
                    PopState();
                }
            }
            else if ((state & InInterpolatedString) != 0)
            {
                if (t.kind == Tokens._IPSTRINGTEXT)
                {
                    // `ch` holds the character after the text part; a brace opens a `${...}`
                    // block, and anything else is read as a `$id` reference.
                    if (ch == LBrace)
                    {
                        PushState((1 << 30) | (1 << 29) | InInterpolatedBlock);
                    }
                    else 
                    {
                        PushState((1 << 30) | (1 << 29) | InInterpolatedId);
                    }
                    
                }
                else if (t.kind == Tokens._CLOSEIPSTRING)
                {
                    FinishInterpolatedString();
                }
            }
            else if ((state & InInterpolatedBlock) != 0)
            {
                if (t.kind == Tokens._RBRACE)
                    FinishInterpolatedBlock();
            }
        }

    /// <summary>
    /// Kinds of entries on the `nesting` stack; of these, the comment check above looks only at
    /// `OpenComment`.
    /// </summary>
    private enum NestingKind : byte
    {
        Balanced,
        Par,
        Brace,
        Bracket,
        OpenComment
    }
}
