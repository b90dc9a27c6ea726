// Replaces the error-recovery types of the maker's framework Zenletia.Common.Tools.Parser (not in the
// first commit): StartSet, FollowSet, NestingPairs (with their value-type builders), FollowKind,
// RecoverySetup and ExpectedTokenSetup. A rule that fails calls BaseParser.TryRecover with a
// RecoverySetup: the tokens from the rule's start up to a token of the follow set (at the nesting level
// the recovery started on) become an error node, and a ParseError is recorded.
using System.Collections;
using System.Collections.Immutable;

namespace Zenletia.Common.Tools.Parser;

/// <summary>How a follow-set token stops a recovery.</summary>
public enum FollowKind
{
    /// <summary>Stops at the token when it stands on the nesting level the recovery started on; the token is left for the caller.</summary>
    SameNestingLevel = 0,
    /// <summary>Also stops at the token when it closes the nesting level the recovery started on (a list's closing parenthesis).</summary>
    UnNested = 1,
    /// <summary>Same as <see cref="UnNested"/>: the token ends a list element the recovery is in.</summary>
    In = 1,
    /// <summary>The token is taken into the recovered text (the recovery stops after it).</summary>
    Include = 2,
    /// <summary>The token stops the recovery at any nesting level.</summary>
    Breaking = 4,
    /// <summary>The token stops the recovery only when something was skipped before it.</summary>
    Soft = 8,
    /// <summary>Same as <see cref="SameNestingLevel"/> (kept for the callers that name it).</summary>
    ReferencePublic = 16,
}

/// <summary>One token kind of a follow set, with how it stops and the tokens that must come after it.</summary>
public readonly struct FollowEntry
{
    /// <summary>Bit set on a required-next kind that may be missing.</summary>
    public const int OptionalBit = 1 << 30;

    public FollowEntry(int kind, FollowKind followKind, int[] next)
    {
        Kind = kind;
        FollowKind = followKind;
        Next = next ?? Array.Empty<int>();
    }

    public int Kind { get; }

    public FollowKind FollowKind { get; }

    /// <summary>Kinds that must follow the token, in order, for it to stop the recovery (kinds with <see cref="OptionalBit"/> may be missing).</summary>
    public int[] Next { get; }
}

/// <summary>The token kinds that end a construct (where a recovery stops).</summary>
public class FollowSet : IEnumerable<FollowEntry>
{
    private readonly ImmutableArray<FollowEntry> entries;

    public FollowSet()
    {
        entries = ImmutableArray<FollowEntry>.Empty;
    }

    public FollowSet(params int[] kinds)
    {
        entries = (kinds ?? Array.Empty<int>()).Select(k => new FollowEntry(k, FollowKind.SameNestingLevel, null)).ToImmutableArray();
    }

    public FollowSet(IEnumerable<FollowEntry> entries)
    {
        this.entries = entries?.ToImmutableArray() ?? ImmutableArray<FollowEntry>.Empty;
    }

    public ImmutableArray<FollowEntry> Entries => entries;

    public bool IsEmpty => entries.IsEmpty;

    public bool Contains(int kind) => entries.Any(e => e.Kind == kind);

    public FollowSet Join(FollowSet other) => this + other;

    public static FollowSet operator +(FollowSet a, FollowSet b)
    {
        if (a is null || a.entries.IsEmpty)
            return b ?? new FollowSet();
        if (b is null || b.entries.IsEmpty)
            return a;
        return new FollowSet(a.entries.AddRange(b.entries));
    }


    public IEnumerator<FollowEntry> GetEnumerator() => ((IEnumerable<FollowEntry>)entries).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>Collects follow entries (a value type: <c>default</c> is an empty builder).</summary>
    public struct Builder : IEnumerable<FollowEntry>
    {
        private ImmutableArray<FollowEntry>.Builder entries;

        public Builder(params int[] kinds)
        {
            entries = null;
            foreach (var k in kinds ?? Array.Empty<int>())
                Add(k);
        }

        public Builder Add(int kind) => Add(kind, FollowKind.SameNestingLevel, null);

        public Builder Add(int kind, FollowKind kind2) => Add(kind, kind2, null);

