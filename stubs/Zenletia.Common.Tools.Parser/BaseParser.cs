// Replaces Zenletia.Common.Tools.Parser.BaseParser and BaseParser<T> of the maker's framework (not in the
// first commit): the base of the generated parsers.
//
// A parse: Init binds the buffer (CreateScanner, CreateCommentsFilter); ParseSource (the language's
// start) reads all tokens through CommentsFilter.ScanAll and runs the start rule on them. Rules take a
// Fragment<Token> and walk it with a cursor (see Zenletia.Matchine.Runtime); each token test goes
// through Token.MλMatch(kind, parser), which asks the parser (MatchToken: the kind, or an identifier
// kind for a token IsIdent accepts) and is followed by MλMatched/MλFailed, which keep the furthest
// matched and failed tokens for error messages. A rule that fails returns null; a rule with a recovery
// calls TryRecover, which turns the tokens up to the recovery's follow set into an error node built by
// the node type's factory and records a ParseError (GetErrorMessage). CreateSourceMetadata hands the
// errors to the source.
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using RObjectTypeTag = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Zenletia.Common.Tools.Parser;

public abstract partial class BaseParser : ITokenMatcher
{
    /// <summary>Error code of a token that was expected but is missing (EXPECT).</summary>
    public const int EXPECTED_UNKNOWN_TYPE = -1;

    /// <summary>The token kind of identifiers: a test for it also accepts the tokens <see cref="IsIdent"/> accepts.</summary>
    protected readonly int identKind;

    /// <summary>The furthest token a test matched.</summary>
    protected Token lastMatchedToken;

    /// <summary>The furthest token a test failed on.</summary>
    protected Token lastTestedToken;

    /// <summary>The match strategy tag the generated tests pass.</summary>
    protected RObjectTypeTag curType = RObjectTypeTag.Default;

    private readonly List<ParseError> errors = new();

    protected BaseParser(int identKind)
    {
        this.identKind = identKind;
    }

    /// <summary>The name of the source being parsed.</summary>
    public string Filename { get; private set; }

    /// <summary>The buffer being parsed.</summary>
    public Zenletia.Parsers.Coco.Buffer Buffer { get; private set; }

    public CancellationToken CancellationToken { get; private set; }

    public Scanner Scanner { get; private set; }

    public CommentsFilter CommentsFilter { get; private set; }

    /// <summary>The errors recorded so far.</summary>
    public IReadOnlyList<ParseError> Errors => errors;

    /// <summary>Binds the parser to a source: makes its scanner and comments filter and clears its state.</summary>
    public virtual void Init(string filename, Zenletia.Parsers.Coco.Buffer buffer, CancellationToken cancellationToken)
    {
        Filename = filename;
        Buffer = buffer;
        CancellationToken = cancellationToken;
        Reset();
        Scanner = CreateScanner(buffer);
        CommentsFilter = CreateCommentsFilter(Scanner) ?? new PlainCommentsFilter(this);
        CommentsFilter.Attach(Scanner);
    }

    /// <summary>Forgets the errors and the matched and failed tokens.</summary>
    public virtual void Reset()
    {
        errors.Clear();
        lastMatchedToken = null;
        lastTestedToken = null;
        nestedTokens = null;
        nestedBuffer = null;
    }

    /// <summary>The scanner of the language.</summary>
    protected virtual Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        => throw new NotSupportedException($"{GetType().FullName} has no scanner.");

    /// <summary>The comments filter of the language (the default keeps no comments).</summary>
    protected virtual CommentsFilter CreateCommentsFilter(Scanner scanner) => null;

    /// <summary>Whether <paramref name="token"/> may stand for an identifier (keywords that are not reserved).</summary>
    protected virtual bool IsIdent(Token token) => false;

    /// <summary>True when <paramref name="token"/> matches the kind <paramref name="kind"/>.</summary>
    public virtual bool MatchToken(Token token, int kind)
    {
        CancellationToken.ThrowIfCancellationRequested();
        if (token == null)
            return false;
        if (token.kind == kind)
            return true;
        return kind == identKind && IsIdent(token);
    }

    /// <summary>True when <paramref name="token"/> matches the kind <paramref name="kind"/> (the parser-side spelling of Token.MλMatch).</summary>
    protected bool MλMatch<TR>(Token token, int kind, ITokenMatcher parser, TR type = default) => token != null && parser.MatchToken(token, kind);

    protected bool MλMatch(Token token, int kind) => token != null && MatchToken(token, kind);

