using Zenletia.Parsers.Coco;

namespace Snowflake.CodeModeling.Spark.Script.Parser
{
    public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        /// <summary>
        /// Moves the scanner back to the start of token t and restores its line, column and
        /// character position from the token. It then re-reads tlen characters through OnAddChCore,
        /// so scanning resumes tlen characters past that start.
        /// </summary>
        protected void SetScannerBehindT()
        {
            buffer.Pos = t.pos;
            NextCh();
            line = t.line; col = t.col; charPos = t.charPos;
            for (int i = 0; i < tlen; i++) { base.OnAddChCore(); NextCh(); }
        }

        private void CustomScan(ref int tstart)
        {
            int rstate = ScanState;
            if ((rstate & 0x20000000) != 0)
            {
                if (this.ch == '/' && buffer.Peek() == '*')
                {
                    ScanBlockCommentStart(ref tstart);
                    return;
                }
                else if (ch == '-' && buffer.Peek() == '-')
                {
                    ScanLineComment(ref tstart);
                    return;
                }
            }
            else if (rstate == InBlockComment)
            {
                ScanBlockCommentContinuation();
            }
        }

        private void OnNextToken()
        {
            int rstate = ScanState;
            if ((rstate & 0x20000000) != 0)
            {
                if (t.kind == Tokens.BLOCKCOMMENTPART)
                {
                    this.PushState(InBlockComment);
                }
            }
            else if (rstate == InBlockComment)
            {
                if (t.kind == Tokens.BLOCKCOMMENT)
                {
                    this.PopState();
                }
            }
        }
    }
}