        public Builder Add(int kind, FollowKind kind2, int[] next)
        {
            entries ??= ImmutableArray.CreateBuilder<FollowEntry>();
            entries.Add(new FollowEntry(kind, kind2, next));
            return this;
        }

        public Builder Add(int kind, FollowKind kind2, IEnumerable<int> next) => Add(kind, kind2, next?.ToArray());

        /// <summary>Adds each of <paramref name="kinds"/> with the follow kind <paramref name="kind2"/> (001's <c>{ FollowKind.X, [k1, k2] }</c>).</summary>
        public Builder Add(FollowKind kind2, int[] kinds)
        {
            foreach (var kind in kinds ?? Array.Empty<int>())
                Add(kind, kind2, null);
            return this;
        }

        /// <summary>The same, for a set of kinds (088's <c>follow.Add(FollowKind.SameNestingLevel, ImmutableHashSet.Create(...))</c>).</summary>
        public Builder Add(FollowKind kind2, IEnumerable<int> kinds) => Add(kind2, kinds?.ToArray());

        public readonly FollowSet ToFollowSet() => new FollowSet(entries?.ToImmutable() ?? ImmutableArray<FollowEntry>.Empty);

        public static implicit operator FollowSet(Builder builder) => builder.ToFollowSet();

        public readonly IEnumerator<FollowEntry> GetEnumerator()
            => (entries == null ? Enumerable.Empty<FollowEntry>() : entries).GetEnumerator();

        readonly IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

/// <summary>The token kinds a construct starts with (a recovery applies only when the text starts with one).</summary>
public class StartSet : IEnumerable<int>
{
    private readonly ImmutableHashSet<int> kinds;

    /// <summary>Starts made of a kind followed by required kinds (BEGIN TRY): the first kind alone does not start.</summary>
    private readonly ImmutableArray<int[]> sequences = ImmutableArray<int[]>.Empty;

    public StartSet()
    {
        kinds = ImmutableHashSet<int>.Empty;
    }

    private StartSet(ImmutableHashSet<int> kinds, ImmutableArray<int[]> sequences)
    {
        this.kinds = kinds;
        this.sequences = sequences;
    }

    public StartSet(params int[] kinds)
    {
        this.kinds = (kinds ?? Array.Empty<int>()).ToImmutableHashSet();
    }

    public StartSet(IEnumerable<int> kinds)
    {
        this.kinds = kinds?.ToImmutableHashSet() ?? ImmutableHashSet<int>.Empty;
    }

    public bool IsEmpty => kinds.IsEmpty && sequences.IsEmpty;

    public bool Contains(int kind) => kinds.Contains(kind);

    /// <summary>
    /// Whether the text starts with one of the sequence starts: <paramref name="kindAt"/> gives the kind of
    /// the i-th token of the text (null past its end).
    /// </summary>
    public bool StartsSequence(Func<int, int?> kindAt)
    {
        foreach (var sequence in sequences)
        {
            int i = 0;
            while (i < sequence.Length && kindAt(i) == sequence[i])
                i++;
            if (i == sequence.Length)
                return true;
        }
        return false;
    }

    public static StartSet operator +(StartSet a, StartSet b)
    {
        if (a is null || a.IsEmpty)
            return b ?? new StartSet();
        if (b is null || b.IsEmpty)
            return a;
        return new StartSet(a.kinds.Union(b.kinds), a.sequences.AddRange(b.sequences));
    }


    public IEnumerator<int> GetEnumerator() => kinds.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>Collects start kinds (a value type: <c>default</c> is an empty builder).</summary>
    public struct Builder : IEnumerable<int>
    {
        private ImmutableHashSet<int>.Builder kinds;
        private ImmutableArray<int[]>.Builder sequences;

        public Builder(params int[] kinds)
        {
            this.kinds = null;
            foreach (var k in kinds ?? Array.Empty<int>())
                Add(k);
        }

        public Builder Add(int kind)
        {
            kinds ??= ImmutableHashSet.CreateBuilder<int>();
            kinds.Add(kind);
            return this;
        }

        /// <summary>Adds <paramref name="kind"/> and the alternatives <paramref name="more"/>.</summary>
        public Builder Add(int kind, int[] more)
        {
            Add(kind);
            foreach (var k in more ?? Array.Empty<int>())
                Add(k);
            return this;
        }

