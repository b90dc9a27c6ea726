// Replaces the rule helpers of Zenletia.Common.Tools.Parser.BaseParser of the maker's framework (not in
// the first commit): separated lists (Seq), error recovery (TryRecover, EXPECT) and nested parsing (Nest:
// a script parser hands the text of a statement to the SQL parser of its language).
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;

namespace Zenletia.Common.Tools.Parser;

public abstract partial class BaseParser
{
    #region separated lists

    /// <summary>
    /// Parses a list of <paramref name="min"/> to <paramref name="max"/> elements separated by tokens of
    /// kind <paramref name="separator"/> from the start of <paramref name="fragment"/>, appending them to
    /// <paramref name="items"/> and <paramref name="separators"/>. A separator is taken only when an
    /// element follows it; <paramref name="emptyAllowed"/> lets an element be missing between two
    /// separators (null is bound for it). Returns true (the fragment records how far the list went), or
    /// null (the generated code's fail value: "is null", FailTest.Nullable) when fewer than <paramref name="min"/> elements were found (the lists are put back).
    /// </summary>
    protected bool? Seq<TItem, TParser>(TParser parser, ref readonly Fragment<Token> fragment, SequenceElementParser<TItem, TParser> element,
        int separator, ref IList<TItem> items, ref IList<Token> separators, bool emptyAllowed, int min, int max)
        => SeqCore(parser, fragment, element, separator, null, ref items, ref separators, emptyAllowed, min, max);

    /// <summary>
    /// As <see cref="Seq{TItem, TParser}"/>; an element that does not parse after a separator (or as the
    /// first of a list that needs one) is recovered with <paramref name="recovery"/>: its text becomes an
    /// error node made by <paramref name="factory"/>.
    /// </summary>
    protected bool? Seq<TItem, TParser, TError>(TParser parser, ref readonly Fragment<Token> fragment, SequenceElementParser<TItem, TParser> element,
        int separator, RecoverySetup recovery, Factory<TError> factory, ref IList<TItem> items, ref IList<Token> separators, bool emptyAllowed, int min, int max)
        where TError : class, TItem
        => SeqCore(parser, fragment, element, separator, Recovering<TItem, TError>(recovery, factory), ref items, ref separators, emptyAllowed, min, max);

    private Func<Fragment<Token>, TItem> Recovering<TItem, TError>(RecoverySetup recovery, Factory<TError> factory)
        where TError : class, TItem
        => recovery == null || factory == null ? null : f => TryRecover(in f, recovery, factory);

    private bool? SeqCore<TItem, TParser>(TParser parser, Fragment<Token> fragment, SequenceElementParser<TItem, TParser> element,
        int separator, Func<Fragment<Token>, TItem> recover, ref IList<TItem> items, ref IList<Token> separators, bool emptyAllowed, int min, int max)
    {
        int itemCount = items?.Count ?? 0;
        int separatorCount = separators?.Count ?? 0;
        var cursor = new Cursor<Token>(fragment);
        int count = 0;
        int end = cursor.RootIndex;
        bool afterSeparator = false;
        while (count < max)
        {
            cursor.Save();
            var elementFragment = cursor.CreateFragment();
            TItem item = element(parser, elementFragment);
            if (item is not null)
            {
                cursor.Sync();
                cursor.Commit();
            }
            else
            {
                cursor.Rollback();
                if (recover != null && (afterSeparator || (count == 0 && min > 0)))
                {
                    var recovered = recover(elementFragment);
                    if (recovered is not null)
                    {
                        item = recovered;
                        cursor.Reset(elementFragment.EndIndex);
                    }
                }
                if (item is null)
                {
                    if (!(afterSeparator && emptyAllowed))
                        break;
                }
            }
            Bindings.Add(ref items, item);
            count++;
            end = cursor.RootIndex;
            afterSeparator = false;
            if (count >= max)
                break;
            if (!cursor.MoveNext() || !MatchToken(cursor.Value, separator))
            {
                if (cursor.Value != null && cursor.RootIndex != end)
                    MλFailed(cursor.Value);
                break;
            }
            MλMatched(cursor.Value);
            Bindings.Add(ref separators, cursor.Value);
            afterSeparator = true;
        }
        // A separator not followed by an element is given back.
        Bindings.SetLength(separators, separatorCount + Math.Max(count - 1, 0));
        if (count < min)
        {
            Bindings.SetLength(items, itemCount);
            Bindings.SetLength(separators, separatorCount);
            return null;
        }
        fragment.SetEnd(end);
        return true;
    }

