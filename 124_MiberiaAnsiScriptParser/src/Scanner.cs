// Added: Miberia.Ansi.Script.Parser.Scanner (the scanner AnsisParser.CreateScanner makes) is used by the
// first commit but not held by it; written from its callers (AnsisParser, the comments filter of this
// part) on the pattern of the other script scanners (145's): it only needs to cut a script into
// statements, so it knows identifiers, numbers, strings and quoted identifiers (a ';' inside them ends
// nothing), the punctuators the script rules match, and the trivia the comments filter keeps: "--" line
// comments (28, text after the marker), runs of special whitespace (29) and "/* */" block comments, handed
// out one piece per line (20001) up to the closing piece (20000), without their markers. The text of each
// statement is scanned again by the nested SqlParser.
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.Ansi.Script.Parser
{
    public class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        /// <summary>The state of a block comment left open at a line end.</summary>
        private const int InBlockComment = (1 << 28) + (1 << 30);

        /// <summary>The kind of a character that starts no token.</summary>
        public static readonly int UnknownToken = 27;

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
            if (t.kind == Tokens._BLOCKCOMMENT_PIECE && !inComment)
                PushState(InBlockComment);
            else if (t.kind == Tokens._BLOCKCOMMENT_END && inComment)
                PopState();
            OnNextTokenCore();
            return t;
        }

        private void ScanToken(ref int tstart)
        {
            if (ch == Buffer.EOF)
            {
                t.kind = Tokens._EOF;
                return;
            }
            char c = (char)ch;
            if (c == '-' && buffer.Peek() == '-')
            {
                AddCh();
                AddCh();
                tstart = 2;
                while (ch != Buffer.EOF && ch != LineFeed && ch != CarriageReturn)
                    AddCh();
                t.kind = Tokens._LINECOMMENT;
                return;
            }
            if (c == '/' && buffer.Peek() == '*')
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
                t.kind = Tokens._WHITESPACE;
                return;
            }
            if (char.IsLetter(c) || c == '_')
            {
                while (ch != Buffer.EOF && (char.IsLetterOrDigit((char)ch) || ch == '_' || ch == '$' || ch == '#' || ch == '@'))
                    AddCh();
                t.kind = Tokens._IDENT;
                return;
            }
            if (char.IsDigit(c) || (c == '.' && char.IsDigit((char)buffer.Peek())))
            {
                ScanNumber();
                return;
            }
            switch (c)
            {
                case '\'':
                    ScanQuoted('\'');
                    t.kind = Tokens._STRINGCON;
                    return;
                case '"':
                case '`':
                    ScanQuoted(c);
                    t.kind = Tokens._QUOTEDIDENT;
                    return;
                case ';':
                    AddCh();
                    t.kind = Tokens._SEMICOLON;
                    return;
                case '(':
                    AddCh();
                    t.kind = Tokens._LPAR;
                    return;
                case ')':
                    AddCh();
                    t.kind = Tokens._RPAR;
                    return;
                case ',':
                    AddCh();
                    t.kind = Tokens._COMMA;
                    return;
                default:
                    AddCh();
                    t.kind = Tokens._OTHER;
                    return;
            }
        }

        /// <summary>
        /// Reads a block comment up to its close ("*/", not part of the text: kind 20000) or up to the end
        /// of the line (kind 20001: the next token goes on with the comment). An unclosed comment ends at
        /// the end of the input.
        /// </summary>
        private void ScanBlockCommentContinuation()
        {
            while (true)
            {
                if (ch == Buffer.EOF)
                {
                    t.kind = Tokens._BLOCKCOMMENT_END;
                    return;
                }
                if (ch == LineFeed || ch == CarriageReturn)
                {
                    t.kind = Tokens._BLOCKCOMMENT_PIECE;
                    return;
                }
                if (ch == '*' && buffer.Peek() == '/')
                {
                    AddCh();
                    AddCh();
                    tlen -= 2;
                    t.kind = Tokens._BLOCKCOMMENT_END;
                    return;
                }
                AddCh();
            }
        }

        /// <summary>Reads a text in <paramref name="quote"/>s; a doubled quote stands for one inside it.</summary>
        private void ScanQuoted(char quote)
        {
            AddCh();
            while (ch != Buffer.EOF)
            {
                if (ch == quote)
                {
                    AddCh();
                    if (ch != quote)
                        return;
                }
                AddCh();
            }
        }

        private void ScanNumber()
        {
            bool real = false;
            while (ch != Buffer.EOF && char.IsDigit((char)ch))
                AddCh();
            if (ch == '.' && buffer.Peek() != '.')
            {
                real = true;
                AddCh();
                while (ch != Buffer.EOF && char.IsDigit((char)ch))
                    AddCh();
            }
            if (ch == 'e' || ch == 'E')
            {
                var next = GetPeekCharacters(2);
                if (char.IsDigit(next[0]) || ((next[0] == '+' || next[0] == '-') && char.IsDigit(next[1])))
                {
                    real = true;
                    AddCh();
                    if (ch == '+' || ch == '-')
                        AddCh();
                    while (ch != Buffer.EOF && char.IsDigit((char)ch))
                        AddCh();
                }
            }
            t.kind = real ? Tokens._REALCON : Tokens._INTCON;
        }

        /// <summary>Whitespace that the automatic skip leaves (it takes only space, tab and line ends).</summary>
        private static bool IsSpecialWhitespace(char c)
            => c == '\v' || c == '\f' || c == '\u00A0' || c == '\u1680' || (c >= '\u2000' && c <= '\u200A')
               || c == '\u202F' || c == '\u205F' || c == '\u3000' || c == '\uFEFF';
    }
}
