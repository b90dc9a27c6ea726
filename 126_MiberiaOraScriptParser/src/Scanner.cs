// Added: Miberia.Ora.Script.Parser.Scanner (the scanner ScriptParser.CreateScanner makes) is used by the first
// commit but not held by it; written from its callers: the token table of this part (Tokens.cs), the rules of
// ScriptParser and its comments filter, on the pattern of the other script scanners (124's). It cuts a SQL*Plus
// script into the tokens the script rules read; the text of each SQL statement is scanned again by the nested
// OraParser. What it hands out:
// - the SQL*Plus keywords of the table (14..194, the long and the short forms, case aside) and identifiers
//   (1; also "quoted" names and &substitution variables), numbers (2, 3), strings (4, with q'[...]' quoting),
//   the punctuators , ( ) ; / @ @@ = (6..13), any other character as kind 195 (the code the table leaves
//   unused), and the trivia the comments filter keeps: "--" line comments (196), runs of special whitespace
//   (197) and "/* */" block comments, one piece per line (20001) up to the closing piece (20000);
// - after a command that takes the rest of its line as text (PROMPT, REMARK, HOST, APPEND, CHANGE, START,
//   @ and @@, each in its short forms too) given at the start of a command line, that rest as one text
//   argument (20005); PROMPT and REMARK without text get an empty one;
// - after SPOOL, a file name that is not a plain word as one file path token (20006);
// - for a wrapped unit (CREATE ... WRAPPED at the end of a line), the WRAPPED marker (20002), each line of
//   the encoded body (20003), its last line (20004), then the "/" that closes it.
// A line starts a command when no SQL statement is open: at the start, after a ";" that ends a SQL statement,
// after a "/" on a line of its own, after a blank line that ends a SQL statement and after each SQL*Plus
// command line. PL/SQL units (DECLARE, BEGIN, CREATE PACKAGE/PROCEDURE/FUNCTION/TRIGGER/TYPE/LIBRARY/JAVA)
// hold ";" inside: only a "/" on its own line ends them.
using System.Reflection;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.Ora.Script.Parser
{
    public class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        /// <summary>The state of a block comment left open at a line end.</summary>
        private const int InBlockComment = (1 << 28) + (1 << 30);

        /// <summary>The kind of a character that starts no token of the script grammar (195, unused by the token table).</summary>
        public const int OtherToken = 195;

        /// <summary>The keywords of the token table by their text (WRAPPED2 is the COLUMN option WRAPPED).</summary>
        private static readonly Dictionary<string, int> Keywords = typeof(Tokens)
            .GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.FieldType == typeof(int) && f.Name.StartsWith("_", StringComparison.Ordinal))
            .Select(f => (Name: f.Name.Substring(1), Kind: (int)f.GetValue(null)))
            .Where(k => k.Kind >= Tokens.A && k.Kind <= Tokens.XQUERY)
            .ToDictionary(k => k.Kind == Tokens.WRAPPED2 ? "WRAPPED" : k.Name, k => k.Kind, StringComparer.OrdinalIgnoreCase);

        /// <summary>The keywords a SQL*Plus command line starts with (OraScriptsStat's alternatives).</summary>
        private static readonly HashSet<int> CommandKinds = new()
        {
            Tokens.ACC, Tokens.ACCEPT, Tokens.A, Tokens.APP, Tokens.APPEND, Tokens.ARCHIVE, Tokens.ATTR, Tokens.ATTRIBUTE,
            Tokens.BRE, Tokens.BREAK, Tokens.BTI, Tokens.BTITLE, Tokens.C, Tokens.CHANGE, Tokens.CL, Tokens.CLE, Tokens.CLEAR,
            Tokens.COL, Tokens.COLUMN, Tokens.COMP, Tokens.COMPUTE, Tokens.DEF, Tokens.DEFINE, Tokens.EXIT, Tokens.HO,
            Tokens.HOST, Tokens.PRO, Tokens.PROMPT, Tokens.QUIT, Tokens.REM, Tokens.REMARK, Tokens.REPH, Tokens.REPHEADER,
            Tokens.REPF, Tokens.REPFOOTER, Tokens.SET, Tokens.SHO, Tokens.SHOW, Tokens.SPO, Tokens.SPOO, Tokens.SPOOL,
            Tokens.START, Tokens.TTI, Tokens.TTITLE, Tokens.WHENEVER,
        };

        /// <summary>The commands whose argument is the rest of their line.</summary>
        private static readonly HashSet<int> TextArgumentCommands = new()
        {
            Tokens.PRO, Tokens.PROMPT, Tokens.REM, Tokens.REMARK, Tokens.HO, Tokens.HOST, Tokens.A, Tokens.APP, Tokens.APPEND,
            Tokens.C, Tokens.CHANGE, Tokens.START,
        };

        /// <summary>The units a CREATE makes that are PL/SQL (closed by "/" only).</summary>
        private static readonly HashSet<string> PlsqlUnits = new(StringComparer.OrdinalIgnoreCase)
        {
            "PACKAGE", "PROCEDURE", "FUNCTION", "TRIGGER", "TYPE", "LIBRARY", "JAVA",
        };

        /// <summary>The words that may stand between CREATE and the kind of the unit.</summary>
        private static readonly HashSet<string> CreateModifiers = new(StringComparer.OrdinalIgnoreCase)
        {
            "OR", "REPLACE", "EDITIONABLE", "NONEDITIONABLE", "EDITIONING", "FORCE", "NOFORCE", "PUBLIC", "AND", "RESOLVE",
            "COMPILE", "NOCOPY", "SHARING", "METADATA", "NONE", "=",
        };

        private enum Pending
        {
            None,
            /// <summary>The rest of the line is a text argument.</summary>
            TextArgument,
            /// <summary>As TextArgument, and an empty rest still makes one.</summary>
            TextArgumentOrEmpty,
            /// <summary>A file name follows (SPOOL).</summary>
            FilePath,
        }

        private Pending pending;

        /// <summary>A SQL statement (or PL/SQL unit) is open.</summary>
        private bool inSql;

        /// <summary>The open statement is a PL/SQL unit.</summary>
        private bool plsql;

        /// <summary>The open statement is a CREATE whose kind is not known yet.</summary>
        private bool createUndecided;

        /// <summary>Inside the body of a wrapped unit; <see cref="wrappedLastLine"/> is where its last line starts.</summary>
        private bool inWrapped;
        private int wrappedLastLine;

        /// <summary>The line the last token that is not trivia ended on (0 before the first one).</summary>
        private int lastCodeLine;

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
            bool restOfLine = !inComment && (pending == Pending.TextArgument || pending == Pending.TextArgumentOrEmpty);
            if (inComment)
            {
                // The line end that stopped the previous piece is not part of the comment's text.
                while (ch == LineFeed || ch == CarriageReturn)
                    NextCh();
            }
            else if (restOfLine)
            {
                while (ch == ' ' || ch == '\t')
                    NextCh();
            }
            else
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
            int tstart = 0;

            if (inComment)
                ScanBlockCommentContinuation();
            else if (restOfLine)
                ScanTextArgument();
            else if (inWrapped)
                ScanWrappedLine();
            else
                ScanToken(ref tstart);

            t.val = tlen - tstart <= 0 ? string.Empty : new string(tval, tstart, tlen - tstart);
            if (t.kind == Tokens._BLOCKCOMMENTPART && !inComment)
                PushState(InBlockComment);
            else if (t.kind == Tokens._BLOCKCOMMENT && inComment)
                PopState();
            if (!IsTrivia(t.kind))
                Track();
            OnNextTokenCore();
            return t;
        }

        private static bool IsTrivia(int kind)
            => kind == Tokens._LINECOMMENT || kind == Tokens._SPECIALWHITESPACECOMMENT
               || kind == Tokens._BLOCKCOMMENT || kind == Tokens._BLOCKCOMMENTPART;

        /// <summary>Keeps the command / SQL state up to date with the token just scanned.</summary>
        private void Track()
        {
            bool firstOnLine = t.line > lastCodeLine;
            // A blank line ends an open SQL statement (not a PL/SQL unit).
            if (firstOnLine && inSql && !plsql && lastCodeLine > 0 && t.line - lastCodeLine >= 2)
                inSql = false;
            lastCodeLine = t.line + (t.val?.Count(c => c == '\n') ?? 0);
            var previous = pending;
            pending = Pending.None;
            if (previous != Pending.None || t.kind == Tokens._EOF)
                return;

            if (firstOnLine && !inSql)
            {
                if (CommandKinds.Contains(t.kind) || t.kind == Tokens._AT || t.kind == Tokens._DOUBLEAT)
                {
                    if (TextArgumentCommands.Contains(t.kind) || t.kind == Tokens._AT || t.kind == Tokens._DOUBLEAT)
                    {
                        bool emptyAllowed = t.kind == Tokens._PROMPT || t.kind == Tokens._PRO || t.kind == Tokens._REM || t.kind == Tokens._REMARK;
                        pending = emptyAllowed ? Pending.TextArgumentOrEmpty : Pending.TextArgument;
                    }
                    else if (t.kind == Tokens._SPOOL || t.kind == Tokens._SPOO || t.kind == Tokens._SPO)
                    {
                        pending = Pending.FilePath;
                    }
                    return;
                }
                if (t.kind == Tokens._SLASH || t.kind == Tokens._SEMICOLON)
                    return;
                inSql = true;
                plsql = IsWord("DECLARE") || IsWord("BEGIN");
                createUndecided = IsWord("CREATE");
                return;
            }

            if (!inSql)
                return;
            if (createUndecided && t.kind != Tokens._STRINGCON)
            {
                if (!CreateModifiers.Contains(t.val))
                {
                    createUndecided = false;
                    plsql = PlsqlUnits.Contains(t.val);
                }
            }
            if (t.kind == Tokens._SEMICOLON && !plsql)
                inSql = false;
            else if (t.kind == Tokens._SLASH && firstOnLine && RestOfLineIsEmpty())
                inSql = false;
            else if (plsql && IsWord("WRAPPED") && RestOfLineIsEmpty())
            {
                t.kind = Tokens._WRAPPED;
                StartWrappedBody();
            }
        }

        private bool IsWord(string word) => string.Equals(t.val, word, StringComparison.OrdinalIgnoreCase);

        /// <summary>True when only spaces and tabs stand between the current character and the line end.</summary>
        private bool RestOfLineIsEmpty()
        {
            if (ch != ' ' && ch != '\t')
                return ch == LineFeed || ch == CarriageReturn || ch == Buffer.EOF;
            int start = buffer.Pos;
            try
            {
                while (true)
                {
                    int c = buffer.Read();
                    if (c == ' ' || c == '\t')
                        continue;
                    return c == LineFeed || c == CarriageReturn || c == Buffer.EOF;
                }
            }
            finally
            {
                buffer.Pos = start;
            }
        }

        /// <summary>Notes where the encoded body after WRAPPED ends: its last line before a "/" line (or the end).</summary>
        private void StartWrappedBody()
        {
            // From the character after WRAPPED: the rest of its line is empty (checked by the caller), the
            // body starts on the next line.
            int offset = pos;
            string rest = buffer.GetString(offset, int.MaxValue);
            int lastLineStart = -1;
            int eol = rest.IndexOf('\n');
            int i = eol < 0 ? rest.Length : eol + 1;
            while (i < rest.Length)
            {
                int end = rest.IndexOf('\n', i);
                if (end < 0)
                    end = rest.Length;
                string text = rest.Substring(i, end - i).Trim();
                if (text == "/")
                    break;
                if (text.Length > 0)
                {
                    string raw = rest.Substring(i, end - i);
                    lastLineStart = offset + i + (raw.Length - raw.TrimStart().Length);
                }
                i = end + 1;
            }
            inWrapped = lastLineStart >= 0;
            wrappedLastLine = lastLineStart;
        }

        /// <summary>One line of a wrapped body (the line end is not part of it), or the "/" that closes it.</summary>
        private void ScanWrappedLine()
        {
            if (ch == Buffer.EOF)
            {
                inWrapped = false;
                t.kind = Tokens._EOF;
                return;
            }
            if (ch == '/' && RestOfLineIsEmptyAfterThis())
            {
                AddCh();
                inWrapped = false;
                inSql = false;
                t.kind = Tokens._SLASH;
                return;
            }
            bool last = pos >= wrappedLastLine;
            while (ch != Buffer.EOF && ch != LineFeed && ch != CarriageReturn)
                AddCh();
            while (tlen > 0 && (tval[tlen - 1] == ' ' || tval[tlen - 1] == '\t'))
                tlen--;
            t.kind = last ? Tokens._WRAPPED_LINE_END : Tokens._WRAPPED_LINE;
            if (last)
                inWrapped = false;
        }

        /// <summary>True when the current character is the only one (spaces aside) left on its line.</summary>
        private bool RestOfLineIsEmptyAfterThis()
        {
            int start = buffer.Pos;
            try
            {
                while (true)
                {
                    int c = buffer.Read();
                    if (c == ' ' || c == '\t')
                        continue;
                    return c == LineFeed || c == CarriageReturn || c == Buffer.EOF;
                }
            }
            finally
            {
                buffer.Pos = start;
            }
        }

        /// <summary>The rest of the line (trailing spaces aside) as a text argument; none when it is empty, unless the command allows an empty one.</summary>
        private void ScanTextArgument()
        {
            var mode = pending;
            pending = Pending.None;
            while (ch != Buffer.EOF && ch != LineFeed && ch != CarriageReturn)
                AddCh();
            while (tlen > 0 && (tval[tlen - 1] == ' ' || tval[tlen - 1] == '\t'))
                tlen--;
            if (tlen == 0 && mode != Pending.TextArgumentOrEmpty)
            {
                // Nothing to hand out: go on with the next token.
                int tstart = 0;
                while (ch == ' ' || ch == '\t' || ch == LineFeed || ch == CarriageReturn)
                    NextCh();
                t.pos = pos;
                t.col = col;
                t.line = line;
                t.charPos = charPos;
                if (inWrapped)
                    ScanWrappedLine();
                else
                    ScanToken(ref tstart);
                return;
            }
            t.kind = Tokens._TEXTARGUMENT;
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
            if (Zenletia.Common.Tools.Parser.SpecialWhitespace.IsSpecial(c))
            {
                while (ch != Buffer.EOF && Zenletia.Common.Tools.Parser.SpecialWhitespace.IsSpecial(ch))
                    AddCh();
                t.kind = Tokens._SPECIALWHITESPACECOMMENT;
                return;
            }
            if (pending == Pending.FilePath && IsFilePath())
            {
                while (ch != Buffer.EOF && ch != ' ' && ch != '\t' && ch != LineFeed && ch != CarriageReturn)
                    AddCh();
                t.kind = Tokens._FILEPATH;
                return;
            }
            if ((c == 'q' || c == 'Q') && buffer.Peek() == '\'')
            {
                ScanAlternativeQuote();
                return;
            }
            if ((c == 'n' || c == 'N') && buffer.Peek() == '\'')
            {
                AddCh();
                ScanQuoted('\'');
                t.kind = Tokens._STRINGCON;
                return;
            }
            if ((c == 'x' || c == 'X') && buffer.Peek() == '\'')
            {
                AddCh();
                ScanQuoted('\'');
                t.kind = Tokens._HEXCON;
                return;
            }
            if (char.IsLetter(c) || c == '_' || c == '&')
            {
                while (ch == '&')
                    AddCh();
                while (ch != Buffer.EOF && (char.IsLetterOrDigit((char)ch) || ch == '_' || ch == '$' || ch == '#'))
                    AddCh();
                string word = new string(tval, 0, tlen);
                t.kind = Keywords.TryGetValue(word, out int kind) ? kind : Tokens._IDENT;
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
                    ScanQuoted('"');
                    t.kind = Tokens._IDENT;
                    return;
                case ',':
                    AddCh();
                    t.kind = Tokens._COMMA;
                    return;
                case '(':
                    AddCh();
                    t.kind = Tokens._LPAR;
                    return;
                case ')':
                    AddCh();
                    t.kind = Tokens._RPAR;
                    return;
                case ';':
                    AddCh();
                    t.kind = Tokens._SEMICOLON;
                    return;
                case '/':
                    AddCh();
                    t.kind = Tokens._SLASH;
                    return;
                case '=':
                    AddCh();
                    t.kind = Tokens._ASSIGN;
                    return;
                case '@':
                    AddCh();
                    if (ch == '@')
                    {
                        AddCh();
                        t.kind = Tokens._DOUBLEAT;
                        return;
                    }
                    t.kind = Tokens._AT;
                    return;
                default:
                    AddCh();
                    t.kind = OtherToken;
                    return;
            }
        }

        /// <summary>True when the word at the current character holds more than word characters (a file name such as out.log).</summary>
        private bool IsFilePath()
        {
            if (ch == '\'' || ch == '"')
                return false;
            int start = buffer.Pos;
            try
            {
                int c = ch;
                while (c != Buffer.EOF && c != ' ' && c != '\t' && c != LineFeed && c != CarriageReturn)
                {
                    if (!(char.IsLetterOrDigit((char)c) || c == '_' || c == '$' || c == '#'))
                        return c != ';';
                    c = buffer.Read();
                }
                return false;
            }
            finally
            {
                buffer.Pos = start;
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
                    t.kind = Tokens._BLOCKCOMMENT;
                    return;
                }
                if (ch == LineFeed || ch == CarriageReturn)
                {
                    t.kind = Tokens._BLOCKCOMMENTPART;
                    return;
                }
                if (ch == '*' && buffer.Peek() == '/')
                {
                    AddCh();
                    AddCh();
                    tlen -= 2;
                    t.kind = Tokens._BLOCKCOMMENT;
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

        /// <summary>Oracle's alternative quoting: q'X...X' where X is any character and (, [, {, &lt; close with their pair.</summary>
        private void ScanAlternativeQuote()
        {
            AddCh();
            AddCh();
            if (ch == Buffer.EOF)
            {
                t.kind = Tokens._STRINGCON;
                return;
            }
            int open = ch;
            int close = open switch { '(' => ')', '[' => ']', '{' => '}', '<' => '>', _ => open };
            AddCh();
            while (ch != Buffer.EOF)
            {
                if (ch == close && buffer.Peek() == '\'')
                {
                    AddCh();
                    AddCh();
                    break;
                }
                AddCh();
            }
            t.kind = Tokens._STRINGCON;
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
    }
}
