using System.Collections.Generic;
using System.Globalization;
using Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Inverts a transform expression tree so a TARGET column value becomes a PARAMETER value that produces
/// it. Only trees with exactly one parameter leaf are invertible. Walking order is root-to-leaf: each
/// function node inverts into its sole parameterised argument, repeated until the parameter is reached;
/// the recovered text is then coerced to the parameter's type category, and any failure means NOT RUN.
/// The per-function inversion rules live in <see cref="IInvertibleOperation"/> implementations resolved
/// from a <see cref="IInvertibleOperationResolver"/> — this class owns only the generic tree walk and
/// coercion; adding a rule never touches it.
/// </summary>
internal sealed class TransformInverter
{
    private readonly IInvertibleOperationResolver _operations;
    private readonly IInvertContext _context;

    public TransformInverter() : this(InvertibleOperationServiceCollectionExtensions.CreateDefaultResolver()) { }

    public TransformInverter(IInvertibleOperationResolver operations)
    {
        _operations = operations;
        _context = new InvertContext(new ScalarFunctionEvaluator());
    }

    /// <summary>
    /// Root-to-leaf descent, driven by a loop instead of nested calls. Each step inverts the current
    /// target through exactly one argument holding the tree's sole parameter. A tree with zero or several
    /// parameters, a function with no inverse rule, or an overflow → NOT RUN.
    /// </summary>
    public bool TryInvert(ExprState transform, string targetValue, string parameterTypeCategory, out string parameterValue)
    {
        parameterValue = null;
        if (transform is null || targetValue is null)
        {
            return false;
        }
        // Counts are keyed by object reference, so a shared parameter node reached through two
        // branches counts twice and the root total is then 2.
        Dictionary<ExprState, int> leafCounts = ParamLeafCounts(transform);
        // A root count of 0 means no parameter leaf, and 2 or more means a branchy tree; either
        // makes the tree not invertible.
        if (leafCounts.GetValueOrDefault(transform) != 1)
        {
            return false; // no parameter, or more than one — cannot invert
        }
        // Coercion runs only after a full descent, so a value recovered from a failed step is
        // never coerced.
        return Descend(transform, targetValue, leafCounts, out string recovered)
            && Coerce(recovered, parameterTypeCategory, out parameterValue);
    }

    /// <summary>
    /// The current node/target pair descends one inversion step at a time: a "param" node RECORDS the
    /// recovered target as the parameter value (the descent's only exit besides NOT RUN); otherwise the
    /// node must be an "fn" whose name resolves to an inversion rule, and its argument holding the tree's
    /// sole parameter becomes the next node, with the rule's recovered value as the next target.
    /// </summary>
    private bool Descend(ExprState root, string rootTarget, Dictionary<ExprState, int> leafCounts, out string result)
    {
        result = null;
        ExprState node = root;
        string target = rootTarget;
        // Each step descends one node of the same tree; the iteration cap is the number of distinct nodes,
        // so the loop is bounded even if the structure is not a well-formed tree.
        for (int steps = leafCounts.Count; steps > 0; steps--)
        {
            if (node.Op == "param")
            {
                // The recovered target is recorded as the parameter's value for the coercion step.
                result = target;
                return true;
            }
            if (node.Op != "fn" || string.IsNullOrEmpty(node.Fn))
            {
                return false;
            }
            // A null argument list is treated as empty, which makes SoleParamArgIndex return -1
            // and the step NOT RUN.
            IReadOnlyList<ExprState> args = node.Args ?? System.Array.Empty<ExprState>();
            // Target propagation requires EXACTLY ONE parameterised argument: branchy trees (two params)
            // aren't invertible — NOT RUN.
            int soleIndex = SoleParamArgIndex(args, leafCounts);
            if (soleIndex < 0)
            {
                return false;
            }
            // The trimmed name is used both for the lookup and in the request, so surrounding
            // spaces never make a known function unresolvable.
            string fn = node.Fn.Trim();
            string recovered;
            try
            {
                // An unknown function, or a rule that cannot invert this request, is NOT RUN, never a crash.
                IInvertibleOperation operation = _operations.Resolve(fn);
                // A null recovered value is NOT RUN as well, so the next step never gets a null
                // target.
                if (operation is null || !operation.TryInvert(
                        new InversionRequest(fn, args, soleIndex, target), _context, out recovered)
                    || recovered is null)
                {
                    return false;
                }
            }
            // A rule's internal arithmetic overflowing the decimal range is NOT RUN, never a crash.
            catch (System.OverflowException)
            {
                return false;
            }
            // The next node is taken only after a successful inversion, so the target always
            // belongs to the node being visited.
            node = args[soleIndex];
            target = recovered;
        }
        return false; // loop exhaustion = cyclic structure: not invertible
    }