    /// <summary>As Seq, without the parser argument (the parser is this one).</summary>
    protected bool? Seq<TItem, TParser, TError>(ref readonly Fragment<Token> fragment, SequenceElementParser<TItem, TParser> element,
        int separator, RecoverySetup recovery, Factory<TError> factory, ref IList<TItem> items, ref IList<Token> separators, bool emptyAllowed, int min, int max)
        where TParser : BaseParser
        where TError : class, TItem
        => SeqCore((TParser)this, fragment, element, separator, Recovering<TItem, TError>(recovery, factory), ref items, ref separators, emptyAllowed, min, max);

    /// <summary>
    /// As Seq, for a list of single tokens of kind <paramref name="element"/> (a list of names): the tokens
    /// themselves are bound to <paramref name="items"/>.
    /// </summary>
    protected bool? Seq(ref readonly Fragment<Token> fragment, int element, int separator,
        ref IList<Token> items, ref IList<Token> separators, bool emptyAllowed, int min, int max)
        => SeqCore(this, fragment, (BaseParser p, Fragment<Token> f) => p.Match(f, element), separator, null,
            ref items, ref separators, emptyAllowed, min, max);

    /// <summary>As the Seq of single tokens above, for a non-empty list of any length (001's dotted names).</summary>
    protected bool? Seq(ref readonly Fragment<Token> fragment, int element, int separator,
        ref IList<Token> items, ref IList<Token> separators)
        => Seq(in fragment, element, separator, ref items, ref separators, false, 1, int.MaxValue);

    /// <summary>
    /// The separated list of hand-written rules: at least <paramref name="minLength"/> elements separated by
    /// tokens of kind <paramref name="separator"/> from the start of <paramref name="fragment"/> (the fragment
    /// records how far the list went); the outcome is read as a pattern (<c>is { IsSuccess: true }</c>).
    /// </summary>
    protected SeqResult Seq<TItem, TParser>(Fragment<Token> fragment, SequenceElementParser<TItem, TParser> element,
        int separator, out IList<TItem> items, out IList<Token> separators, int minLength = 1)
        where TParser : BaseParser
    {
        items = new List<TItem>();
        separators = new List<Token>();
        bool? done = SeqCore((TParser)this, fragment, element, separator, null, ref items, ref separators, false, minLength, int.MaxValue);
        return new SeqResult(done == true);
    }

    /// <summary>
    /// The separated list of 088's rules: <paramref name="min"/> to <paramref name="max"/> matches of
    /// <paramref name="element"/> separated by tokens of kind <paramref name="separator"/>; false when fewer matched.
    /// </summary>
    protected bool Seq<TItem>(in Fragment<Token> fragment, int min, int max, RuleMethod<TItem> element, int separator,
        out IList<TItem> items, out IList<Token> separators)
    {
        items = new List<TItem>();
        separators = new List<Token>();
        return SeqCore(this, fragment, (BaseParser p, Fragment<Token> f) => element(in f), separator, null,
            ref items, ref separators, false, min, max) == true;
    }

    /// <summary>The outcome of the hand-written rules' <see cref="Seq{TItem, TParser}(Fragment{Token}, SequenceElementParser{TItem, TParser}, int, out IList{TItem}, out IList{Token}, int)"/>.</summary>
    public readonly struct SeqResult
    {
        public SeqResult(bool isSuccess) => IsSuccess = isSuccess;

        /// <summary>Whether the list had at least the minimum number of elements.</summary>
        public bool IsSuccess { get; }
    }

    #endregion

    #region recovery

    /// <summary>
    /// Recovers from a rule that failed at the start of <paramref name="fragment"/>: the tokens up to the
    /// recovery's follow set become an error node made by <paramref name="factory"/>, an error is
    /// recorded, and the fragment records the skipped tokens as consumed. Null when the recovery does not
    /// apply (the text does not start with its start set, or nothing would be skipped).
    /// </summary>
    protected T TryRecover<T>(ref readonly Fragment<Token> fragment, RecoverySetup recovery, Factory<T> factory)
        where T : class
        => Recover(null, fragment, recovery, factory);

