using System.Linq;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Range rule for an HTTP request parameter: an optional lower bound,
/// an optional upper bound and an optional step.
/// </summary>
public sealed record ArtifactHttpParameterRange(
    ArtifactHttpParameterBound Low = null,
    ArtifactHttpParameterBound High = null,
    int? Step = null);

/// <summary>
/// One end of a range. It refers either to a variable, a statement, a table,
/// a column or a filter, or it holds a fixed <see cref="Offset"/> or
/// <see cref="Value"/>.
/// </summary>
public sealed record ArtifactHttpParameterBound(
    string Variable = null,
    string Statement = null,
    string Table = null,
    string Column = null,
    string FilterColumn = null,
    string FilterValueKind = null,
    int? Offset = null,
    long? Value = null);

/// <summary>
/// Where an HTTP request gets its auth token from, chosen by <see cref="Kind"/>.
/// </summary>
public sealed record ArtifactHttpAuth(
    string Kind = null,
    string Method = null,
    string UrlVariable = null,
    string UrlParameter = null,
    string Url = null,
    string GrantType = null);
