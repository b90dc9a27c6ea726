// Added: the scanner members the first commit's Scanner.cs/Scanner.CustomScan.cs call but do not hold (the constructor,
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

        // The generated tables NextTokenImpl reads: noSym is maxT, the kind after the last grammar kind
        // (27, which Tokens leaves free), and start maps a first character to the state reached after it;
        // the states nothing jumps to are the start states, each named below by the token it begins.
        static readonly int maxT = 27;
        readonly int noSym = maxT;
        readonly System.Collections.Generic.Dictionary<int, int> start = StartStates;
        static readonly System.Collections.Generic.Dictionary<int, int> StartStates;

        static Scanner()
        {
            StartStates = new System.Collections.Generic.Dictionary<int, int>(128);
            for (int i = 0; i < IdentifierStartRanges.Length; i += 2)
                for (int c = IdentifierStartRanges[i]; c <= IdentifierStartRanges[i + 1]; c++)
                    StartStates[c] = 2;
            for (int c = '1'; c <= '9'; c++) StartStates[c] = 53;
            for (int c = 0; c <= 65535; c++)
                if (IsWhitespace(c)) StartStates[c] = 52;
            StartStates['\\'] = 4;  // identifier that begins with a \u escape
            StartStates['&'] = 1;    // prefixed identifier
            StartStates['@'] = 1;
            StartStates['#'] = 9;    // #...# (kind 3)
            StartStates['$'] = 54;   // $name or ${...} (kind 2)
            StartStates['0'] = 55;   // also 0x.. and 0b..
            StartStates['.'] = 56;
            StartStates['"'] = 57;
            StartStates['\''] = 58;
            StartStates['='] = 36;
            StartStates['>'] = 59;
            StartStates['<'] = 60;
            StartStates['*'] = 40;
            StartStates['|'] = 41;
            StartStates['-'] = 61;
            StartStates['+'] = 43;
            StartStates[';'] = 44;
            StartStates[','] = 45;
            StartStates['('] = 46;
            StartStates[')'] = 47;
            StartStates['['] = 48;
            StartStates[']'] = 49;
            StartStates['/'] = 50;
            StartStates[Zenletia.Parsers.Coco.Buffer.EOF] = -1;
        }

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
