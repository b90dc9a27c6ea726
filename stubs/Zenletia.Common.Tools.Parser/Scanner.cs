// Replaces Zenletia.Common.Tools.Parser.Scanner of the maker's framework (not in the first commit): the
// base of the Coco/R-generated scanners. A scanner reads its Buffer a character at a time (ch, with pos,
// line, col and charPos), collects the characters of the token it is scanning (tval/tlen, AddCh) and
// hands out tokens (t). Each language's scanner supplies NextCh, NextToken (or NextTokenImpl, the
// automaton called once the whitespace is skipped) and its keyword table (InitLiterals/SetupLiterals).
// Scanners keep a stack of states (ScanState, PushState/PopState) for modes such as "inside a block
// comment"; the state at the bottom of the stack is ScriptState.
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Zenletia.Common.Tools.Parser;

public abstract class Scanner
{
    /// <summary>The state a scanner starts in (bit 29): the language's own extensions (ExtendedScan) are on.</summary>
    public const int ScriptState = 1 << 29;

    protected const int LineFeed = 10;
    protected const int CarriageReturn = 13;

    /// <summary>The character source.</summary>
    protected Buffer buffer;

    /// <summary>The current character (Buffer.EOF at the end).</summary>
    protected int ch;

    /// <summary>Buffer offset of the current character.</summary>
    protected int pos;

    /// <summary>Column of the current character (1-based).</summary>
    protected int col;

    /// <summary>Line of the current character (1-based).</summary>
    protected int line;

    /// <summary>Number of characters read before the current one.</summary>
    protected int charPos;

    /// <summary>Line ends still to hand out as '\n' before reading on.</summary>
    protected int oldEols;

    /// <summary>The token being scanned.</summary>
    protected Token t;

    /// <summary>Text of the token being scanned (the first <see cref="tlen"/> characters).</summary>
    protected char[] tval = new char[128];

    protected int tlen;

    /// <summary>Keyword table: text (case-insensitive) to token kind.</summary>
    protected ImmutableDictionary<string, int> literalKinds;

    private readonly Stack<int> states = new();

    protected Scanner(Buffer buffer)
    {
        this.buffer = buffer;
        states.Push(ScriptState);
    }

    /// <summary>The buffer the scanner reads.</summary>
    public Buffer Buffer => buffer;

    /// <summary>The current mode (top of the state stack).</summary>
    public int ScanState => states.Peek();

    /// <summary>Enters a mode.</summary>
    public void PushState(int state) => states.Push(state);

    /// <summary>Leaves the current mode (the starting one is never left).</summary>
    public int PopState() => states.Count > 1 ? states.Pop() : states.Peek();

    /// <summary>Whether whitespace between tokens is skipped (rather than handed out).</summary>
    public virtual bool IsAutoSkip => true;

    /// <summary>A new empty token.</summary>
    public static Token NewToken() => new Token();

    /// <summary>
    /// One token of kind <paramref name="kind"/> made of two adjacent tokens (two '&gt;' read as a
    /// shift operator): it starts where <paramref name="first"/> starts and its text is both texts.
    /// </summary>
    public static Token Combine(Token first, Token second, int kind)
    {
        if (first == null || second == null)
            return first ?? second;
        return new Token
        {
            kind = kind,
            pos = first.pos,
            charPos = first.charPos,
            line = first.line,
            col = first.col,
            val = first.val + second.val,
            pos2 = second.pos2,
            line2 = second.line2,
            col2 = second.col2,
            VSpacing = first.VSpacing,
            HSpacingTabs = first.HSpacingTabs,
            HSpacingSpaces = first.HSpacingSpaces,
            HSpacingRecorded = first.HSpacingRecorded,
        };
    }

    /// <summary>
    /// The two tokens <paramref name="token"/> is made of when it is cut before the character at
    /// <paramref name="index"/> (a name scanned with its trailing dot): the first of kind
    /// <paramref name="firstKind"/>, the second of kind <paramref name="secondKind"/>. The counterpart of
    /// <see cref="Combine(Token, Token, int)"/>; a token on one line is assumed (names and dots are).
    /// </summary>
    public static (Token, Token) SplitToken(Token token, int index, int firstKind, int secondKind)
    {
        var first = new Token
        {
            kind = firstKind,
            pos = token.pos,
            charPos = token.charPos,
            line = token.line,
            col = token.col,
            val = token.val.Substring(0, index),
            pos2 = token.pos + index,
            line2 = token.line,
            col2 = token.col + index,
            VSpacing = token.VSpacing,
            HSpacingTabs = token.HSpacingTabs,
            HSpacingSpaces = token.HSpacingSpaces,
            HSpacingRecorded = token.HSpacingRecorded,
        };
        var second = new Token
        {
            kind = secondKind,
            pos = token.pos + index,
            charPos = token.charPos + index,
            line = token.line,
            col = token.col + index,
            val = token.val.Substring(index),
            pos2 = token.pos2,
            line2 = token.line2,
            col2 = token.col2,
            // The second part follows the first with no white space between them.
            HSpacingRecorded = token.HSpacingRecorded,
        };
        return (first, second);
    }