    /// <summary>As TryRecover, for a rule that already took <paramref name="first"/> (it goes into the error node too).</summary>
    protected T TryRecover<T>(Token first, ref readonly Fragment<Token> fragment, RecoverySetup recovery, Factory<T> factory)
        where T : class
        => Recover(first, fragment, recovery, factory);

    private T Recover<T>(Token first, Fragment<Token> fragment, RecoverySetup recovery, Factory<T> factory)
        where T : class
    {
        if (fragment == null || recovery == null || factory == null)
            return null;
        int start = fragment.RootIndex + 1;
        int limit = fragment.RootIndex + 1 + fragment.Count;
        var items = fragment.Items;
        var startSet = recovery.EffectiveStartSet;
        var firstToken = first ?? (start < limit ? items[start] : null);
        if (firstToken == null)
            return null;
        // The start set is tested on the token's own kind: a keyword the parser also accepts as a name
        // (IsIdent) does not start a recovery whose start set names identifiers. (The PL/SQL rules rely on
        // it: END, a keyword Oracle accepts as a name, closes a list of package items whose recovery
        // starts at an identifier.)
        if (startSet != null && !startSet.IsEmpty && !startSet.Contains(firstToken.kind)
            && !startSet.StartsSequence(i => KindAfter(firstToken, first != null ? start - 1 : start, i, items, limit)))
            return null;
        int end = SkipToFollow(items, start, limit, recovery);
        if (end < start && first == null)
            return null;
        var skipped = new List<PlainAtom>();
        if (first != null)
            skipped.Add(ToPlainAtom(first));
        for (int i = start; i <= end; i++)
            skipped.Add(ToPlainAtom(items[i]));
        var node = factory.NewErrorNode(new Sequence<PlainAtom>(skipped));
        ReportError(recovery.Code, recovery.ExprKind, firstToken, node as IAst, recovery.DefaultMessageError);
        fragment.SetEnd(Math.Max(end, fragment.RootIndex));
        return node;
    }

    /// <summary>The kind of the <paramref name="i"/>-th token from <paramref name="firstToken"/> (at <paramref name="firstIndex"/>); null past the limit.</summary>
    private static int? KindAfter(Token firstToken, int firstIndex, int i, IList<Token> items, int limit)
        => i == 0 ? firstToken.kind : firstIndex + i < limit ? items[firstIndex + i]?.kind : null;

    /// <summary>The index of the last token to skip from <paramref name="start"/> (start - 1 when none).</summary>
    private int SkipToFollow(IList<Token> items, int start, int limit, RecoverySetup recovery)
    {
        var follow = recovery.EffectiveFollowSet;
        var nesting = recovery.EffectiveNesting;
        bool anyBreaking = follow.Entries.Any(e => (e.FollowKind & FollowKind.Breaking) != 0);
        var open = new Stack<int[]>();
        int i = start;
        // A follow token of the statement level (kind SameNestingLevel) met inside a pair that is never
        // closed: the pair was the error, so the text up to that token is what is skipped.
        int unclosedStop = -1;
        while (i < limit)
        {
            var tk = items[i];
            if (open.Count == 0 || anyBreaking)
            {
                var entry = FindFollow(follow, items, i, limit, open.Count, nesting, i > start);
                if (entry.HasValue)
                    return (entry.Value.FollowKind & FollowKind.Include) != 0 ? i : i - 1;
            }
            if (open.Count > 0 && unclosedStop < 0)
            {
                var entry = FindFollow(follow, items, i, limit, 0, nesting, i > start);
                if (entry.HasValue && entry.Value.FollowKind == FollowKind.SameNestingLevel)
                    unclosedStop = i - 1;
            }
            if (open.Count > 0 && StartsWith(items, i, limit, open.Peek()))
            {
                i += open.Pop().Length;
                if (open.Count == 0)
                    unclosedStop = -1;
                continue;
            }
            if (nesting.IsOpen(tk.kind))
                open.Push(nesting.CloserOf(tk.kind));
            i++;
        }
        return open.Count > 0 && unclosedStop >= 0 ? unclosedStop : i - 1;
    }

    private static bool StartsWith(IList<Token> items, int i, int limit, int[] kinds)
    {
        if (i + kinds.Length > limit)
            return false;
        for (int k = 0; k < kinds.Length; k++)
        {
            if (items[i + k].kind != kinds[k])
                return false;
        }
        return true;
    }