    /// <summary>
    /// The single parameterised argument of a CALL, by its leaf count over `args` — or -1 when there isn't
    /// exactly one (zero params or two-or-more = branchy = NOT RUN).
    /// </summary>
    private static int SoleParamArgIndex(IReadOnlyList<ExprState> args, Dictionary<ExprState, int> leafCounts)
    {
        int found = -1;
        for (int i = 0; i < args.Count; i++)
        {
            // Any argument whose subtree holds a parameter counts, even one nested deep inside it.
            if (leafCounts.GetValueOrDefault(args[i]) > 0)
            {
                // A second parameterised argument returns at once, without scanning the remaining
                // arguments.
                if (found >= 0)
                {
                    return -1;
                }
                found = i;
            }
        }
        return found;
    }

    /// <summary>Parameter-leaf count per node, over reference-distinct ExprState objects (iterative, memoised per object).</summary>
    private static Dictionary<ExprState, int> ParamLeafCounts(ExprState root)
    {
        // Reference identity (as SQL IR reuses shared subtree objects) — a structural-equality dictionary would hang on
        // exponentially many equal subtrees.
        Dictionary<ExprState, int> counts = new(System.Collections.Generic.ReferenceEqualityComparer.Instance);
        List<ExprState> order = new();
        System.Collections.Generic.Stack<ExprState> stack = new();
        stack.Push(root);
        while (stack.Count > 0)
        {
            ExprState node = stack.Pop();
            // A shared subtree is visited once, which keeps the walk linear in the number of
            // distinct objects and lets it finish on cycles.
            if (counts.ContainsKey(node))
            {
                continue;
            }
            counts[node] = 0;
            order.Add(node);
            foreach (ExprState arg in node.Args ?? System.Array.Empty<ExprState>())
            {
                stack.Push(arg);
            }
        }
        // Reverse discovery order puts children before their parents for acyclic input, so each
        // child's count is final when the parent sums it.
        for (int i = order.Count - 1; i >= 0; i--)
        {
            ExprState node = order[i];
            // A param node counts as exactly one leaf even if it has arguments.
            if (node.Op == "param")
            {
                counts[node] = 1;
                continue;
            }
            int total = 0;
            foreach (ExprState arg in node.Args ?? System.Array.Empty<ExprState>())
            {
                total += counts.GetValueOrDefault(arg);
            }
            counts[node] = total;
        }
        return counts;
    }

    /// <summary>
    /// Recovered text → the parameter's literal: an integer parameter needs an integral value within the
    /// 64-bit range, a number parameter any decimal, a date parameter a parseable date; anything else FAILS
    /// (the chain drops to NOT RUN — never a silently wrong value). Other categories take the text as is.
    /// </summary>
    private static bool Coerce(string recovered, string category, out string value)
    {
        value = null;
        if (recovered is null)
        {
            return false;
        }
        switch ((category ?? string.Empty).Trim().ToLowerInvariant())
        {
            case "integer":
                // NumberStyles.Number allows signs, a decimal point and thousands separators but
                // no exponent, so "1e3" fails here.
                if (decimal.TryParse(recovered, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal text)
                    && text == decimal.Truncate(text)
                    && text >= long.MinValue && text <= long.MaxValue)
                {
                    // Fractional or out-of-range recoveries fail — never clamped.
                    value = ((long)text).ToString(CultureInfo.InvariantCulture);
                    return true;
                }
                return false;
            case "number":
                if (!decimal.TryParse(recovered, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal number))
                {
                    return false;
                }
                value = number.ToString(CultureInfo.InvariantCulture);
                return true;
            case "date":
                // Recovered date text → the date literal spelling.
                if (!System.DateOnly.TryParse(recovered, CultureInfo.InvariantCulture, DateTimeStyles.None, out System.DateOnly day))
                {
                    return false;
                }
                value = day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                return true;
            default:
                // An unrecognised or null category passes the recovered text through unchanged.
                value = recovered;
                return true;
        }
    }

    /// <summary>The inverse-call context: constant folds go through the scalar function evaluator with no
    /// parameter values.</summary>
    private sealed class InvertContext(ScalarFunctionEvaluator evaluator) : IInvertContext
    {
        /// <summary>
        /// Folding uses no parameter values, so only arguments without parameter leaves can fold.
        /// </summary>
        public bool TryFoldConstant(ExprState arg, out string value) =>
            evaluator.TryEvaluate(arg, ParameterValueResolver.Empty, out value);
    }
}
