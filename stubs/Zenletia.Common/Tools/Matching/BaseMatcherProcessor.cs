// Replaces Zenletia.Common.Tools.Matching.BaseMatcherProcessor (and BaseMatcherProcessor<T>) of the maker's
// framework (not in the first commit): the base of a language's generated MatcherProcessor, which turns a
// pattern tree (a tree of the language's nodes, some of them variables) into a matcher. The generated
// Prepare<Kind>Matcher(ICompound, IPrepareContext) methods prepare one node kind from the matchers of its
// members; this base prepares the members (node, token, optional, choice and list members) and finds the
// Prepare method of a node: through the table `functions` (indexed by node kind) that a processor fills,
// else by the method's name (Prepare + the node class name less its language prefix + Matcher).
using System.Collections.Concurrent;
using System.Reflection;
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.Matching;

/// <summary>Prepares matchers from pattern trees.</summary>
public class BaseMatcherProcessor
{
    private static readonly ConcurrentDictionary<(Type Processor, Type Node), MethodInfo> preparers = new();

    /// <summary>The Prepare method of each node kind, indexed by the node's kind (TypeId); may be left null.</summary>
    protected Func<ICompound, IPrepareContext, IMatcher>[] functions;

    /// <summary>
    /// The matcher of the pattern node <paramref name="node"/>: a variable matcher when the context says it is
    /// a variable, a token matcher for a token, else the matcher that the node kind's Prepare method makes.
    /// </summary>
    public virtual IMatcher PrepareTypeMatcher<T>(T node, IPrepareContext ctxt)
    {
        object value = node;
        if (value == null)
            return NullMatcher.Instance;
        if (ctxt != null && ctxt.IsVariable(value, out var name, out _))
            return new VariableMatcher(name);
        return value switch
        {
            Atom atom => new AtomValueMatcher(atom),
            ICompound compound => GetPreparer(compound)(compound, ctxt),
            _ => throw new ArgumentException($"A pattern member of type {value.GetType().Name} is neither a node nor a token.", nameof(node)),
        };
    }

    /// <summary><see cref="PrepareTypeMatcher{T}"/> with its result as <typeparamref name="TMatcher"/>.</summary>
    public TMatcher PrepareTypeMatcher<T, TMatcher>(T node, IPrepareContext ctxt)
        where TMatcher : class, IMatcher
        => (TMatcher)PrepareTypeMatcher(node, ctxt);

    /// <summary>The matcher of a token member of the pattern (a variable, or the token's class and text).</summary>
    public IMatcher PrepareAtomValueMatcher<T>(T atom, IPrepareContext ctxt)
    {
        object value = atom;
        if (value == null)
            return NullMatcher.Instance;
        if (ctxt != null && ctxt.IsVariable(value, out var name, out _))
            return new VariableMatcher(name);
        return value is Atom a
            ? new AtomValueMatcher(a)
            : PrepareTypeMatcher(value, ctxt);
    }

    /// <summary>The matcher of an optional member: <paramref name="matcher"/> is the value's matcher, null when the pattern has none.</summary>
    public OptionMatcher PrepareOptionTypeMatcher(bool isCompound, IMatcher matcher) => new OptionMatcher(isCompound, matcher);

    public OptionMatcher<T> PrepareOptionTypeMatcher<T>(bool isCompound, IMatcher matcher) => new OptionMatcher<T>(isCompound, matcher);

    /// <summary>The matcher of a choice member holding alternative <paramref name="kind"/>, matched by <paramref name="matcher"/>.</summary>
    public ChoiceMatcher PrepareChoiceTypeMatcher(int kind, IMatcher matcher) => new ChoiceMatcher(kind, matcher);

    /// <summary>The matcher of a list member of nodes: one matcher per pattern item, sequence variables for runs.</summary>
    public ISeqMatcher<T> PrepareCompoundSequenceTypeMatcher<T>(ISequence<T> sequence, IPrepareContext ctxt)
        => PrepareSequence(sequence, ctxt);

    /// <summary>The matcher of a list member.</summary>
    public ISeqMatcher<T> PrepareSequenceTypeMatcher<T>(ISequence<T> sequence, IPrepareContext ctxt)
        => PrepareSequence(sequence, ctxt);

    /// <summary>The matcher of a list member of tokens.</summary>
    public ISeqMatcher<T> PrepareAtomSequenceTypeMatcher<T>(ISequence<T> sequence, IPrepareContext ctxt)
        => PrepareSequence(sequence, ctxt);

