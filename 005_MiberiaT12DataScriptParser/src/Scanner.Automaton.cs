// Added: the token automaton of the script scanner (NextTokenImpl) is not in the first commit, which holds
// its start table (Scanner.StartTable.cs: the state each character begins a token in), its keyword table
// (Scanner.CharacterReadingAndNextToken.cs), the comment scanning (CustomScan) and NextToken, which hands every token that is not a
// comment to NextTokenImpl. Written from those and from the token kinds of Tokens.cs: names (letters,
// '_', '#', '@', '&' and the characters of the start table's letter state, then letters, digits, '_',
// '#', '$', '@'; a name in the keyword table takes the keyword's kind; LOGDATA, LOGMECH, OS, SYSTEM and
// TSO, which have start states of their own instead of table entries, are recognized here), numbers
// (INTCON, REALCON with a fraction or exponent, HEXCON for 0x...), '{n}' (NUMBERBRACEIDENTIFIER),
// quoted strings (STRINGCON; a quote whose string does not close on its line is APOSTROPHE, as around
// the SQL text of a TPT APPLY), quoted names (IDENT), the operators and punctuation of Tokens.cs, and
// the special (non-ASCII) whitespace, kept as SPECIALWHITESPACECOMMENT. A character no token starts
// with is a token of kind noSym.
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.T12Data.Script.Parser
{
    public partial class Scanner
    {
        /// <summary>States of the start table that begin a name.</summary>
        private const int NameState = 67;
        private const int UnderscoreState = 72;
        private const int WhitespaceState = 66;

        protected override Token NextTokenImpl(int recEnd)
        {
            if (ch == Buffer.EOF)
            {
                t.kind = Tokens.EOF;
                t.val = string.Empty;
                return Finish();
            }

            start.TryGetValue(ch, out int state);
            if (state == WhitespaceState || (state == 0 && char.IsWhiteSpace((char)ch)))
            {
                while (ch != Buffer.EOF && ch != ' ' && ch != '\t' && ch != LineFeed && ch != CarriageReturn && char.IsWhiteSpace((char)ch))
                    AddCh();
                if (tlen == 0)
                    AddCh();
                t.kind = Tokens.SPECIALWHITESPACECOMMENT;
                return Finish();
            }

            if (IsNameStart(ch, state))
            {
                AddCh();
                while (IsNamePart(ch))
                    AddCh();
                t.val = new string(tval, 0, tlen);
                t.kind = Tokens.IDENT;
                switch (t.val.ToLowerInvariant())
                {
                    case "logdata": t.kind = Tokens.LOGDATA; break;
                    case "logmech": t.kind = Tokens.LOGMECH; break;
                    case "os": t.kind = Tokens.OS; break;
                    case "system": t.kind = Tokens.SYSTEM; break;
                    case "tso": t.kind = Tokens.TSO; break;
                }
                SetEnd();
                if (t.kind == Tokens.IDENT)
                    CheckLiteral();
                else
                {
                    base.OnNextTokenCore();
                    OnNextToken();
                }
                return t;
            }

            if (IsDigit(ch) || (ch == '.' && IsDigit(buffer.Peek())))
            {
                ScanNumber();
                return Finish();
            }

            switch (ch)
            {
                case '\'':
                    ScanString();
                    break;
                case '"':
                    AddCh();
                    while (ch != Buffer.EOF && ch != '"')
                        AddCh();
                    if (ch == '"')
                        AddCh();
                    t.kind = Tokens.IDENT;
                    break;
                case '{':
                    AddCh();
                    while (IsDigit(ch))
                        AddCh();
                    if (ch == '}' && tlen > 1)
                    {
                        AddCh();
                        t.kind = Tokens.NUMBERBRACEIDENTIFIER;
                    }
                    else
                        t.kind = noSym;
                    break;
                case '=':
                    AddCh();
                    t.kind = Tokens.EQ;
                    break;
                case '>':
                    AddCh();
                    t.kind = Tokens.GT;
                    if (ch == '=') { AddCh(); t.kind = Tokens.GTEQ; }
                    break;
                case '<':
                    AddCh();
                    t.kind = Tokens.LT;
                    if (ch == '=') { AddCh(); t.kind = Tokens.LTEQ; }
                    else if (ch == '>') { AddCh(); t.kind = Tokens.NEQ; }
                    break;
                case '!':
                case '^':
                    AddCh();
                    if (ch == '=') { AddCh(); t.kind = Tokens.NOTEQ; }
                    else t.kind = noSym;
                    break;
                case '*':
                    AddCh();
                    t.kind = Tokens.STAR;
                    break;
                case '.':
                    AddCh();
                    t.kind = Tokens.POINT;
                    break;
                case '|':
                    AddCh();
                    t.kind = Tokens.PIPE;
                    if (ch == '|') { AddCh(); t.kind = Tokens.CONCAT; }
                    break;
                case '-':
                    AddCh();
                    t.kind = Tokens.MINUS;
                    break;
                case '+':
                    AddCh();
                    t.kind = Tokens.PLUS;
                    break;
                case ':':
                    AddCh();
                    t.kind = Tokens.COLON;
                    break;
                case ',':
                    AddCh();
                    t.kind = Tokens.COMMA;
                    break;
                case '[':
                    AddCh();
                    t.kind = Tokens.LBRACK;
                    break;
                case ']':
                    AddCh();
                    t.kind = Tokens.RBRACK;
                    break;
                case '(':
                    AddCh();
                    t.kind = Tokens.LPAR;
                    break;
                case ')':
                    AddCh();
                    t.kind = Tokens.RPAR;
                    break;
                case ';':
                    AddCh();
                    t.kind = Tokens.SEMICOLON;
                    break;
                case '/':
                case '\\':
                    AddCh();
                    t.kind = Tokens.SLASH;
                    break;
                case '$':
                    AddCh();
                    t.kind = Tokens.DOLLAR;
                    break;
                default:
                    AddCh();
                    t.kind = noSym;
                    break;
            }
            return Finish();
        }

        /// <summary>Sets the token's text and end and runs the token hooks.</summary>
        private Token Finish()
        {
            t.val ??= tlen == 0 ? string.Empty : new string(tval, 0, tlen);
            SetEnd();
            base.OnNextTokenCore();
            OnNextToken();
            return t;
        }

        private void SetEnd()
        {
            t.pos2 = pos;
            t.line2 = line;
            t.col2 = col;
        }

        private static bool IsDigit(int c) => c >= '0' && c <= '9';

        private static bool IsNameStart(int c, int state)
            => state == NameState || state == UnderscoreState || c == '#' || c == '@' || c == '&'
               || c == 'l' || c == 'o' || c == 's' || c == 't'
               || (c > 127 && char.IsLetter((char)c));

        private static bool IsNamePart(int c)
            => c != Buffer.EOF && (char.IsLetterOrDigit((char)c) || c == '_' || c == '#' || c == '$' || c == '@');

        /// <summary>Digits with an optional fraction and exponent; 0x followed by hex digits is HEXCON.</summary>
        private void ScanNumber()
        {
            if (ch == '0' && (buffer.Peek() == 'x' || buffer.Peek() == 'X'))
            {
                AddCh();
                AddCh();
                while (IsDigit(ch) || (ch >= 'a' && ch <= 'f'))
                    AddCh();
                t.kind = Tokens.HEXCON;
                return;
            }
            bool real = false;
            if (ch == '.')
            {
                real = true;
                AddCh();
            }
            while (IsDigit(ch))
                AddCh();
            if (!real && ch == '.' && IsDigit(buffer.Peek()))
            {
                real = true;
                AddCh();
                while (IsDigit(ch))
                    AddCh();
            }
            if (ch == 'e' && (IsDigit(buffer.Peek()) || buffer.Peek() == '+' || buffer.Peek() == '-'))
            {
                real = true;
                AddCh();
                if (ch == '+' || ch == '-')
                    AddCh();
                while (IsDigit(ch))
                    AddCh();
            }
            t.kind = real ? Tokens.REALCON : Tokens.INTCON;
        }

        /// <summary>
        /// A string in single quotes ('' inside it is a quote) that closes on its line is STRINGCON; otherwise
        /// the quote alone is APOSTROPHE and the scanner goes on right after it.
        /// </summary>
        private void ScanString()
        {
            AddCh();
            while (true)
            {
                if (ch == Buffer.EOF || ch == LineFeed || ch == CarriageReturn)
                {
                    tlen = 1;
                    SetScannerBehindT();
                    t.kind = Tokens.APOSTROPHE;
                    return;
                }
                if (ch == '\'')
                {
                    AddCh();
                    if (ch == '\'')
                    {
                        AddCh();
                        continue;
                    }
                    t.kind = Tokens.STRINGCON;
                    return;
                }
                AddCh();
            }
        }
    }
}
