/*
 * Decides whether a derivation expression can be computed from one source column and, when it
 * cannot, gives the first reason as text. Checks run in a fixed order: every function node must be
 * known to a ScalarFunctionEvaluator over the derivation catalog and every type node to
 * NeutralTypes; then every column leaf must normalize to the source column; finally at least one
 * column must be read. IsEvaluable is simply a check that Obstacle found nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;
using Snowflake.SnowConvert.Testbed.State;


namespace Snowflake.SnowConvert.Testbed.Generation;


/// <summary>
/// Whether a matched derivation's expression can be evaluated as
/// <c>expression(fromValue)</c>; when it cannot, states which token or column stands in the way.
/// </summary>
internal sealed class DerivationEvaluability
{
    public bool IsEvaluable(ExprState expression, string fromColumn)
        => Obstacle(expression, fromColumn) is null;

    public string? Obstacle(ExprState expression, string fromColumn)
    {
        var unknown = FirstUnknown(expression);
        if (unknown is not null)
        {
            return $"names '{Spelling(unknown)}', which the neutral vocabulary does not name with these arguments";
        }

        string from = IdentifierNormalizer.NormalizeForComparison(fromColumn);
        // Other columns are found by normalized comparison but listed by their raw spelling,
        // deduplicated exactly. For UPPER(a) + b with source a, the result is "reads b, not only
        // a".
        string[] others =
        [
            .. ColumnLeaves(expression)
                .Where(leaf => IdentifierNormalizer.NormalizeForComparison(leaf) != from)
                .Distinct(System.StringComparer.Ordinal),
        ];
        if (others.Length > 0)
        {
            return $"reads {string.Join(", ", others)}, not only {fromColumn}";
        }

        // An expression made only of literals and known functions passes the first two checks and
        // fails here.
        return ColumnLeaves(expression).Any()
            ? null
            : $"does not read {fromColumn}";
    }

    /// <summary>The first sub-node whose <c>op</c> this session's neutral vocabulary cannot evaluate; null when
    /// every node is known.</summary>
    internal ExprState? FirstUnknown(ExprState node) => node.Op switch
    {
        "lit" or "col" => null,
        "type" => _types.Knows(node.Canonical) ? null : node,
        "fn" => _evaluator.Knows(node)
            ? (node.Args ?? System.Array.Empty<ExprState>())
                .Select(FirstUnknown)
                .FirstOrDefault(arg => arg is not null)
            : node,
        _ => node,
    };

    /// <summary>
    /// Names the unknown node by the most specific text it carries, falling back to its op.
    /// </summary>
    private static string Spelling(ExprState node)
        => node.Canonical ?? node.Fn ?? node.TypeName ?? node.Parameter ?? node.Raw ?? node.Op;

    /// <summary>
    /// Collects column names depth-first, left to right. Nodes with no arguments that are not
    /// columns contribute nothing.
    /// </summary>
    internal static IEnumerable<string> ColumnLeaves(ExprState node)
        => node.Op == "col" ? [node.Column ?? string.Empty] : (node.Args ?? System.Array.Empty<ExprState>()).SelectMany(ColumnLeaves);

    /// <summary>
    /// Decides which function nodes FirstUnknown treats as known.
    /// </summary>
    private readonly ScalarFunctionEvaluator _evaluator =
        new(ScalarFunctionCatalog.Derivation);

    private readonly NeutralTypes _types = new();
}
