// Replaces Zenletia.Common.Tools.Matching.IPrepareContext and IMatchContext (with MatchContext) of the maker's
// framework (not in the first commit). The generated processors only pass them on; what they carry here:
// the prepare context tells which nodes of a pattern tree are variables, the match context is the state of
// one search (handed down unchanged by every matcher).
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.Matching;

/// <summary>What a processor consults while turning a pattern tree into a matcher.</summary>
public interface IPrepareContext
{
    /// <summary>
    /// Whether the pattern node <paramref name="node"/> stands for a variable instead of for itself: then
    /// <paramref name="name"/> is the variable ("_" binds nothing) and <paramref name="matchesRun"/> tells a
    /// sequence variable, which stands for a run of zero or more items of a list.
    /// </summary>
    bool IsVariable(object node, out string name, out bool matchesRun);
}

/// <summary>
/// The standard prepare context. A pattern node is a variable when it was marked with <see cref="Variable"/>
/// or <see cref="SequenceVariable"/>, or when its only token reads <see cref="VariablePrefix"/>name
/// (e.g. <c>$x</c>) or <see cref="SequenceVariablePrefix"/>name (e.g. <c>$$rest</c>). The outermost node
/// of a variable stands for it: a column reference whose only token is <c>$x</c> matches any node in
/// its place.
/// </summary>
public class PrepareContext : IPrepareContext
{
    private readonly Dictionary<object, (string Name, bool Run)> marked = new(ReferenceEqualityComparer.Instance);

    /// <summary>Token prefix of single variables (null: none by text).</summary>
    public string VariablePrefix { get; set; } = "$";

    /// <summary>Token prefix of sequence variables (null: none by text).</summary>
    public string SequenceVariablePrefix { get; set; } = "$$";

    /// <summary>Marks <paramref name="node"/> of the pattern as the variable <paramref name="name"/>.</summary>
    public PrepareContext Variable(IAst node, string name)
    {
        marked[node] = (name, false);
        return this;
    }

    /// <summary>Marks the list item <paramref name="node"/> of the pattern as a sequence variable.</summary>
    public PrepareContext SequenceVariable(IAst node, string name)
    {
        marked[node] = (name, true);
        return this;
    }

    public virtual bool IsVariable(object node, out string name, out bool matchesRun)
    {
        name = null;
        matchesRun = false;
        if (node == null)
            return false;
        if (marked.TryGetValue(node, out var mark))
        {
            (name, matchesRun) = mark;
            return true;
        }
        var text = OnlyTokenText(node);
        if (text == null)
            return false;
        if (HasPrefix(text, SequenceVariablePrefix))
        {
            name = text.Substring(SequenceVariablePrefix.Length);
            matchesRun = true;
            return true;
        }
        if (HasPrefix(text, VariablePrefix))
        {
            name = text.Substring(VariablePrefix.Length);
            return true;
        }
        return false;
    }

    private static bool HasPrefix(string text, string prefix)
        => !string.IsNullOrEmpty(prefix) && text.Length > prefix.Length && text.StartsWith(prefix, StringComparison.Ordinal);

    /// <summary>The text of an atom, or of the one token of a compound (null when it has several or none).</summary>
    private static string OnlyTokenText(object node)
    {
        if (node is IAtom atom)
            return atom.Text;
        if (node is ICompound compound && !compound.IsError)
        {
            string text = null;
            int n = 0;
            foreach (var a in compound.DescendentAtoms())
            {
                if (++n > 1)
                    return null;
                text = a.Text;
            }
            return text;
        }
        return null;
    }
}

/// <summary>The state of one multi-match search, handed down to every matcher taking part.</summary>
public interface IMatchContext
{
}

/// <summary>The standard match context.</summary>
public class MatchContext : IMatchContext
{
}
