// Part of the replacement of Zenletia.Common.Tools.Matching (the maker's framework, not in the first commit):
// the matchers that BaseMatcherProcessor makes itself, beside the generated per-kind ones: a token of the
// pattern, a pattern variable, a missing pattern member, and a list of pattern items.
using System.Text;
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.Matching;

/// <summary>Matches tokens of the pattern token's class and text.</summary>
public sealed class AtomValueMatcher : IMatcher
{
    public AtomValueMatcher(Atom pattern)
    {
        Pattern = pattern ?? throw new ArgumentNullException(nameof(pattern));
    }

    public Atom Pattern { get; }

    public IMatchResult MatchAtom(Atom atom)
        => atom != null && atom.GetType() == Pattern.GetType() && string.Equals(atom.Text, Pattern.Text, StringComparison.Ordinal)
            ? new MatchResult(true)
            : MatchResult.Fail;

    public IMatchResult MatchCompound(ICompound compound) => MatchResult.Fail;

    public IEnumerable<IMatchResult> MultiMatchAtom(Atom atom, IMatchResult currBs, IMatchContext ctxt)
    {
        if (MatchAtom(atom).Success)
            yield return currBs ?? new MatchResult(true);
    }

    public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        => MatchResult.EmptyEnumerable;

    public void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append('(').Append(Pattern.GetType().Name).Append(' ');
        PatternText.AppendQuoted(builder, Pattern.Text);
        builder.Append(')');
    }
}

/// <summary>A pattern variable: matches any node or token and binds it (the variable "_" binds nothing).</summary>
public sealed class VariableMatcher : IMatcher
{
    public const string Anonymous = "_";

    public VariableMatcher(string name)
    {
        Name = string.IsNullOrEmpty(name) ? Anonymous : name;
    }

    public string Name { get; }

    private IMatchResult Bind(IMatchResult currBs, object value)
    {
        var start = currBs ?? new MatchResult(true);
        return Name == Anonymous ? start : start.Bind(Name, value);
    }

    public IMatchResult MatchCompound(ICompound compound) => compound == null ? MatchResult.Fail : Bind(null, compound);

    public IMatchResult MatchAtom(Atom atom) => atom == null ? MatchResult.Fail : Bind(null, atom);

    public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        if (compound == null)
            yield break;
        var result = Bind(currBs, compound);
        if (result.Success)
            yield return result;
    }

    public IEnumerable<IMatchResult> MultiMatchAtom(Atom atom, IMatchResult currBs, IMatchContext ctxt)
    {
        if (atom == null)
            yield break;
        var result = Bind(currBs, atom);
        if (result.Success)
            yield return result;
    }

    public void GenerateMatchinePattern(StringBuilder builder) => builder.Append("(_ ").Append(Name).Append(')');
}

/// <summary>The matcher of a pattern member that holds nothing: matches only a member that holds nothing.</summary>
public sealed class NullMatcher : IMatcher
{
    public static NullMatcher Instance { get; } = new NullMatcher();

    private NullMatcher()
    {
    }

    public IMatchResult MatchCompound(ICompound compound) => compound == null ? new MatchResult(true) : MatchResult.Fail;

    public IMatchResult MatchAtom(Atom atom) => atom == null ? new MatchResult(true) : MatchResult.Fail;

    public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        if (compound == null)
            yield return currBs ?? new MatchResult(true);
    }

    public IEnumerable<IMatchResult> MultiMatchAtom(Atom atom, IMatchResult currBs, IMatchContext ctxt)
    {
        if (atom == null)
            yield return currBs ?? new MatchResult(true);
    }

    public void GenerateMatchinePattern(StringBuilder builder) => builder.Append("null");
}

/// <summary>
/// The matcher of a list member: the pattern's items in order, each matching one item of the list, where a
/// sequence variable matches a run of zero or more items (bound as a list). The whole list from the start
/// index must be covered; several sequence variables give several ways to match.
/// </summary>
public sealed class SequenceMatcher<T> : ISeqMatcher<T>
{
    private readonly IReadOnlyList<Item> items;

    public SequenceMatcher(IEnumerable<Item> items)
    {
        this.items = items.ToList();
    }

    /// <summary>One pattern item: an item matcher, or the name of a sequence variable.</summary>
    public readonly struct Item
    {
        private Item(IMatcher matcher, string runName)
        {
            Matcher = matcher;
            RunName = runName;
        }

        public IMatcher Matcher { get; }

        public string RunName { get; }

        public bool IsRun => Matcher == null;

        public static Item Single(IMatcher matcher) => new(matcher ?? throw new ArgumentNullException(nameof(matcher)), null);

        public static Item Run(string name) => new(null, string.IsNullOrEmpty(name) ? VariableMatcher.Anonymous : name);
    }

    public IReadOnlyList<Item> Items => items;

    public IMatchResult Match(int start, ISequence<T> sequence)
    {
        foreach (var result in MultiMatch(start, sequence, new MatchResult(true), new MatchContext()))
            return result;
        return MatchResult.Fail;
    }

    public IEnumerable<IMatchResult> MultiMatch(int start, ISequence<T> sequence, IMatchResult currBs, IMatchContext ctxt)
    {
        var list = sequence == null ? (IReadOnlyList<object>)Array.Empty<object>() : sequence.Cast<object>().ToList();
        if (start < 0 || start > list.Count)
            return MatchResult.EmptyEnumerable;
        return MatchFrom(0, start, list, currBs ?? new MatchResult(true), ctxt);
    }

    private IEnumerable<IMatchResult> MatchFrom(int itemIndex, int position, IReadOnlyList<object> list, IMatchResult bs, IMatchContext ctxt)
    {
        if (itemIndex == items.Count)
        {
            if (position == list.Count)
                yield return bs;
            yield break;
        }
        var item = items[itemIndex];
        if (item.IsRun)
        {
            for (int end = position; end <= list.Count; end++)
            {
                var next = item.RunName == VariableMatcher.Anonymous
                    ? bs
                    : bs.Bind(item.RunName, list.Skip(position).Take(end - position).ToList());
                if (!next.Success)
                    continue;
                foreach (var result in MatchFrom(itemIndex + 1, end, list, next, ctxt))
                    yield return result;
            }
            yield break;
        }
        if (position == list.Count)
            yield break;
        var element = list[position];
        IEnumerable<IMatchResult> matches = element switch
        {
            ICompound compound => item.Matcher.MultiMatchCompound(compound, bs, ctxt),
            Atom atom => item.Matcher.MultiMatchAtom(atom, bs, ctxt),
            _ => MatchResult.EmptyEnumerable,
        };
        foreach (var match in matches)
            foreach (var result in MatchFrom(itemIndex + 1, position + 1, list, match, ctxt))
                yield return result;
    }

    public void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append('[');
        for (int i = 0; i < items.Count; i++)
        {
            if (i > 0)
                builder.Append(", ");
            if (items[i].IsRun)
                builder.Append("(_* ").Append(items[i].RunName).Append(')');
            else
                items[i].Matcher.GenerateMatchinePattern(builder);
        }
        builder.Append(']');
    }
}

/// <summary>Text helpers of the Matchine pattern notation.</summary>
internal static class PatternText
{
    /// <summary>Appends <paramref name="text"/> in double quotes, with quotes and backslashes escaped.</summary>
    public static void AppendQuoted(StringBuilder builder, string text)
    {
        builder.Append('"');
        foreach (var ch in text ?? string.Empty)
        {
            if (ch == '"' || ch == '\\')
                builder.Append('\\');
            builder.Append(ch);
        }
        builder.Append('"');
    }
}
