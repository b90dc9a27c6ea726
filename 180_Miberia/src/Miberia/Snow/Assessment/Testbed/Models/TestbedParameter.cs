using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// One stored-procedure parameter plus the evidence learned about which types the
/// parameter's values have taken.
/// </summary>
public sealed record TestbedParameter(
    string Name,
    string Type,
    string ParamKind,
    string? Default = null,
    string? Direction = null,
    bool? Readonly = null,
    int? Precision = null,
    int? Scale = null,
    IReadOnlyList<TestbedParameterColumn>? TableShape = null,
    bool? IsInteger = null,
    bool? IsNumber = null,
    bool? IsString = null,
    bool? IsDate = null,
    bool? IsBoolean = null,
    bool? IsBinary = null,
    IReadOnlyList<string>? ObservedValues = null)
{
    /// <summary>
    /// How the declared default is written in the procedure's header.
    /// </summary>
    public string? DefaultKind { get; init; }

    /// <summary>
    /// The null substitution recorded for the parameter.
    /// </summary>
    public TestbedNullSubstitution? NullSubstitution { get; init; }

    /// <summary>
    /// The argument expressions observed for the parameter.
    /// </summary>
    public IReadOnlyList<TestbedObservedArgument>? ObservedArguments { get; init; }

    /// <summary>
    /// The value range recorded for the parameter.
    /// </summary>
    public TestbedParameterRange? Range { get; init; }

    /// <summary>
    /// The predicate diagnostics about the range.
    /// </summary>
    public IReadOnlyList<PredicateDiagnostic>? RangeDiagnostics { get; init; }

    /// <summary>
    /// Whether the body references the parameter by name.
    /// </summary>
    public bool? Referenced { get; init; }

    /// <summary>
    /// The procedures this parameter flows into as an argument.
    /// </summary>
    public IReadOnlyList<TestbedParameterForward>? ForwardedTo { get; init; }
}
