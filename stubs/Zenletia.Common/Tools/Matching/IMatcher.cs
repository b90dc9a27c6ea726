// Replaces Zenletia.Common.Tools.Matching.IMatcher, ISeqMatcher<T>, OptionMatcher (OptionMatcher<T>) and
// ChoiceMatcher of the maker's framework (not in the first commit): the matcher of one member of a node
// (a child node or token), of a list member, of an optional member and of a choice member, as the
// generated AMG matchers call them.
using System.Text;
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.Matching;

/// <summary>Matches a node or a token against a prepared pattern.</summary>
public interface IMatcher
{
    /// <summary>The first way <paramref name="compound"/> matches (its bindings), or a failure.</summary>
    IMatchResult MatchCompound(ICompound compound);

    /// <summary>Whether <paramref name="atom"/> matches, with its bindings.</summary>
    IMatchResult MatchAtom(Atom atom);

    /// <summary>Every way <paramref name="compound"/> matches, each extending (and consistent with) <paramref name="currBs"/>.</summary>
    IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt);

    /// <summary>Every way <paramref name="atom"/> matches, each extending <paramref name="currBs"/>.</summary>
    IEnumerable<IMatchResult> MultiMatchAtom(Atom atom, IMatchResult currBs, IMatchContext ctxt);

    /// <summary>Writes the pattern in the Matchine pattern notation.</summary>
    void GenerateMatchinePattern(StringBuilder builder);
}

/// <summary>Matches the items of a list member, from an index to the end of the list.</summary>
public interface ISeqMatcher<in T>
{
    IMatchResult Match(int start, ISequence<T> sequence);

    IEnumerable<IMatchResult> MultiMatch(int start, ISequence<T> sequence, IMatchResult currBs, IMatchContext ctxt);

    void GenerateMatchinePattern(StringBuilder builder);
}

/// <summary>
/// The matcher of an optional member. Not <see cref="Specified"/> (the pattern has no value there): the
/// member must be absent too; specified: the member must be present and match <see cref="Matcher"/>.
/// As an <see cref="IMatcher"/> it takes the member's value, null when the member is absent.
/// </summary>
public class OptionMatcher : IMatcher
{
    /// <param name="isCompound">True when the member holds nodes, false when it holds tokens.</param>
    /// <param name="matcher">The matcher of the pattern's value; null when the pattern has none.</param>
    public OptionMatcher(bool isCompound, IMatcher matcher)
    {
        IsCompound = isCompound;
        Matcher = matcher;
    }

    public bool IsCompound { get; }

    public IMatcher Matcher { get; }

    public bool Specified => Matcher != null;

    public void GenerateMatchinePattern(StringBuilder builder)
    {
        if (Matcher != null)
            Matcher.GenerateMatchinePattern(builder);
        else
            builder.Append("None");
    }

    public IMatchResult MatchCompound(ICompound compound)
        => compound == null ? (Specified ? MatchResult.Fail : new MatchResult(true))
            : Specified ? Matcher.MatchCompound(compound) : MatchResult.Fail;

    public IMatchResult MatchAtom(Atom atom)
        => atom == null ? (Specified ? MatchResult.Fail : new MatchResult(true))
            : Specified ? Matcher.MatchAtom(atom) : MatchResult.Fail;

    public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        => compound == null ? (Specified ? MatchResult.EmptyEnumerable : MatchResult.SingleElementSequence(currBs ?? new MatchResult(true)))
            : Specified ? Matcher.MultiMatchCompound(compound, currBs, ctxt) : MatchResult.EmptyEnumerable;

    public IEnumerable<IMatchResult> MultiMatchAtom(Atom atom, IMatchResult currBs, IMatchContext ctxt)
        => atom == null ? (Specified ? MatchResult.EmptyEnumerable : MatchResult.SingleElementSequence(currBs ?? new MatchResult(true)))
            : Specified ? Matcher.MultiMatchAtom(atom, currBs, ctxt) : MatchResult.EmptyEnumerable;
}

/// <summary>The matcher of an optional member of type <typeparamref name="T"/>.</summary>
public class OptionMatcher<T> : OptionMatcher
{
    public OptionMatcher(bool isCompound, IMatcher matcher)
        : base(isCompound, matcher)
    {
    }
}

/// <summary>
/// The matcher of a choice member: the member must hold the alternative <see cref="Kind"/> that the pattern
/// holds, and its value must match <see cref="Matcher"/>.
/// </summary>
public class ChoiceMatcher
{
    /// <summary>The kinds of the choices whose first alternative is a token and second a node.</summary>
    public static class ValueKind
    {
        public static readonly ChoiceKind Atom = ChoiceKind.Value1;
        public static readonly ChoiceKind Compound = ChoiceKind.Value2;
    }

    public ChoiceMatcher(int kind, IMatcher matcher)
    {
        Kind = (ChoiceKind)kind;
        Matcher = matcher;
    }

    public ChoiceKind Kind { get; }

    public IMatcher Matcher { get; }

    public void GenerateMatchinePattern(StringBuilder builder) => Matcher.GenerateMatchinePattern(builder);
}
