/*
 * Lets the Python scanner switch between a script state and a magic-arguments state. OnNextToken
 * pushes the magic-arguments state after a MAGICNAME token and pops it after MAGICARGS. CustomScan
 * uses the current state to scan either a '#' line comment or the magic arguments.
 */
using Zenletia.Common.Tools.Parser;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        protected void SetScannerBehindT()
        {
            // Rewinds to the token's start, then re-reads its tlen characters through OnAddChCore,
            // leaving the scanner just past token t.
            buffer.Pos = t.pos;
            NextCh();
            // Line, column and character position are restored after NextCh so that the token's
            // own coordinates win.
            line = t.line;
            col = t.col;
            charPos = t.charPos;
            for (int c = 0; c < tlen; c++)
            {
                base.OnAddChCore();
                NextCh();
            }
        }

        private void CustomScan(ref int tstart)
        {
            int oldstate = ScanState;
            #region CommentsMagic And MagicArgs
            // ScriptState is tested as a bit mask, but InMagicArgsState is tested by exact
            // equality.
            if ((oldstate & ScriptState) == ScriptState)
            {
                if (ch == '#') 
                {
                    ScanLineComment(ref tstart);
                }
            }
            else if (oldstate == InMagicArgsState)
            {
                ScanMagicArgs();
            }
            #endregion
        }

        private void OnNextToken() 
        {
            var oldState = ScanState;
            
            if ((oldState & ScriptState) == ScriptState)
            {
                if (t.kind == Tokens.MAGICNAME)
                {
                    PushState(InMagicArgsState);
                }
            }
            
            if (oldState == InMagicArgsState)
            {
                if (t.kind == Tokens.MAGICARGS) 
                {
                    PopState();
                }
            }
        }
    }
}