    private SequenceMatcher<T> PrepareSequence<T>(ISequence<T> sequence, IPrepareContext ctxt)
    {
        var items = new List<SequenceMatcher<T>.Item>();
        if (sequence != null)
        {
            foreach (var element in sequence)
            {
                if (ctxt != null && ctxt.IsVariable(element, out var name, out var run))
                    items.Add(run ? SequenceMatcher<T>.Item.Run(name) : SequenceMatcher<T>.Item.Single(new VariableMatcher(name)));
                else
                    items.Add(SequenceMatcher<T>.Item.Single(PrepareTypeMatcher(element, ctxt)));
            }
        }
        return new SequenceMatcher<T>(items);
    }

    /// <summary>The Prepare method of the node's kind.</summary>
    private Func<ICompound, IPrepareContext, IMatcher> GetPreparer(ICompound node)
    {
        var nodeType = node.GetType();
        Func<ICompound, IPrepareContext, IMatcher> entry = null;
        int kind = node.TypeId;
        if (functions != null && kind >= 0 && kind < functions.Length)
            entry = functions[kind];
        // A table is indexed by the kinds of one language: an entry serves the node when it is the
        // Prepare method of the node's class (a node of another language may share the kind number).
        if (entry != null && Serves(entry.Method.Name, nodeType))
            return entry;
        var method = preparers.GetOrAdd((GetType(), nodeType), static key => FindPreparer(key.Processor, key.Node));
        if (method != null)
            return method.CreateDelegate<Func<ICompound, IPrepareContext, IMatcher>>(this);
        return entry ?? throw new NotSupportedException($"{GetType().Name} has no Prepare method for nodes of type {nodeType.Name}.");
    }

    /// <summary>The kind name that a Prepare method serves: PrepareXMatcher serves X.</summary>
    private static string ServedName(string methodName)
        => methodName.Length > "PrepareMatcher".Length && methodName.StartsWith("Prepare", StringComparison.Ordinal) && methodName.EndsWith("Matcher", StringComparison.Ordinal)
            ? methodName.Substring("Prepare".Length, methodName.Length - "PrepareMatcher".Length)
            : null;

    private static bool Serves(string methodName, Type nodeType)
    {
        var served = ServedName(methodName);
        return served != null && nodeType.Name.EndsWith(served, StringComparison.Ordinal);
    }

    /// <summary>
    /// The Prepare method for the class <paramref name="nodeType"/> (or its nearest base class that has one):
    /// the public Prepare(ICompound, IPrepareContext) method whose kind name ends the class name, the
    /// longest one leaving a one-word language prefix (Sql, Td, TSql ...) first.
    /// </summary>
    private static MethodInfo FindPreparer(Type processorType, Type nodeType)
    {
        var candidates = processorType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.ReturnType == typeof(IMatcher) && ServedName(m.Name) != null)
            .Where(m =>
            {
                var p = m.GetParameters();
                return p.Length == 2 && p[0].ParameterType == typeof(ICompound) && p[1].ParameterType == typeof(IPrepareContext);
            })
            .ToList();
        for (var type = nodeType; type != null && type != typeof(object); type = type.BaseType)
        {
            MethodInfo best = null, bestOneWord = null;
            int bestLength = 0, bestOneWordLength = 0;
            foreach (var m in candidates)
            {
                var served = ServedName(m.Name);
                if (!type.Name.EndsWith(served, StringComparison.Ordinal))
                    continue;
                if (served.Length > bestLength)
                {
                    best = m;
                    bestLength = served.Length;
                }
                if (served.Length > bestOneWordLength && IsOneWord(type.Name.Substring(0, type.Name.Length - served.Length)))
                {
                    bestOneWord = m;
                    bestOneWordLength = served.Length;
                }
            }
            if (bestOneWord != null || best != null)
                return bestOneWord ?? best;
        }
        return null;
    }

    /// <summary>A language prefix of one word: capitals, then lower-case letters or digits (Sql, TSql, Db2, RS).</summary>
    private static bool IsOneWord(string prefix)
    {
        int i = 0;
        while (i < prefix.Length && char.IsUpper(prefix[i])) i++;
        while (i < prefix.Length && (char.IsLower(prefix[i]) || char.IsDigit(prefix[i]))) i++;
        return i == prefix.Length;
    }
}

/// <summary>A matcher processor whose matches produce <typeparamref name="TResult"/>.</summary>
public class BaseMatcherProcessor<TResult> : BaseMatcherProcessor
{
}