    private FollowEntry? FindFollow(FollowSet follow, IList<Token> items, int i, int limit, int depth, NestingPairs nesting, bool skippedSome)
    {
        var tk = items[i];
        foreach (var entry in follow.Entries)
        {
            if (entry.Kind != tk.kind && !(entry.Kind == identKind && IsIdent(tk)))
                continue;
            if (depth > 0 && (entry.FollowKind & FollowKind.Breaking) == 0)
                continue;
            if ((entry.FollowKind & FollowKind.Soft) != 0 && !skippedSome)
                continue;
            if (!FollowedBy(items, i + 1, limit, entry.Next))
                continue;
            return entry;
        }
        return null;
    }

    private static bool FollowedBy(IList<Token> items, int i, int limit, int[] next)
    {
        foreach (var n in next)
        {
            bool optional = (n & FollowEntry.OptionalBit) != 0;
            int kind = n & ~FollowEntry.OptionalBit;
            if (i < limit && items[i].kind == kind)
                i++;
            else if (!optional)
                return false;
        }
        return true;
    }

    private PlainAtom ToPlainAtom(Token token)
    {
        return new PlainAtom(token.val, ref CreateAtomMetadata(token));
    }

    /// <summary>
    /// Takes the next token of <paramref name="cursor"/> when it is the one <paramref name="setup"/>
    /// expects (returns it); otherwise records an error (unless the token is optional), leaves the cursor
    /// where it was and returns null.
    /// </summary>
    protected Token EXPECT(ref Cursor<Token> cursor, ExpectedTokenSetup setup)
    {
        int mark = cursor.RootIndex;
        if (cursor.MoveNext() && cursor.Value != null && (setup.Accepts(cursor.Value.kind) || (setup.Token == identKind && IsIdent(cursor.Value))))
        {
            MλMatched(cursor.Value);
            return cursor.Value;
        }
        var at = cursor.Value ?? lastMatchedToken;
        cursor.Reset(mark);
        if (!setup.IsOptional)
            ReportError(setup.Code, setup.ExprKind ?? setup.TokenText, at, null, null);
        return null;
    }

    #endregion

    #region deep recursion

    /// <summary>A rule method (the shape of the generated rules).</summary>
    public delegate TResult RuleMethod<TResult>(in Fragment<Token> fragment);