    /// <summary>True when <paramref name="token"/> matches <paramref name="kind"/>; records the outcome as Match does (208's hand-written rules).</summary>
    protected bool Check(Token token, int kind)
    {
        if (MλMatch(token, kind))
        {
            MλMatched(token);
            return true;
        }
        MλFailed(token);
        return false;
    }

    /// <summary>
    /// The form hand-written rules (144's) match one token in: the first token of <paramref name="fragment"/>
    /// when it matches <paramref name="kind"/> (the fragment then ends after it, so the rule's next
    /// <c>New()</c> starts behind it), else null.
    /// </summary>
    protected Token Match(Fragment<Token> fragment, int kind)
    {
        var cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
        if (fragment.MλAlloc(ref cursor))
        {
            var rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                var token = cursor.c.Value;
                if (MλMatch(token, kind))
                {
                    MλMatched(token);
                    cursor.c.SyncParent();
                    return token;
                }
                MλFailed(token);
            }
            cursor.c.Reset(rootIndex);
        }
        return null;
    }

    #region matched / failed tokens

    /// <summary>Notes that <paramref name="token"/> matched; returns true.</summary>
    public bool MλMatched(Token token)
    {
        if (token != null && (lastMatchedToken == null || token.pos >= lastMatchedToken.pos))
            lastMatchedToken = token;
        return true;
    }

    /// <summary>Notes that a test failed on <paramref name="token"/>; returns false.</summary>
    public bool MλFailed(Token token)
    {
        if (token != null && (lastTestedToken == null || token.pos >= lastTestedToken.pos))
            lastTestedToken = token;
        return false;
    }

    public bool MλMatched<TR>(TR type, Token token) => MλMatched(token);

    public bool MλFailed<TR>(TR type, Token token) => MλFailed(token);

    public bool Matched(Token token) => MλMatched(token);

    public bool Failed(Token token) => MλFailed(token);

    public bool λMatched(Token token) => MλMatched(token);

    public bool λFailed(Token token) => MλFailed(token);

    public bool mMatched(Token token) => MλMatched(token);

    public bool mFailed(Token token) => MλFailed(token);

    public bool MatchDone(Token token) => MλMatched(token);

    public bool MatchFailed(Token token) => MλFailed(token);

    /// <summary>True when a rule result stands for a failed match (null).</summary>
    protected static bool MλIsFail<T>(T value) => value is null;

    protected static bool IsFail<T>(T value) => value is null;

    #endregion

    #region metadata

    /// <summary>The source location of a token.</summary>
    public static LocationInfo LocationOf(Token token)
    {
        if (token == null)
            return default;
        string text = token.val ?? string.Empty;
        int endLine = token.line;
        int endCol = token.col + text.Length;
        int lastBreak = text.LastIndexOf('\n');
        if (lastBreak >= 0)
        {
            endLine += text.Count(c => c == '\n');
            endCol = text.Length - lastBreak;
        }
        return new LocationInfo(token.pos, token.pos + text.Length, token.line, token.col, endLine, endCol)
        {
            VSpacing = token.VSpacing,
            HSpacing = token.HSpacingRecorded ? HSpacingFactory.Create(token.HSpacingTabs, token.HSpacingSpaces) : null,
        };
    }

    private AtomMetadata metadata;

    /// <summary>The location and the comments the filter gave <paramref name="token"/>.</summary>
    private AtomMetadata MetadataOf(Token token)
        => new AtomMetadata(LocationOf(token), CommentsFilter?.GetTokenComments(token));

    /// <summary>
    /// The metadata (location, and the comments the filter gave the token) of the node built from
    /// <paramref name="token"/>. Node constructors take it by reference; the reference is to the
    /// parser's scratch copy, valid until the next call.
    /// </summary>
    protected ref AtomMetadata CreateAtomMetadata(Token token)
    {
        metadata = MetadataOf(token);
        return ref metadata;
    }

    /// <summary>
    /// As <see cref="CreateAtomMetadata(Token)"/>. <paramref name="preserveCasing"/> (nearly always false
    /// in the generated code) concerns the atom's text, which the node takes from the token separately:
    /// the metadata is the same either way, the token's location and comments.
    /// </summary>
    protected ref AtomMetadata CreateAtomMetadata(Token token, bool preserveCasing) => ref CreateAtomMetadata(token);

    /// <summary>Fills <paramref name="md"/> with the metadata of <paramref name="token"/> and returns it by reference.</summary>
    protected ref AtomMetadata CreateAtomMetadata(Token token, ref AtomMetadata md, bool preserveCasing = false)
    {
        md = MetadataOf(token);
        return ref md;
    }

    /// <summary>Puts the metadata of <paramref name="token"/> into <paramref name="md"/> and returns the parser's copy by reference.</summary>
    protected ref AtomMetadata CreateAtomMetadata(Token token, out AtomMetadata md)
    {
        md = MetadataOf(token);
        metadata = md;
        return ref metadata;
    }

    /// <summary>
    /// The grammar's POSITION attribute: puts the source position (character offset) of the token after the
    /// cursor into <paramref name="position"/>, or the end of the buffer when there is none; it always
    /// succeeds (true).
    /// </summary>
    protected bool? POSITION(ref Cursor<Token> cursor, ref int position)
    {
        var next = cursor.GetRelativeItem(1);
        position = next?.pos ?? Buffer?.Length ?? 0;
        return true;
    }

    private LocationInfo location;

    /// <summary>
    /// The location of <paramref name="token"/> for a node built without an atom of it. Node constructors
    /// take it by reference; the reference is to the parser's scratch copy, valid until the next call.
    /// </summary>
    protected ref LocationInfo CreateLocationInfo(Token token)
    {
        location = LocationOf(token);
        return ref location;
    }

    /// <summary>Names the source being parsed, for reading the locations of the nodes made from it.</summary>
    protected AstLocatorToken GetLocatorToken() => new AstLocatorToken(Filename);

    /// <summary>What the source made from this parse is given: its name, root and the errors recorded.</summary>
    protected AstSourceMetadata CreateSourceMetadata(Compound root = null)
        => new AstSourceMetadata(Filename, root, errors.ToArray());

    protected AstSourceMetadata CreateSourceMetadata(Compound root, string name)
        => new AstSourceMetadata(name, root, errors.ToArray());

    /// <summary>As <see cref="CreateSourceMetadata(Compound)"/>, written into <paramref name="md"/> (the sources take it by reference).</summary>
    protected ref AstSourceMetadata CreateSourceMetadata(Compound root, ref AstSourceMetadata md)
    {
        md = CreateSourceMetadata(root);
        return ref md;
    }

    /// <summary>The root of a source without statements: it holds the source's comments.</summary>
    protected Compound CreateCommentedRoot()
        => new CommentedRoot(CommentsFilter?.GetAllComments());

    #endregion

    #region errors

    /// <summary>Records an error.</summary>
    public void AddError(ref ParseError error)
    {
        if (error != null)
            errors.Add(error);
    }

    public void AddError(ParseError error) => AddError(ref error);

    /// <summary>
    /// The text of error <paramref name="code"/> found while parsing <paramref name="exprKind"/> at
    /// <paramref name="line"/>/<paramref name="col"/>, starting at token <paramref name="start"/>.
    /// </summary>
    protected virtual ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col, Token start)
    {
        var text = new System.Text.StringBuilder();
        text.Append($"Unexpected '{start?.val}' at line {line}, column {col}: the {exprKind ?? "text"} could not be parsed (error {code}).");
        if (lastMatchedToken != null)
            text.Append($" LAST MATCHING TOKEN: '{lastMatchedToken.val}' at line {lastMatchedToken.line}, column {lastMatchedToken.col}.");
        if (lastTestedToken != null && lastTestedToken != lastMatchedToken)
            text.Append($" FAILED TOKEN: '{lastTestedToken.val}' at line {lastTestedToken.line}, column {lastTestedToken.col}.");
        return ImmutableArray.Create(text.ToString());
    }

    /// <summary>Records the error of a recovery and returns it.</summary>
    protected ParseError ReportError(int code, string exprKind, Token start, IAst node, string message = null)
    {
        var lines = message != null ? ImmutableArray.Create(message) : GetErrorMessage(code, exprKind, start?.line ?? 0, start?.col ?? 0, start);
        var error = new ParseError(code, start?.line ?? 0, start?.col ?? 0, lines, node);
        AddError(ref error);
        return error;
    }

    #endregion

    /// <summary>The parse function of one element of a separated list.</summary>
    public delegate TItem SequenceElementParser<TItem, TParser>(TParser parser, Fragment<Token> fragment);

    /// <summary>Set-up of a nested parser on the tokens left: returns false when it does not apply.</summary>
    public delegate bool NestInit<THost, TNested>(in Fragment<Token> tokens, THost host, out TNested nested);

    /// <summary>The parse a nested parser runs on its tokens.</summary>
    public delegate TResult NestParse<TNested, TArg, TResult>(TNested nested, in Fragment<Token> tokens, TArg arg);
}

