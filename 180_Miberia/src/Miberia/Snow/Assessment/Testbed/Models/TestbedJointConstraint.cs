using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>One joint constraint of a given kind over a set of parameters, with its limit.</summary>
public sealed record TestbedJointConstraint(string Kind, IReadOnlyList<string> Parameters, string Limit)
{
    /// <summary>
    /// These three are init-only and outside equality-relevant construction order; each stays null
    /// unless an initializer sets it.
    /// </summary>
    public string DerivedFrom { get; init; }
    public string LimitType { get; init; }
    public string Unit { get; init; }
}