    /// <summary>
    /// Runs <paramref name="rule"/> on <paramref name="fragment"/> on a thread of its own with a large
    /// stack: a rule that recursed <paramref name="depth"/> levels deep goes on there instead of
    /// overflowing the parser's stack. The caller counted this level in <paramref name="depth"/>;
    /// when the rule is done the count is put back to what it was before that level.
    /// </summary>
    public static TResult DeepRecursionPatch<TResult, TParser>(in Fragment<Token> fragment, RuleMethod<TResult> rule, TParser parser,
        CancellationToken cancellationToken, ref int depth)
        where TParser : BaseParser
    {
        int entry = depth;
        var tokens = fragment;
        TResult result = default;
        System.Runtime.ExceptionServices.ExceptionDispatchInfo error = null;
        var thread = new Thread(() =>
        {
            try
            {
                result = rule(in tokens);
            }
            catch (Exception e)
            {
                error = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e);
            }
        }, DeepRecursionStackSize);
        thread.Start();
        thread.Join();
        depth = entry - 1;
        cancellationToken.ThrowIfCancellationRequested();
        error?.Throw();
        return result;
    }

    /// <summary>A rule method that is handed its parser (001's static lambdas).</summary>
    public delegate TResult RuleMethod<TResult, TParser>(in Fragment<Token> fragment, TParser parser);

    /// <summary>
    /// <see cref="DeepRecursionPatch{TResult, TParser}(in Fragment{Token}, RuleMethod{TResult}, TParser, CancellationToken, ref int)"/>
    /// for a rule that takes the parser as its second argument.
    /// </summary>
    public static TResult DeepRecursionPatch<TResult, TParser>(in Fragment<Token> fragment, RuleMethod<TResult, TParser> rule, TParser parser,
        CancellationToken cancellationToken, ref int depth)
        where TParser : BaseParser
        => DeepRecursionPatch<TResult, TParser>(in fragment, (in Fragment<Token> f) => rule(in f, parser), parser, cancellationToken, ref depth);

    /// <summary>Stack size of the threads DeepRecursionPatch runs rules on (256 MB).</summary>
    public const int DeepRecursionStackSize = 256 * 1024 * 1024;

    #endregion

    #region nested parsing

    private IList<Token> nestedTokens;
    private Zenletia.Parsers.Coco.Buffer nestedBuffer;

    /// <summary>
    /// Runs the parse of a nested parser on the tokens after the current one of <paramref name="cursor"/>
    /// (a script parser handing a statement to its SQL parser). <paramref name="init"/> sets up the
    /// nested parser (false: the nested parse does not apply); the nested parser then scans the text
    /// from the first of those tokens with its own scanner, and <paramref name="parse"/> runs on its
    /// tokens. On success the cursor moves past the host tokens that the nested parse consumed, and the
    /// nested parser's errors go to the host.
    /// </summary>
    public static TResult Nest<THost, TNested, TArg, TResult>(ref Cursor<Token> cursor, THost host, TArg arg,
        NestInit<THost, TNested> init, NestParse<TNested, TArg, TResult> parse)
        where THost : BaseParser
        where TNested : BaseParser
        where TResult : class
    {
        var rest = cursor.CreateFragment();
        if (!init(in rest, host, out var nested) || nested == null || rest.Count == 0)
            return null;
        var first = rest[0];
        var tokens = nested.ScanFrom(host, first);
        int startIndex = IndexOfPos(tokens, first.pos);
        if (startIndex < 0)
            return null;
        var nestedFragment = new Fragment<Token>(tokens, startIndex - 1, tokens.Count);
        TResult result;
        try
        {
            result = parse(nested, in nestedFragment, arg);
        }
        finally
        {
            host.TakeErrors(nested);
        }
        if (result == null)
            return null;
        int endPos = first.pos;
        if (nestedFragment.EndIndex >= startIndex)
        {
            var last = tokens[nestedFragment.EndIndex];
            endPos = last.pos + (last.val?.Length ?? 0);
        }
        int hostEnd = rest.RootIndex;
        for (int i = 0; i < rest.Count && rest[i].pos < endPos; i++)
            hostEnd = rest.RootIndex + 1 + i;
        rest.SetEnd(hostEnd);
        cursor.Sync();
        return result;
    }

    /// <summary>
    /// The tokens of this parser's language in the host's text, among them one at <paramref name="first"/>'s
    /// position. The whole text is scanned once per host text (so the comments before a statement reach
    /// the nested parser's comment filter with the statement's tokens) and reused while the positions line
    /// up; where the two scanners cut the text differently, the text is scanned again from
    /// <paramref name="first"/>.
    /// </summary>
    private IList<Token> ScanFrom(BaseParser host, Token first)
    {
        if (nestedTokens != null && ReferenceEquals(nestedBuffer, host.Buffer) && IndexOfPos(nestedTokens, first.pos) >= 0)
            return nestedTokens;
        var buffer = host.Buffer;
        var savedErrors = errors.ToList();
        bool whole = !ReferenceEquals(nestedBuffer, buffer);
        buffer.Pos = whole ? 0 : first.pos;
        Init(host.Filename, buffer, host.CancellationToken);
        if (!whole)
            Scanner.SetPosition(first.line, first.col, first.charPos);
        var tokens = CommentsFilter.ScanAll();
        if (whole && IndexOfPos(tokens, first.pos) < 0)
        {
            buffer.Pos = first.pos;
            Init(host.Filename, buffer, host.CancellationToken);
            Scanner.SetPosition(first.line, first.col, first.charPos);
            tokens = CommentsFilter.ScanAll();
        }
        errors.AddRange(savedErrors);
        nestedTokens = tokens;
        nestedBuffer = buffer;
        return tokens;
    }

    private static int IndexOfPos(IList<Token> tokens, int pos)
    {
        int lo = 0, hi = tokens.Count - 1;
        while (lo <= hi)
        {
            int mid = (lo + hi) / 2;
            int p = tokens[mid].pos;
            if (p == pos)
                return mid;
            if (p < pos)
                lo = mid + 1;
            else
                hi = mid - 1;
        }
        return -1;
    }

    /// <summary>Moves the errors <paramref name="nested"/> recorded to this parser.</summary>
    protected void TakeErrors(BaseParser nested)
    {
        if (nested == this)
            return;
        errors.AddRange(nested.errors);
        nested.errors.Clear();
        if (nested.lastMatchedToken != null)
            lastMatchedToken = nested.lastMatchedToken;
        if (nested.lastTestedToken != null)
            lastTestedToken = nested.lastTestedToken;
    }

    #endregion
}
