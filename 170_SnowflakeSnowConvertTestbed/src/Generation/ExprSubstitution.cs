using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Resolves a generator-sourced expression into a normal expression: <c>param</c> leaves
/// whose value the model supplies are replaced by literals, and scalar function calls the
/// evaluator can compute are replaced by their result.
/// </summary>
internal static class ExprSubstitution
{
    private static readonly ScalarFunctionEvaluator Evaluator = new();

    internal static ExprState Resolve(ExprState node, ParameterValueResolver parameters)
    {
        switch (node.Op)
        {
            // A param leaf is replaced only when the resolver supplies a non-null literal;
            // otherwise it falls through to the default branch and stays a param.
            case "param" when node.Parameter is { } name && parameters.TryResolve(name, out var literal) && literal is not null:
                return new ExprState { Op = "lit", Literal = literal };
            case "fn":
                // A call the evaluator cannot compute, or that yields null, keeps its shape but
                // still gets its arguments resolved.
                return Evaluator.TryEvaluate(node, parameters, out var result) && result is not null
                    ? new ExprState { Op = "lit", Literal = result }
                    : WithResolvedArgs(node, parameters);
            default:
                return WithResolvedArgs(node, parameters);
        }
    }

    private static ExprState WithResolvedArgs(ExprState node, ParameterValueResolver parameters)
    {
        var args = node.Args;
        if (args is null || args.Count == 0)
        {
            return node;
        }

        var changed = false;
        var resolved = new List<ExprState>(args.Count);
        foreach (var arg in args)
        {
            var next = Resolve(arg, parameters);
            // Reference comparison works because Resolve returns the same instance when nothing
            // below it changed.
            changed |= !ReferenceEquals(next, arg);
            resolved.Add(next);
        }

        // Unchanged subtrees are returned as the original node, so callers can detect "no
        // substitution" by reference.
        return changed ? node with { Args = resolved } : node;
    }
}
