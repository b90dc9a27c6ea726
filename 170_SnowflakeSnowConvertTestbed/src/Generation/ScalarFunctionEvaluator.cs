using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Recursive value evaluator for <see cref="ExprState"/> terms over literal,
/// parameter and column leaves. Walks a whole subtree, dispatching function
/// nodes to the registered scalar functions.
/// </summary>
/// <remarks>
/// Function names dispatch through <see cref="ScalarFunctionCatalog.Default"/>
/// unless other functions are supplied; <see cref="Knows"/> consults the same
/// typed registry the typed evaluation dispatches through.
/// </remarks>
internal sealed class ScalarFunctionEvaluator
{
    /// <remarks>
    /// Bounds the recursion depth of an evaluation.
    /// </remarks>
    private const int MaxDepth = 32;

    /// <summary>Dispatch tables keyed by scalar function name; the
    /// typed registry is ordinal because its entries model one exact signature.</summary>
    private readonly IReadOnlyDictionary<string, IScalarFunction> _byName;
    private readonly IReadOnlyDictionary<string, ITypedScalarFunction> _typedByName;

    public ScalarFunctionEvaluator()
        : this(ScalarFunctionCatalog.Default)
    {
    }

    public ScalarFunctionEvaluator(IEnumerable<IScalarFunction> functions)
    {
        _byName = ByName(functions,
            function => function.Names,
            StringComparer.OrdinalIgnoreCase);
        // Each constructor fills only one table; the other is empty, so an evaluator built from
        // untyped functions knows no typed rule and the reverse.
        _typedByName = ByName(Array.Empty<ITypedScalarFunction>(),
            function => function.Names,
            StringComparer.Ordinal);
    }

    public ScalarFunctionEvaluator(IEnumerable<ITypedScalarFunction> functions)
    {
        _byName = ByName(Array.Empty<IScalarFunction>(),
            function => function.Names,
            StringComparer.OrdinalIgnoreCase);
        _typedByName = ByName(functions,
            function => function.Names,
            StringComparer.Ordinal);
    }

    private static Dictionary<string, T> ByName<T>(
        IEnumerable<T> functions,
        Func<T, IReadOnlyList<string>> names,
        StringComparer comparer)
    {
        // The untyped table ignores case while the typed one matches exact text, so the same
        // function name can resolve in one table and not the other.
        Dictionary<string, T> byName = new(comparer);
        // Function names are not unique across registrations; a later
        // registration replaces an earlier one under the same name.
        foreach ((string alias, T function) in functions.SelectMany(
                     entry => names(entry).Select(alias => (alias, entry))))
        {
            // Indexer assignment replaces an earlier entry instead of throwing on a duplicate
            // alias.
            byName[alias] = function;
        }

        return byName;
    }

    /// <summary>
    /// Returns the literal text for a subtree of literals, parameters and
    /// functions. Returns false for any other leaf or a parameter that cannot
    /// be resolved.
    /// </summary>
    public bool TryEvaluate(ExprState expr, ParameterValueResolver parameters, out string? result)
        => TryEval(expr, parameters, 0, out result);

    /// <summary>
    /// Evaluates one subtree to a typed value. An arithmetic overflow is a
    /// miss rather than an error.
    /// </summary>
    public bool TryEvaluate(ExprState expr, IScalarLeafSource leaves, out ScalarValue value)
    {
        ScalarValue? typed;
        try
        {
            // An overflow thrown anywhere in the subtree abandons the whole evaluation, not just
            // the failing node.
            typed = Typed(expr, leaves, 0);
        }
        catch (OverflowException)
        {
            typed = null;
        }

        // On a miss the out value is ScalarValue.Null and the method returns false, so a miss
        // stays distinct from a real null result.
        value = typed ?? ScalarValue.Null;
        return typed is not null;
    }

    /// <summary>
    /// Whether the typed registry carries an evaluation rule accepting the
    /// function node.
    /// </summary>
    public bool Knows(ExprState node) => TryTypedHandler(node, out _, out _);