        /// <summary>Adds the start <paramref name="kind"/> followed by <paramref name="next"/> (all required, in order).</summary>
        public Builder AddSequence(int kind, params int[] next)
        {
            sequences ??= ImmutableArray.CreateBuilder<int[]>();
            sequences.Add(new[] { kind }.Concat(next ?? Array.Empty<int>()).ToArray());
            return this;
        }

        public readonly StartSet ToStartSet()
            => new StartSet(kinds?.ToImmutable() ?? ImmutableHashSet<int>.Empty, sequences?.ToImmutable() ?? ImmutableArray<int[]>.Empty);

        public static implicit operator StartSet(Builder builder) => builder.ToStartSet();

        public readonly IEnumerator<int> GetEnumerator() => (kinds == null ? Enumerable.Empty<int>() : kinds).GetEnumerator();

        readonly IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

/// <summary>
/// Pairs of token kinds that open and close a nesting level (parentheses, BEGIN ... END); a level may
/// also be closed by a sequence of kinds (IF ... END IF).
/// </summary>
public class NestingPairs : IEnumerable<KeyValuePair<int, int[]>>
{
    private readonly ImmutableDictionary<int, int[]> openToClose;

    public NestingPairs()
        : this(ImmutableDictionary<int, int[]>.Empty)
    {
    }

    public NestingPairs(ImmutableDictionary<int, int[]> openToClose)
    {
        this.openToClose = openToClose ?? ImmutableDictionary<int, int[]>.Empty;
    }

    public bool IsOpen(int kind) => openToClose.ContainsKey(kind);

    /// <summary>The kinds that close the level <paramref name="open"/> opens, in order.</summary>
    public int[] CloserOf(int open) => openToClose[open];

    public static NestingPairs operator +(NestingPairs a, NestingPairs b)
    {
        if (a is null)
            return b ?? new NestingPairs();
        if (b is null)
            return a;
        return new NestingPairs(a.openToClose.SetItems(b.openToClose));
    }

    public IEnumerator<KeyValuePair<int, int[]>> GetEnumerator() => openToClose.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>Collects nesting pairs (a value type: <c>default</c> is an empty builder).</summary>
    public struct Builder : IEnumerable<KeyValuePair<int, int[]>>
    {
        private ImmutableDictionary<int, int[]>.Builder pairs;

        public Builder Add(int open, int close) => AddSequence(open, new[] { close });

        /// <summary>A level opened by <paramref name="open"/> and closed by the kinds <paramref name="close"/> in a row.</summary>
        public Builder AddSequence(int open, params int[] close)
        {
            pairs ??= ImmutableDictionary.CreateBuilder<int, int[]>();
            pairs[open] = close;
            return this;
        }

        public readonly NestingPairs ToNestingPairs() => new NestingPairs(pairs?.ToImmutable() ?? ImmutableDictionary<int, int[]>.Empty);

        public static implicit operator NestingPairs(Builder builder) => builder.ToNestingPairs();

        public readonly IEnumerator<KeyValuePair<int, int[]>> GetEnumerator()
            => (pairs == null ? Enumerable.Empty<KeyValuePair<int, int[]>>() : pairs).GetEnumerator();

        readonly IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

/// <summary>How a failed rule recovers: the error code and text, where the skipped text may start and where it ends.</summary>
public class RecoverySetup
{
    public RecoverySetup()
    {
    }

    public RecoverySetup(int code)
    {
        Code = code;
    }

    public RecoverySetup(int code, string exprKind)
    {
        Code = code;
        ExprKind = exprKind;
    }

    public RecoverySetup(int code, string exprKind, StartSet startSet)
        : this(code, exprKind)
    {
        StartSet = startSet;
    }

    public RecoverySetup(int code, string exprKind, StartSet startSet, FollowSet followSet)
        : this(code, exprKind, startSet)
    {
        FollowSet = followSet;
    }

    public RecoverySetup(int code, string exprKind, StartSet startSet, FollowSet followSet, NestingPairs nestingPairs)
        : this(code, exprKind, startSet, followSet)
    {
        NestingPairs = nestingPairs;
    }

