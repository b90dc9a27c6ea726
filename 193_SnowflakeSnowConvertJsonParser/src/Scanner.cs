// The JSON scanner (not in the first commit: JsonParser creates it in CreateScanner), written from the
// token kinds JsonParser matches (Tokens.cs) and the JSON grammar (RFC 8259): strings (their text with the
// quotes and escapes as written: JsonString compares and prints its exact text), numbers, the words true,
// false and null, and the punctuators { } [ ] : ,. Whitespace between tokens is skipped; a character that
// starts no token is handed out alone as Tokens.NoSym, which no rule matches (the parser's recovery
// reports it).
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Snowflake.SnowConvert.Json.Parser
{
    public class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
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
            InitLiterals();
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
            while (ch == ' ' || ch == '\t' || ch == LineFeed || ch == CarriageReturn)
            {
                OnCharReadCore();
                NextCh();
            }
            t = NewToken();
            t.pos = pos;
            t.col = col;
            t.line = line;
            t.charPos = charPos;
            OnNewTokenCore();
            tlen = 0;
            t = NextTokenImpl(pos);
            t.pos2 = pos;
            t.line2 = line;
            t.col2 = col;
            return t;
        }

        protected override Token NextTokenImpl(int recEnd)
        {
            switch (ch)
            {
                case Buffer.EOF:
                    t.kind = Tokens.EOF;
                    break;
                case '{':
                    AddCh();
                    t.kind = Tokens.LBRACE;
                    break;
                case '}':
                    AddCh();
                    t.kind = Tokens.RBRACE;
                    break;
                case '[':
                    AddCh();
                    t.kind = Tokens.LBRACKET;
                    break;
                case ']':
                    AddCh();
                    t.kind = Tokens.RBRACKET;
                    break;
                case ':':
                    AddCh();
                    t.kind = Tokens.COLON;
                    break;
                case ',':
                    AddCh();
                    t.kind = Tokens.COMMA;
                    break;
                case '"':
                    t.kind = ScanString();
                    break;
                default:
                    if (ch == '-' || IsDigit(ch))
                        t.kind = ScanNumber();
                    else if (IsLetter(ch))
                        t.kind = ScanWord();
                    else
                    {
                        AddCh();
                        t.kind = Tokens.NoSym;
                    }
                    break;
            }
            t.val = t.kind == Tokens.EOF ? string.Empty : new string(tval, 0, tlen);
            OnNextTokenCore();
            return t;
        }

        /// <summary>A string with its quotes; a string the line or the input ends in is no token.</summary>
        private int ScanString()
        {
            AddCh();
            while (ch != '"')
            {
                if (ch == Buffer.EOF || ch == LineFeed)
                    return Tokens.NoSym;
                if (ch == '\\')
                {
                    AddCh();
                    if (ch == Buffer.EOF || ch == LineFeed)
                        return Tokens.NoSym;
                }
                AddCh();
            }
            AddCh();
            return Tokens.String;
        }

        /// <summary>-?(0|[1-9][0-9]*)(.[0-9]+)?([eE][+-]?[0-9]+)?; a sign, point or exponent without digits is no token.</summary>
        private int ScanNumber()
        {
            if (ch == '-')
                AddCh();
            if (!IsDigit(ch))
                return Tokens.NoSym;
            if (ch == '0')
                AddCh();
            else
                while (IsDigit(ch))
                    AddCh();
            if (ch == '.')
            {
                AddCh();
                if (!IsDigit(ch))
                    return Tokens.NoSym;
                while (IsDigit(ch))
                    AddCh();
            }
            if (ch == 'e' || ch == 'E')
            {
                AddCh();
                if (ch == '+' || ch == '-')
                    AddCh();
                if (!IsDigit(ch))
                    return Tokens.NoSym;
                while (IsDigit(ch))
                    AddCh();
            }
            return Tokens.Number;
        }

        /// <summary>true, false or null (JSON words are lower-case); any other word is no token.</summary>
        private int ScanWord()
        {
            while (IsLetter(ch) || IsDigit(ch))
                AddCh();
            return new string(tval, 0, tlen) switch
            {
                "true" => Tokens.True,
                "false" => Tokens.False,
                "null" => Tokens.Null,
                _ => Tokens.NoSym,
            };
        }

        private static bool IsDigit(int c) => c >= '0' && c <= '9';

        private static bool IsLetter(int c) => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_';
    }
}
