// Added: Miberia.Hv.Script.Parser.Scanner (the scanner HvsParser.CreateScanner makes) is used by the first
// commit but not held by it; written from its callers (HvsParser, the comments filter of this part) for the
// token kinds of this part's Tokens, on the pattern of the other script scanners (124's, by the same
// design): it only needs to cut a script into statements, so it knows identifiers, and takes numbers,
// strings and quoted identifiers as whole words (a ';' inside them ends nothing), the punctuators and
// operators of Tokens, the shell commands of the Hive command line ("!" at the start of a statement, up to
// the ';' or the end of the line: SHCOMMAND) and the trivia the comments filter keeps: "--" line comments
// (LINECOMMENT, text after the marker), runs of special whitespace (SPECIALWHITESPACECOMMENT) and "/* */"
// block comments, handed out one piece per line (BLOCKCOMMENTPART) up to the closing piece
// (BLOCKCOMMENT), without their markers. The text of each statement is scanned again by the nested Hive
// SQL parser.
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.Hv.Script.Parser
{
    public class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        /// <summary>The state of a block comment left open at a line end.</summary>
        private const int InBlockComment = (1 << 28) + (1 << 30);

        /// <summary>True until the first token of a statement has been read.</summary>
        private bool atStatementStart = true;

        public Scanner(Buffer buffer)
            : base(buffer)
        {
            pos = -1;
            line = 1;
            col = 0;
            charPos = -1;
            oldEols = 0;
            OnInitCore();
            NextCh();
        }

        protected override void NextCh()
        {
            if (oldEols > 0)
            {
                ch = LineFeed;
                oldEols--;
                return;
            }
            pos = buffer.Pos;
            ch = buffer.Read();
            col++;
            charPos++;
            // An isolated '\r' is a line end; in "\r\n" the '\n' counts the line.
            if (ch == CarriageReturn && buffer.Peek() != LineFeed)
                ch = LineFeed;
            if (ch == LineFeed)
            {
                line++;
                col = 0;
                OnNewLineCore();
            }
        }

        protected override Token NextToken()
        {
            bool inComment = ScanState == InBlockComment;
            if (!inComment && IsAutoSkip)
            {
                while (ch == ' ' || ch == '\t' || ch == LineFeed || ch == CarriageReturn)
                {
                    OnCharReadCore();
                    NextCh();
                }
            }
            else if (inComment)
            {
                // The line end that stopped the previous piece is not part of the comment's text.
                while (ch == LineFeed || ch == CarriageReturn)
                    NextCh();
            }
            t = NewToken();
            t.pos = pos;
            t.col = col;
            t.line = line;
            t.charPos = charPos;
            OnNewTokenCore();
            tlen = 0;
            int tstart = 0;

            if (inComment)
                ScanBlockCommentContinuation();
            else
                ScanToken(ref tstart);

            t.val = tlen - tstart <= 0 ? string.Empty : new string(tval, tstart, tlen - tstart);
            if (t.kind == Tokens.BLOCKCOMMENTPART && !inComment)
                PushState(InBlockComment);
            else if (t.kind == Tokens.BLOCKCOMMENT && inComment)
                PopState();
            if (t.kind == Tokens.SEMICOLON)
                atStatementStart = true;
            else if (!IsTrivia(t.kind))
                atStatementStart = false;
            t.pos2 = pos;
            t.line2 = line;
            t.col2 = col;
            OnNextTokenCore();
            return t;
        }

        private static bool IsTrivia(int kind)
            => kind == Tokens.LINECOMMENT || kind == Tokens.SPECIALWHITESPACECOMMENT || kind == Tokens.BLOCKCOMMENT || kind == Tokens.BLOCKCOMMENTPART;

        private void ScanToken(ref int tstart)
        {
            if (ch == Buffer.EOF)
            {
                t.kind = Tokens.EOF;
                return;
            }
            char c = (char)ch;
            int next = buffer.Peek();
            if (c == '-' && next == '-')
            {
                AddCh();
                AddCh();
                tstart = 2;
                while (ch != Buffer.EOF && ch != LineFeed && ch != CarriageReturn)
                    AddCh();
                t.kind = Tokens.LINECOMMENT;
                return;
            }
            if (c == '/' && next == '*')
            {
                AddCh();
                AddCh();
                tstart = 2;
                ScanBlockCommentContinuation();
                return;
            }
            if (IsSpecialWhitespace(c))
            {
                while (ch != Buffer.EOF && IsSpecialWhitespace((char)ch))
                    AddCh();
                t.kind = Tokens.SPECIALWHITESPACECOMMENT;
                return;
            }
            if (c == '!' && next != '=' && atStatementStart)
            {
                // A shell command of the Hive command line: "!" and the command, up to the ';' that
                // ends it or the end of the line.
                while (ch != Buffer.EOF && ch != ';' && ch != LineFeed && ch != CarriageReturn)
                    AddCh();
                t.kind = Tokens._SHCOMMAND;
                return;
            }
            if (char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '@' || (c == '.' && char.IsDigit((char)next)))
            {
                // Words and numbers alike: the script rules only tell statements apart.
                while (ch != Buffer.EOF && (char.IsLetterOrDigit((char)ch) || ch == '_' || ch == '$' || ch == '#' || ch == '@'
                    || (ch == '.' && char.IsDigit((char)buffer.Peek()) && tlen > 0 && char.IsDigit(tval[tlen - 1]))))
                    AddCh();
                t.kind = Tokens.IDENT;
                return;
            }
            switch (c)
            {
                case '\'':
                case '"':
                case '`':
                    ScanQuoted(c);
                    t.kind = Tokens.IDENT;
                    return;
                case ';': Take(1, Tokens.SEMICOLON); return;
                case ',': Take(1, Tokens.COMMA); return;
                case '(': Take(1, Tokens.LPAR); return;
                case ')': Take(1, Tokens.RPAR); return;
                case '[': Take(1, Tokens.LBRACK); return;
                case ']': Take(1, Tokens.RBRACK); return;
                case '/': Take(1, Tokens.SLASH); return;
                case '*': Take(1, Tokens.STAR); return;
                case '.': Take(1, Tokens.POINT); return;
                case '+': Take(1, Tokens.PLUS); return;
                case '-': Take(1, Tokens.MINUS); return;
                case '=': Take(1, Tokens.EQ); return;
                case '>': Take(next == '=' ? 2 : 1, next == '=' ? Tokens.GTEQ : Tokens.GT); return;
                case '<':
                    if (next == '=') Take(2, Tokens.LTEQ);
                    else if (next == '>') Take(2, Tokens.NEQ);
                    else Take(1, Tokens.LT);
                    return;
                case '!':
                    if (next == '=') Take(2, Tokens.NEQ);
                    else Take(1, Tokens.IDENT);
                    return;
                case '|':
                    if (next == '|') Take(2, Tokens.CONCAT);
                    else Take(1, Tokens.IDENT);
                    return;
                default:
                    // Any other character is a word of its own for the script rules.
                    Take(1, Tokens.IDENT);
                    return;
            }
        }

        private void Take(int count, int kind)
        {
            for (int i = 0; i < count; i++)
                AddCh();
            t.kind = kind;
        }

        /// <summary>
        /// Reads a block comment up to its close ("*/", not part of the text: BLOCKCOMMENT) or up to the
        /// end of the line (BLOCKCOMMENTPART: the next token goes on with the comment). An unclosed
        /// comment ends at the end of the input.
        /// </summary>
        private void ScanBlockCommentContinuation()
        {
            while (true)
            {
                if (ch == Buffer.EOF)
                {
                    t.kind = Tokens.BLOCKCOMMENT;
                    return;
                }
                if (ch == LineFeed || ch == CarriageReturn)
                {
                    t.kind = Tokens.BLOCKCOMMENTPART;
                    return;
                }
                if (ch == '*' && buffer.Peek() == '/')
                {
                    AddCh();
                    AddCh();
                    tlen -= 2;
                    t.kind = Tokens.BLOCKCOMMENT;
                    return;
                }
                AddCh();
            }
        }

        /// <summary>Reads a text in <paramref name="quote"/>s; a doubled quote or a backslash escape stands for one inside it.</summary>
        private void ScanQuoted(char quote)
        {
            AddCh();
            while (ch != Buffer.EOF)
            {
                if (ch == '\\' && quote != '`')
                {
                    AddCh();
                    if (ch != Buffer.EOF)
                        AddCh();
                    continue;
                }
                if (ch == quote)
                {
                    AddCh();
                    if (ch != quote)
                        return;
                }
                AddCh();
            }
        }

        /// <summary>Whitespace that the automatic skip leaves (it takes only space, tab and line ends).</summary>
        private static bool IsSpecialWhitespace(char c)
            => c == '\v' || c == '\f' || c == '\u00A0' || c == '\u1680' || (c >= '\u2000' && c <= '\u200A')
               || c == '\u202F' || c == '\u205F' || c == '\u3000' || c == '\uFEFF';
    }
}
