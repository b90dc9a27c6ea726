// Added: the scanner members the first commit's Scanner.cs/Scanner.2.cs call but do not hold (the constructor,
// NextCh, NextToken, AddCh and the comment scans CustomScan calls), brought over from the Snowflake script
// scanner twin (070_MiberiaSnowFlakeScriptParser/src/Scanner.cs), which has the same shape: a lower-casing DFA
// (NextTokenImpl) behind a CustomScan for comments.
using Zenletia.Parsers.Coco;

namespace Snowflake.CodeModeling.Spark.Script.Parser
{
    public partial class Scanner
    {
        const int InBlockComment = 1342177280; //0x50000000
        const int LineFeed = 10;
        const int CarriageReturn = 13;
        char valCh = (char)0;

        public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer)
        {
            pos = -1;
            line = 1;
            col = 0;
            charPos = -1;
            OnInitCore();
            oldEols = 0;
            NextCh();
        }

        protected sealed override void NextCh()
        {
            if (oldEols > 0)
            {
                ch = LineFeed;
                oldEols--;
            }
            else
            {
                pos = buffer.Pos;
                ch = buffer.Read(); col++; charPos++;
                if (ch == CarriageReturn && buffer.Peek() != LineFeed) ch = LineFeed;
                if (ch == LineFeed) { line++; col = 0; OnNewLineCore(); }
            }
            if (ch != Zenletia.Parsers.Coco.Buffer.EOF)
            {
                // ch is lowercased for the DFA; valCh keeps the source character for the token text.
                valCh = (char)ch;
                ch = char.ToLower((char)ch);
            }
        }

        protected new void AddCh()
        {
            if (tlen >= tval.Length)
                System.Array.Resize(ref tval, 2 * tval.Length);
            if (ch != Zenletia.Parsers.Coco.Buffer.EOF)
            {
                tval[tlen++] = valCh;
                OnAddChCore();
                NextCh();
            }
        }

        protected sealed override Zenletia.Parsers.Coco.Token NextToken()
        {
            if (IsAutoSkip)
            {
                while (ch == ' ' || (ch >= 9 && ch <= 10 || ch == 13))
                {
                    OnCharReadCore();
                    NextCh();
                }
            }
            int recEnd = pos;
            t = Zenletia.Common.Tools.Parser.Scanner.NewToken();
            t.pos = pos; t.col = col; t.line = line;
            t.charPos = charPos;
            OnNewTokenCore();
            tlen = 0;
            t.kind = -1; int startState = 0;
            CustomScan(ref startState);
            if (t.kind >= 0)
            {
                t.val = tlen == 0 ? "" : new string(tval, startState, tlen - startState);
                OnNextTokenCore();
                OnNextToken();
                return t;
            }
            else return NextTokenImpl(recEnd);
        }

        void ScanBlockCommentStart(ref int tstart)
        {
            AddCh();
            AddCh();
            tstart = 2;
            ScanBlockCommentContinuation();
        }

        void ScanBlockCommentContinuation()
        {
            if (ch == Zenletia.Parsers.Coco.Buffer.EOF)
            {
                t.kind = Tokens.BLOCKCOMMENT;
                return;
            }
            while (true)
            {
                if (ch == LineFeed || ch == CarriageReturn)
                {
                    t.kind = Tokens.BLOCKCOMMENTPART;
                    break;
                }
                if (ch == '*' && buffer.Peek() == '/')
                {
                    AddCh();
                    AddCh();
                    tlen -= 2;
                    t.kind = Tokens.BLOCKCOMMENT;
                    break;
                }
                if (ch == Zenletia.Parsers.Coco.Buffer.EOF)
                {
                    t.kind = Tokens.BLOCKCOMMENT;
                    break;
                }
                AddCh();
            }
        }

        void ScanLineComment(ref int tstart)
        {
            AddCh();
            AddCh();
            tstart = 2;
            t.kind = Tokens._LINECOMMENT;
            while (ch != Zenletia.Parsers.Coco.Buffer.EOF && !(ch == LineFeed || ch == CarriageReturn))
            {
                AddCh();
            }
        }
    }
}