    public RecoverySetup(int code, string exprKind, StartSet startSet, FollowSet followSet, NestingPairs nestingPairs, bool isPartOfSync)
        : this(code, exprKind, startSet, followSet, nestingPairs)
    {
        IsPartOfSync = isPartOfSync;
    }

    /// <summary>The error code passed to BaseParser.GetErrorMessage.</summary>
    public int Code { get; init; }

    /// <summary>What was being parsed (named in the error message).</summary>
    public string ExprKind { get; init; }

    /// <summary>The kinds the skipped text must start with (empty: any).</summary>
    public StartSet StartSet { get; init; }

    /// <summary>Replaces <see cref="StartSet"/> when set.</summary>
    public StartSet OverrideStartSet { get; init; }

    /// <summary>The kinds that end the skipped text.</summary>
    public FollowSet FollowSet { get; init; }

    public FollowSet Follow => FollowSet;

    /// <summary>Also ends the skipped text (added to <see cref="FollowSet"/>).</summary>
    public FollowSet StopsAt { get; init; }

    /// <summary>The nesting pairs followed while skipping.</summary>
    public NestingPairs NestingPairs { get; init; }

    /// <summary>The recovery belongs to a synchronisation point of an enclosing rule.</summary>
    public bool IsPartOfSync { get; init; }

    /// <summary>Kinds of the nesting pairs' openers, when given as a list.</summary>
    public int[] BeginSet { get; init; }

    /// <summary>Kinds of the nesting pairs' closers, when given as a list.</summary>
    public int[] EndSet { get; init; }

    /// <summary>The message to report instead of the built one.</summary>
    public string DefaultMessageError { get; init; }

    /// <summary>A copy that stops at <paramref name="follow"/> instead.</summary>
    public RecoverySetup With(FollowSet follow = null, StartSet start = null)
        => new RecoverySetup(Code, ExprKind, start ?? StartSet, follow ?? FollowSet, NestingPairs, IsPartOfSync)
        {
            OverrideStartSet = OverrideStartSet,
            StopsAt = StopsAt,
            BeginSet = BeginSet,
            EndSet = EndSet,
            DefaultMessageError = DefaultMessageError,
        };

    internal StartSet EffectiveStartSet => OverrideStartSet ?? StartSet;

    internal FollowSet EffectiveFollowSet => (FollowSet ?? new FollowSet()) + StopsAt;

    internal NestingPairs EffectiveNesting
    {
        get
        {
            var pairs = NestingPairs ?? new NestingPairs();
            if (BeginSet != null && EndSet != null)
            {
                var b = default(NestingPairs.Builder);
                for (int i = 0; i < Math.Min(BeginSet.Length, EndSet.Length); i++)
                    b.Add(BeginSet[i], EndSet[i]);
                pairs += (NestingPairs)b;
            }
            return pairs;
        }
    }
}

/// <summary>A token a rule expects (used by BaseParser.EXPECT): when it is missing an error is reported and parsing goes on.</summary>
public class ExpectedTokenSetup : IEnumerable<int>
{
    private readonly List<int> expected = new();

    public ExpectedTokenSetup()
    {
    }

    public ExpectedTokenSetup(int code, string exprKind, int token, string tokenText, ImmutableHashSet<int> resume)
    {
        Token = token;
        TokenText = tokenText;
        Code = code;
        ExprKind = exprKind;
        Resume = resume == null ? null : new StartSet(resume);
    }

    /// <summary>The expected token kind.</summary>
    public int Token { get; init; }

    public string TokenText { get; init; }

    public int Code { get; init; }

    public string ExprKind { get; init; }

    /// <summary>Other kinds that are accepted in its place.</summary>
    public int[] Expected { get => expected.ToArray(); init => expected.AddRange(value ?? Array.Empty<int>()); }

    /// <summary>Kinds at which parsing goes on when the token is missing.</summary>
    public StartSet Resume { get; init; }

    /// <summary>The token may be missing without an error.</summary>
    public bool IsOptional { get; init; }

    public void Add(int kind) => expected.Add(kind);

    public bool Accepts(int kind) => kind == Token || expected.Contains(kind);

    public IEnumerator<int> GetEnumerator() => expected.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