/// <summary>
/// A parser whose parse yields a source of type <typeparamref name="T"/>. It is the loader of its
/// language's items (the providers' GetLoader/CreateLoader hand out a new parser): Load reads the item's
/// text from the context's source store in the item's encoding and parses it.
/// </summary>
public abstract class BaseParser<T> : BaseParser, IRepoLoader where T : AstSource
{
    protected BaseParser(int identKind)
        : base(identKind)
    {
    }

    /// <summary>Parses the bound buffer (the language's start rule).</summary>
    protected abstract T ParseSource();

    /// <summary>Parses <paramref name="buffer"/> as the source named <paramref name="filename"/>.</summary>
    public virtual T Parse(string filename, Zenletia.Parsers.Coco.Buffer buffer, CancellationToken cancellationToken = default)
    {
        Init(filename, buffer, cancellationToken);
        return ParseSource();
    }

    /// <summary>Parses <paramref name="code"/> as the source named <paramref name="filename"/>.</summary>
    public T Parse(string filename, string code, CancellationToken cancellationToken)
        => Parse(filename, new Zenletia.Parsers.Coco.Buffers.StringBuffer(code ?? string.Empty), cancellationToken);

    public T Parse(Zenletia.Parsers.Coco.Buffer buffer, CancellationToken cancellationToken = default)
        => Parse(null, buffer, cancellationToken);

