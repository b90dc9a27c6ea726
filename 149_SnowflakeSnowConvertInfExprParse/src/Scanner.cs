// The Informatica expression scanner (not in the first commit: InfExprParser creates it in CreateScanner),
// written from the token kinds of tokens.cs that InfExprParser matches and CommentsFilter filters, and from
// the texts the AST prints for them (InfExprOperator, InfExprKeyword, InfExprPunctuator): names and the
// words NOT, AND, OR; session and mapping variables ($Name, $$Name); the call prefixes :LKP, :SP, :UDF;
// integer, real and single-quoted string literals (a doubled quote stands for one quote inside); the
// operators + - * / % || ! < > <= >= = != <> ^= and the punctuators ( ) [ ] { } , . @ ;. Comments ("--" or
// "//" to the end of the line, "/* ... */") are handed out as LINECOMMENT and BLOCKCOMMENT tokens for the
// comments filter. Whitespace between tokens is skipped; a character that starts no token is handed out
// alone with a kind no rule matches (one past Tokens.Extent), so the parse fails there.
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Snowflake.SnowConvert.InfExpr.Parser
{
    public class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        /// <summary>The kind of a character that starts no token (Tokens.Extent + 1).</summary>
        private const int noSym = 43;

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

        protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
        {
            literalKinds.Add("not", Tokens.NOTKW);
            literalKinds.Add("and", Tokens.ANDKW);
            literalKinds.Add("or", Tokens.ORKW);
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
            while (ch != Buffer.EOF && char.IsWhiteSpace((char)ch))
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
                case '\'':
                    t.kind = ScanString();
                    break;
                case '$':
                    t.kind = ScanVariable();
                    break;
                case ':':
                    t.kind = ScanCallPrefix();
                    break;
                case '-':
                    AddCh();
                    if (ch == '-')
                        t.kind = ScanLineComment();
                    else
                        t.kind = Tokens.MINUS;
                    break;
                case '/':
                    AddCh();
                    if (ch == '/')
                        t.kind = ScanLineComment();
                    else if (ch == '*')
                        t.kind = ScanBlockComment();
                    else
                        t.kind = Tokens.DIVISION;
                    break;
                case '+':
                    t.kind = Single(Tokens.PLUS);
                    break;
                case '*':
                    t.kind = Single(Tokens.TIMES);
                    break;
                case '%':
                    t.kind = Single(Tokens.PERC);
                    break;
                case '<':
                    AddCh();
                    if (ch == '=')
                        t.kind = Single(Tokens.LTEQ);
                    else if (ch == '>')
                        t.kind = Single(Tokens.DIFFERENT);
                    else
                        t.kind = Tokens.LT;
                    break;
                case '>':
                    AddCh();
                    t.kind = ch == '=' ? Single(Tokens.GTEQ) : Tokens.GT;
                    break;
                case '=':
                    t.kind = Single(Tokens.EQL);
                    break;
                case '!':
                    AddCh();
                    t.kind = ch == '=' ? Single(Tokens.NOTEQUALS) : Tokens.CONCATEXCL;
                    break;
                case '^':
                    AddCh();
                    t.kind = ch == '=' ? Single(Tokens.CARET_NOT_EQUALS) : noSym;
                    break;
                case '|':
                    AddCh();
                    t.kind = ch == '|' ? Single(Tokens.CONCATPIPE) : noSym;
                    break;
                case '(':
                    t.kind = Single(Tokens.LPAR);
                    break;
                case ')':
                    t.kind = Single(Tokens.RPAR);
                    break;
                case '[':
                    t.kind = Single(Tokens.LBRACK);
                    break;
                case ']':
                    t.kind = Single(Tokens.RBRACK);
                    break;
                case '{':
                    t.kind = Single(Tokens.LBRACE);
                    break;
                case '}':
                    t.kind = Single(Tokens.RBRACE);
                    break;
                case ',':
                    t.kind = Single(Tokens.COMMA);
                    break;
                case '@':
                    t.kind = Single(Tokens.AT);
                    break;
                case ';':
                    t.kind = Single(Tokens.SEMICOLON);
                    break;
                case '.':
                    if (IsDigit(buffer.Peek()))
                        t.kind = ScanNumber();
                    else
                        t.kind = Single(Tokens.DOT);
                    break;
                default:
                    if (IsDigit(ch))
                        t.kind = ScanNumber();
                    else if (IsNameStart(ch))
                        t.kind = ScanName();
                    else
                        t.kind = Single(noSym);
                    break;
            }
            t.val = t.kind == Tokens.EOF ? string.Empty : new string(tval, 0, tlen);
            OnNextTokenCore();
            return t;
        }

        /// <summary>Takes the current character as the whole token.</summary>
        private int Single(int kind)
        {
            AddCh();
            return kind;
        }

        /// <summary>A name; NOT, AND and OR (any case) are keywords.</summary>
        private int ScanName()
        {
            while (IsNameChar(ch))
                AddCh();
            return literalKinds.TryGetValue(new string(tval, 0, tlen), out int kind) ? kind : Tokens.IDENT;
        }

        /// <summary>A session or mapping variable: '$' or "$$" and the name after it ("$PMSessionName", "$$Load_Date").</summary>
        private int ScanVariable()
        {
            AddCh();
            if (ch == '$')
                AddCh();
            if (!IsNameChar(ch))
                return noSym;
            while (IsNameChar(ch))
                AddCh();
            return Tokens.SESSION_VAR;
        }

        /// <summary>The call prefixes ":LKP", ":SP" and ":UDF" (any case); another word after the colon starts no token.</summary>
        private int ScanCallPrefix()
        {
            AddCh();
            while (IsNameStart(ch))
                AddCh();
            switch (new string(tval, 1, tlen - 1).ToUpperInvariant())
            {
                case "LKP":
                    return Tokens.LKP;
                case "SP":
                    return Tokens.SP;
                case "UDF":
                    return Tokens.UDF;
                default:
                    return noSym;
            }
        }

        /// <summary>An integer ("12") or a real ("1.5", ".5", "2.", "1e-3"), as written.</summary>
        private int ScanNumber()
        {
            int kind = Tokens.INTCON;
            while (IsDigit(ch))
                AddCh();
            if (ch == '.')
            {
                kind = Tokens.REALCON;
                AddCh();
                while (IsDigit(ch))
                    AddCh();
            }
            if (ch == 'e' || ch == 'E')
            {
                var next = buffer.Peek();
                if (IsDigit(next) || ((next == '+' || next == '-') && IsDigit(PeekSecond())))
                {
                    kind = Tokens.REALCON;
                    AddCh();
                    if (ch == '+' || ch == '-')
                        AddCh();
                    while (IsDigit(ch))
                        AddCh();
                }
            }
            return kind;
        }

        /// <summary>A string with its quotes; inside, a doubled quote stands for one. A string the input ends in starts no token.</summary>
        private int ScanString()
        {
            AddCh();
            while (true)
            {
                if (ch == Buffer.EOF)
                    return noSym;
                if (ch == '\'')
                {
                    AddCh();
                    if (ch != '\'')
                        return Tokens.STRINGCON;
                }
                AddCh();
            }
        }

        /// <summary>The rest of a line comment whose two first characters are current ("--" or "//"), up to the line end.</summary>
        private int ScanLineComment()
        {
            while (ch != Buffer.EOF && ch != LineFeed && ch != CarriageReturn)
                AddCh();
            return Tokens.LINECOMMENT;
        }

        /// <summary>The rest of a block comment from its '*', through "*/" (or the end of the input).</summary>
        private int ScanBlockComment()
        {
            AddCh();
            while (ch != Buffer.EOF)
            {
                if (ch == '*' && buffer.Peek() == '/')
                {
                    AddCh();
                    AddCh();
                    break;
                }
                AddCh();
            }
            return Tokens.BLOCKCOMMENT;
        }

        /// <summary>The character after the next one.</summary>
        private int PeekSecond()
        {
            var chars = GetPeekCharacters(2);
            return chars[1];
        }

        private static bool IsDigit(int c) => c >= '0' && c <= '9';

        private static bool IsNameStart(int c) => c == '_' || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');

        private static bool IsNameChar(int c) => IsNameStart(c) || IsDigit(c);
    }
}
