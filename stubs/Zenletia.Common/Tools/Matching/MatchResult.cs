// Replaces Zenletia.Common.Tools.Matching.IMatchResult and MatchResult of the maker's framework (not in the
// first commit): the outcome of matching a pattern against a tree, i.e. success or failure and, on success,
// the values bound to the pattern's variables. Written from the generated AMG matchers that use them.
using System.Collections;
using System.Text;
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.Matching;

/// <summary>Success or failure of a match, with the variable bindings of a success.</summary>
public interface IMatchResult
{
    bool Success { get; }

    /// <summary>Variable name to bound value: a node, an atom, or (for a sequence variable) a list of items.</summary>
    IReadOnlyDictionary<string, object> Bindings { get; }

    /// <summary>The value bound to <paramref name="name"/>; throws when it is not bound.</summary>
    object this[string name] { get; }

    bool TryGetBinding(string name, out object value);

    /// <summary>
    /// Both results together: fails when either fails or when they bind one variable to values that are
    /// not structurally equal.
    /// </summary>
    IMatchResult Combine(IMatchResult other);

    /// <summary>This result with <paramref name="name"/> bound to <paramref name="value"/> (a failure on a conflicting binding).</summary>
    IMatchResult Bind(string name, object value);

    /// <summary>This result as a sequence of one.</summary>
    IEnumerable<IMatchResult> SingleElementSequence();
}

/// <summary>The standard <see cref="IMatchResult"/>: immutable; combining makes a new result.</summary>
public class MatchResult : IMatchResult
{
    private static readonly IReadOnlyDictionary<string, object> NoBindings = new Dictionary<string, object>();

    private readonly Dictionary<string, object> bindings;

    public MatchResult()
        : this(true)
    {
    }

    /// <summary>A success without bindings, or a failure.</summary>
    public MatchResult(bool success)
    {
        Success = success;
    }

    private MatchResult(Dictionary<string, object> bindings)
    {
        Success = true;
        this.bindings = bindings;
    }

    /// <summary>The failed result.</summary>
    public static MatchResult Fail { get; } = new MatchResult(false);

    /// <summary>No results at all.</summary>
    public static IEnumerable<IMatchResult> EmptyEnumerable => Array.Empty<IMatchResult>();

    public static IEnumerable<T> EmptySequence<T>() => Array.Empty<T>();

    public static IEnumerable<T> SingleElementSequence<T>(T result)
    {
        yield return result;
    }

    public bool Success { get; }

    public IReadOnlyDictionary<string, object> Bindings => bindings ?? NoBindings;

    public object this[string name]
        => TryGetBinding(name, out var value) ? value : throw new KeyNotFoundException($"The variable '{name}' is not bound.");

    public bool TryGetBinding(string name, out object value)
    {
        if (bindings != null && name != null)
            return bindings.TryGetValue(name, out value);
        value = null;
        return false;
    }

    public MatchResult Combine(IMatchResult other)
    {
        if (!Success || other == null || !other.Success)
            return Fail;
        var theirs = other.Bindings;
        if (theirs.Count == 0)
            return this;
        if (bindings == null && other is MatchResult m)
            return m;
        var merged = bindings == null ? new Dictionary<string, object>() : new Dictionary<string, object>(bindings);
        foreach (var pair in theirs)
        {
            if (merged.TryGetValue(pair.Key, out var mine))
            {
                if (!BindingEquals(mine, pair.Value))
                    return Fail;
            }
            else
            {
                merged.Add(pair.Key, pair.Value);
            }
        }
        return new MatchResult(merged);
    }

    IMatchResult IMatchResult.Combine(IMatchResult other) => Combine(other);

    public MatchResult Bind(string name, object value)
    {
        if (!Success)
            return Fail;
        if (bindings != null && bindings.TryGetValue(name, out var bound))
            return BindingEquals(bound, value) ? this : Fail;
        var extended = bindings == null ? new Dictionary<string, object>() : new Dictionary<string, object>(bindings);
        extended.Add(name, value);
        return new MatchResult(extended);
    }

    IMatchResult IMatchResult.Bind(string name, object value) => Bind(name, value);

    public IEnumerable<IMatchResult> SingleElementSequence()
    {
        yield return this;
    }

    /// <summary>
    /// Whether two bound values are the same: nodes and atoms compare structurally (<see cref="IAst.SEquals"/>),
    /// lists of items element by element, anything else by <see cref="object.Equals(object, object)"/>.
    /// </summary>
    public static bool BindingEquals(object a, object b)
    {
        if (ReferenceEquals(a, b))
            return true;
        if (a == null || b == null)
            return false;
        if (a is IAst x && b is IAst y)
            return x.SEquals(y);
        if (a is IList la && b is IList lb)
        {
            if (la.Count != lb.Count)
                return false;
            for (int i = 0; i < la.Count; i++)
                if (!BindingEquals(la[i], lb[i]))
                    return false;
            return true;
        }
        return Equals(a, b);
    }

    public override string ToString()
    {
        if (!Success)
            return "Fail";
        var sb = new StringBuilder("Success {");
        bool first = true;
        foreach (var pair in Bindings)
        {
            sb.Append(first ? " " : ", ").Append(pair.Key).Append(" = ");
            if (pair.Value is IList list)
                sb.Append('[').Append(string.Join(", ", list.Cast<object>())).Append(']');
            else
                sb.Append(pair.Value);
            first = false;
        }
        return sb.Append(" }").ToString();
    }
}