    /// <summary>Parses the file at <paramref name="filename"/>.</summary>
    public T Parse(string filename)
        => Parse(filename, File.ReadAllText(filename), default);

    /// <summary>
    /// Parses <paramref name="buffer"/> and gives the source as <typeparamref name="TResult"/> (default when it is
    /// not one); the notebook parsers (169, 107) override it to read the notebook's language first.
    /// </summary>
    public virtual TResult Parse<TResult>(Zenletia.Parsers.Coco.Buffer buffer, CancellationToken cancellationToken)
        => Parse(null, buffer, cancellationToken) is TResult result ? result : default;

    /// <summary>Parses the source of <paramref name="itemName"/>; false when the parse gave no source.</summary>
    public virtual bool Load(string itemName, in LoadContext context, out LoaderResult result)
    {
        var store = context.sourceStore ?? ((IRepoLoader)this).SourceStore;
        string text;
        using (var stream = store.OpenRead(itemName))
        using (var reader = new StreamReader(stream, Loader.GetEncoding(context.host, itemName), detectEncodingFromByteOrderMarks: true))
            text = reader.ReadToEnd();
        var source = Parse(itemName, new Zenletia.Parsers.Coco.Buffers.StringBuffer(text), CancellationToken.None);
        result = new LoaderResult(source);
        return source != null;
    }

    /// <summary>As <see cref="Load"/>, on a worker thread.</summary>
    public virtual Task<LoaderResult> LoadAsync(string itemName, in LoadContext context)
    {
        var copy = context;
        return Task.Run(() =>
        {
            Load(itemName, in copy, out var result);
            return result;
        });
    }
}

/// <summary>The root of a source without statements: no children, the source's comments.</summary>
public sealed class CommentedRoot : Compound
{
    public const int CommentedRootType = -2;

    public CommentedRoot(Sequence<IComment>[] comments)
        : base(0)
    {
        Comments = comments?.Where(s => s != null).SelectMany(s => s).ToList() ?? new List<IComment>();
    }

    /// <summary>The comments of the source.</summary>
    public IReadOnlyList<IComment> Comments { get; }

    protected override int AstType => CommentedRootType;

    protected override int SlotCount => 0;

    protected override int GetSlot(int index, ref Slot slot) => slot.Clear();

    protected override Compound Replace(ReplacerContext ctx) => this;

    public override string GetText() => string.Join(Environment.NewLine, Comments.Select(c => c.Text));
}

/// <summary>The filter of a language without comments: every token goes to the parser.</summary>
internal sealed class PlainCommentsFilter : CommentsFilter
{
    public PlainCommentsFilter(BaseParser parser)
        : base(parser, false)
    {
    }

    protected override bool FilterTokens(ref Token tk, Scanner scanner) => true;

    protected override bool SetTokenComments(Token tk, bool isLast) => false;

    public override Sequence<IComment>[] GetAllComments() => null;
}