    private bool TryEval(ExprState node, ParameterValueResolver parameters, int depth, out string? result)
    {
        result = null;
        // Nesting beyond MaxDepth is a miss rather than a stack overflow; depth rises by one per
        // function argument.
        if (depth > MaxDepth)
        {
            return false;
        }

        switch (node.Op)
        {
            case "lit":
                // A literal always succeeds, even when its text is null.
                return Ok(node.Literal, out result);
            // A parameter node without a name falls through to the default and is a miss.
            case "param" when node.Parameter is { } name:
                return parameters.TryResolve(name, out result);
            case "fn":
                return TryFn(node, parameters, depth, out result);
            default:
                // Other nodes carry no literal value.
                return false;
        }
    }

    private bool TryFn(ExprState node, ParameterValueResolver parameters, int depth, out string? result)
    {
        result = null;
        // The function name is trimmed and upper-cased before lookup, though the table already
        // ignores case.
        string name = (node.Fn ?? string.Empty).Trim().ToUpperInvariant();
        if (!_byName.TryGetValue(name, out var function))
        {
            return false;
        }

        return function.TryApply(
            name,
            node.Args ?? Array.Empty<ExprState>(),
            new EvalContext(this, parameters, depth),
            out result);
    }

    private static bool Ok(string? value, out string? result)
    {
        result = value;
        return true;
    }

    private ScalarValue? Typed(ExprState node, IScalarLeafSource leaves, int depth)
    {
        if (depth > MaxDepth)
        {
            return null;
        }

        switch (node.Op)
        {
            case "lit":
                return ScalarValue.OfLiteral(node);
            case "param":
                return node.Parameter is { } name && leaves.TryParameter(name, out var parameter)
                    ? parameter : null;
            case "col":
                return node.Column is { } column && leaves.TryColumn(column, out var held)
                    ? held : null;
            case "fn":
                return TypedFn(node, leaves, depth);
            default:
                return null;
        }
    }

    private ScalarValue? TypedFn(ExprState node, IScalarLeafSource leaves, int depth)
    {
        if (!TryTypedHandler(node, out string name, out var handler))
        {
            return null;
        }

        return handler.Apply(
            name,
            new ScalarOperands(node.Args ?? Array.Empty<ExprState>(),
                operand => Typed(operand, leaves, depth + 1)));
    }

    private bool TryTypedHandler(
        ExprState node,
        out string name,
        [NotNullWhen(true)] out ITypedScalarFunction? handler)
    {
        // Typed dispatch uses the node's canonical name, not its raw name, and the handler must
        // also accept the argument list.
        name = node.Canonical ?? string.Empty;
        return _typedByName.TryGetValue(name, out handler)
             && handler.Accepts(name, node.Args ?? Array.Empty<ExprState>());
    }

    private sealed class EvalContext : IScalarEvalContext
    {
        private readonly ScalarFunctionEvaluator _evaluator;
        private readonly ParameterValueResolver _parameters;
        private readonly int _depth;

        public EvalContext(ScalarFunctionEvaluator evaluator, ParameterValueResolver parameters, int depth)
        {
            this._evaluator = evaluator;
            this._parameters = parameters;
            this._depth = depth;
        }

        public bool TryValue(ExprState arg, out string? value)
            => this._evaluator.TryEval(arg, this._parameters, this._depth + 1, out value);

        public bool TryString(ExprState arg, out string value)
        {
            value = string.Empty;
            // A null result from an argument counts as a miss, so value stays empty.
            return this.TryValue(arg, out string? text) && text is not null && (value = text) is var _;
        }

        public bool TryInt(ExprState arg, out int value)
        {
            value = 0;
            // Integers parse under the invariant culture with integer styles only, so decimal or
            // grouped text is a miss.
            return this.TryString(arg, out string text)
                   && int.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value);
        }

        public bool TryDate(ExprState arg, out DateOnly value)
        {
            value = default;
            return this.TryString(arg, out string text)
                   && DateOnly.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value);
        }
    }
}
