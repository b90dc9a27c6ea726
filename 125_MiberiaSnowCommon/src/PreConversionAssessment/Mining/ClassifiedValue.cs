using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The classification result for one FETCH INTO target slot: the classified kind,
/// the renderable operand, and the dependencies that kind depends on.
///
/// A value is pinnable unless its kind is one of the non-pinnable kinds below.
///
/// IsEvaluable marks whether the value can be evaluated; it defaults to true.
/// </summary>
public sealed record ClassifiedValue(
    string Kind,
    ValueNode Value,
    IReadOnlyList<string> DependsOn)
{
    /// <summary>
    /// Ordinal comparison, so kinds must match these lowercase spellings exactly.
    /// </summary>
    private static readonly ISet<string> NonPinnableKinds = new HashSet<string>(StringComparer.Ordinal)
    {
        "aggregate", "nondeterministic", "non_invertible", "unknown_function", "opaque_expression",
    };

    /// <summary>
    /// Any kind outside this set, including unlisted ones, counts as pinnable.
    /// </summary>
    public bool IsPinnable => !NonPinnableKinds.Contains(Kind);

    public bool IsEvaluable { get; init; } = true;

    /// <summary>
    /// The dependencies actually rendered into the evidence node, or null when empty.
    /// </summary>
    public IReadOnlyList<string>? EmittedDependencies() => DependsOn.Any() ? DependsOn : null;
}