    /// <summary>Reads the next character into <see cref="ch"/>.</summary>
    protected abstract void NextCh();

    /// <summary>Scans the next token.</summary>
    protected abstract Token NextToken();

    /// <summary>The automaton of the language's tokens, called with <see cref="t"/> started at the current character.</summary>
    protected virtual Token NextTokenImpl(int recEnd) => throw new InvalidOperationException($"{GetType().FullName} has no token automaton.");

    /// <summary>Fills <see cref="literalKinds"/>.</summary>
    protected virtual void InitLiterals()
    {
        if (literalKinds == null)
        {
            var builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.OrdinalIgnoreCase);
            SetupLiterals(builder);
            literalKinds = builder.ToImmutable();
        }
    }

    /// <summary>Adds the language's keywords to <paramref name="literalKinds"/>.</summary>
    protected virtual void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
    {
    }

    /// <summary>Language hook run before a token is scanned (it may scan the token itself and set t.kind).</summary>
    protected virtual void ExtendedScan(ref int tstart)
    {
    }

    /// <summary>Language hook run after a token was scanned (mode changes).</summary>
    protected virtual void ExtendedOnNextToken()
    {
    }

    // Hooks for observers of the scanning (all empty here).
    protected virtual void OnInitCore() { }
    protected virtual void OnNewLineCore() { }
    protected virtual void OnCharReadCore() { }
    protected virtual void OnAddChCore() { }
    protected virtual void OnNewTokenCore() { }
    protected virtual void OnNextTokenCore() { }

    /// <summary>Appends the current character to the token text and reads the next one.</summary>
    protected void AddCh()
    {
        if (tlen >= tval.Length)
            Array.Resize(ref tval, tval.Length * 2);
        if (ch != Buffer.EOF)
        {
            tval[tlen++] = (char)ch;
            OnAddChCore();
            NextCh();
        }
    }

    /// <summary>Puts the scanner right after the first <see cref="tlen"/> characters of the token <see cref="t"/>.</summary>
    protected void SetScannerBehindT()
    {
        buffer.Pos = t.pos;
        NextCh();
        line = t.line;
        col = t.col;
        charPos = t.charPos;
        for (int i = 0; i < tlen; i++)
        {
            OnAddChCore();
            NextCh();
        }
    }

    /// <summary>The next <paramref name="count"/> characters after the current one (unread ones are '\0').</summary>
    protected char[] GetPeekCharacters(int count)
    {
        var chars = new char[count];
        buffer.Peek(count, chars);
        return chars;
    }

    /// <summary>Takes the current character and the next <paramref name="count"/> ones as a token of kind <paramref name="kind"/>.</summary>
    protected void ScanExtensionAssignToken(int count, int kind)
    {
        for (int i = 0; i <= count; i++)
            AddCh();
        t.kind = kind;
    }

    /// <summary>Scans the next token into <paramref name="token"/>; false once the end of the input was handed out.</summary>
    public bool Next(ref Token token)
    {
        if (atEnd)
            return false;
        token = Scan();
        return true;
    }

    /// <summary>Scans the next token.</summary>
    public Token GetNextToken() => Scan();

    private bool atEnd;

    /// <summary>The line the token handed out last ends on (for <see cref="Token.VSpacing"/>).</summary>
    private int lastLine = 1;

    /// <summary>Scans the next token and remembers when the end of the input was reached.</summary>
    public Token Scan()
    {
        var token = NextToken();
        token.VSpacing = Math.Max(0, token.line - lastLine);
        RecordHSpacing(token);
        lastLine = token.line + (token.val == null ? 0 : token.val.Count(c => c == '\n'));
        if (token.kind == 0)
            atEnd = true;
        return token;
    }

    /// <summary>Counts the tabs and spaces right before <paramref name="token"/> back to the previous line end or other character.</summary>
    private void RecordHSpacing(Token token)
    {
        if (buffer == null)
            return;
        int tabs = 0, spaces = 0;
        for (int p = token.pos - 1; p >= 0; p--)
        {
            var c = buffer.GetString(p, p + 1);
            if (c == " ")
                spaces++;
            else if (c == "\t")
                tabs++;
            else
                break;
        }
        token.HSpacingTabs = tabs;
        token.HSpacingSpaces = spaces;
        token.HSpacingRecorded = true;
    }

    /// <summary>Puts the scanner on line <paramref name="line"/>, column <paramref name="col"/> (for a scan that starts inside a text).</summary>
    public void SetPosition(int line, int col, int charPos)
    {
        this.line = line;
        this.col = col;
        this.charPos = charPos;
    }
}
