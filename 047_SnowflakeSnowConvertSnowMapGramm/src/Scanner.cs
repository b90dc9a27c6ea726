// The SnowMap grammar scanner (not in the first commit: SnowMapGrammarParser creates it in CreateScanner),
// written from the token kinds of Tokens.cs, the texts the AST gives its tokens (KeywordExt, PunctuatorExt:
// "=>", ",", ".", "[", "]", "{", "}", ";", "_") and the comment marks of SMapLanguageServices ("//", "/* */"):
// - the rule keywords type, package, function and field (case-insensitive) and names (letters, digits,
//   '_' and '$', not starting with a digit; a lone '_' is UNDERSCORE);
// - the punctuators; a parameter clause is opened by '{' (the AST's text for LPar) or '(' (the token's name)
//   and closed by '}' or ')';
// - comments for SMapCommentsFilter: "// ..." to the end of the line (LINECOMMENT), and "/* ... */" as one
//   BLOCKCOMMENT token, or, when it spans lines, one BLOCKCOMMENTPART per line before the BLOCKCOMMENT of
//   its last line;
// - a character that starts no token is handed out alone with a kind no rule matches.
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Snowflake.SnowConvert.SnowMapGrammar.Parser
{
    public class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        /// <summary>The kind of a character that starts no token (one past the last kind, UNDERSCORE).</summary>
        private const int NoSym = Tokens.UNDERSCORE + 1;

        /// <summary>The state of a block comment that continues on the next line.</summary>
        private const int InBlockComment = 1;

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
            literalKinds.Add("type", Tokens.TYPE);
            literalKinds.Add("package", Tokens.PACKAGE);
            literalKinds.Add("function", Tokens.FUNCTION);
            literalKinds.Add("field", Tokens.FIELD);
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
            // Inside a block comment the next line goes on with it, indentation included.
            if (ScanState != InBlockComment)
            {
                while (ch == ' ' || ch == '\t' || ch == LineFeed || ch == CarriageReturn)
                {
                    OnCharReadCore();
                    NextCh();
                }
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
            if (ScanState == InBlockComment)
                t.kind = ScanBlockComment();
            else if (ch == Buffer.EOF)
                t.kind = Tokens.EOF;
            else if (ch == '/' && buffer.Peek() == '/')
            {
                while (ch != LineFeed && ch != CarriageReturn && ch != Buffer.EOF)
                    AddCh();
                t.kind = Tokens.LINECOMMENT;
            }
            else if (ch == '/' && buffer.Peek() == '*')
            {
                AddCh();
                AddCh();
                t.kind = ScanBlockComment();
            }
            else if (ch == '_' && !IsNamePart(buffer.Peek()))
            {
                AddCh();
                t.kind = Tokens.UNDERSCORE;
            }
            else if (IsNameStart(ch))
            {
                while (IsNamePart(ch))
                    AddCh();
                t.kind = literalKinds.TryGetValue(new string(tval, 0, tlen), out int keyword) ? keyword : Tokens.NAME;
            }
            else if (ch == '=' && buffer.Peek() == '>')
            {
                AddCh();
                AddCh();
                t.kind = Tokens.ARROW;
            }
            else
            {
                t.kind = ch switch
                {
                    ';' => Tokens.SEMICOLON,
                    '[' => Tokens.LBRACKET,
                    ']' => Tokens.RBRACKET,
                    '{' or '(' => Tokens.LPAR,
                    '}' or ')' => Tokens.RPAR,
                    ',' => Tokens.COMMA,
                    '.' => Tokens.DOT,
                    _ => NoSym,
                };
                AddCh();
            }
            t.val = t.kind == Tokens.EOF ? string.Empty : new string(tval, 0, tlen);
            OnNextTokenCore();
            return t;
        }

        /// <summary>
        /// The rest of a block comment on the current line: BLOCKCOMMENT when it ends here (or the input
        /// ends), else BLOCKCOMMENTPART, the line end left for the next token, which goes on with it.
        /// </summary>
        private int ScanBlockComment()
        {
            while (ch != Buffer.EOF)
            {
                if (ch == '*' && buffer.Peek() == '/')
                {
                    AddCh();
                    AddCh();
                    if (ScanState == InBlockComment)
                        PopState();
                    return Tokens.BLOCKCOMMENT;
                }
                if (ch == LineFeed)
                {
                    if (ScanState != InBlockComment)
                        PushState(InBlockComment);
                    // The line end belongs to neither line's text.
                    NextCh();
                    return Tokens.BLOCKCOMMENTPART;
                }
                AddCh();
            }
            if (ScanState == InBlockComment)
                PopState();
            return Tokens.BLOCKCOMMENT;
        }

        private static bool IsNameStart(int c) => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_' || c == '$';

        private static bool IsNamePart(int c) => IsNameStart(c) || (c >= '0' && c <= '9');
    }
}
