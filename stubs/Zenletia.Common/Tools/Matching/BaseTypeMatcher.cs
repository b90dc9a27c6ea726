// Replaces Zenletia.Common.Tools.Matching.BaseTypeMatcher (and BaseTypeMatcher<T>) of the maker's framework
// (not in the first commit): the base of the generated matcher of one node kind. A subclass checks the
// node's type and matches its members with the member matchers it was made with; it overrides Match,
// MultiMatchCompound (or one of them: each defaults to the other) and GenerateMatchinePattern.
using System.Text;
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.Matching;

/// <summary>The matcher of the nodes of one kind.</summary>
public abstract class BaseTypeMatcher : IMatcher
{
    /// <summary>The first way <paramref name="compound"/> matches; by default the first result of <see cref="MultiMatchCompound"/>.</summary>
    public virtual IMatchResult Match(ICompound compound)
    {
        foreach (var result in MultiMatchCompound(compound, new MatchResult(true), new MatchContext()))
            return result;
        return MatchResult.Fail;
    }

    /// <summary>Every way <paramref name="compound"/> matches; by default the one result of <see cref="Match"/>, combined with <paramref name="currBs"/>.</summary>
    public virtual IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var result = Match(compound);
        if (!result.Success)
            yield break;
        var combined = currBs == null ? result : currBs.Combine(result);
        if (combined.Success)
            yield return combined;
    }

    /// <summary>Writes the pattern; by default the node kind with no member constraints.</summary>
    public virtual void GenerateMatchinePattern(StringBuilder builder)
    {
        var name = GetType().Name;
        if (name.EndsWith("Matcher", StringComparison.Ordinal))
            name = name.Substring(0, name.Length - "Matcher".Length);
        builder.Append('(').Append(name).Append(" _)");
    }

    public IMatchResult MatchCompound(ICompound compound) => compound == null ? MatchResult.Fail : Match(compound);

    /// <summary>A node pattern never matches a token.</summary>
    public IMatchResult MatchAtom(Atom atom) => MatchResult.Fail;

    public IEnumerable<IMatchResult> MultiMatchAtom(Atom atom, IMatchResult currBs, IMatchContext ctxt) => MatchResult.EmptyEnumerable;

    IEnumerable<IMatchResult> IMatcher.MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        => compound == null ? MatchResult.EmptyEnumerable : MultiMatchCompound(compound, currBs, ctxt);
}

/// <summary>The matcher of the nodes of type <typeparamref name="T"/>.</summary>
public abstract class BaseTypeMatcher<T> : BaseTypeMatcher
{
}
