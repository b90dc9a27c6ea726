using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// A parameter of a user-defined routine, with its declared-type metadata,
/// default, direction, observed arguments and range information.
/// </summary>
public sealed record ArtifactParameter(
    string Name,
    string Type,
    string ParamKind,
    string? Default = null,
    int? Precision = null,
    string? Direction = null,
    bool Readonly = false,
    IReadOnlyList<ArtifactParameterColumn>? TableShape = null,
    bool IsInteger = false,
    bool IsNumber = false,
    bool IsString = false,
    bool IsDate = false,
    bool IsBoolean = false,
    bool IsBinary = false,
    IReadOnlyList<string>? ObservedValues = null,
    bool? Referenced = null,
    bool? NotNull = null,
    int? Scale = null,
    string? DefaultKind = null,
    ArtifactNullSubstitution? NullSubstitution = null,
    IReadOnlyList<ArtifactObservedArgument>? ObservedArguments = null,
    ArtifactParameterRange? Range = null,
    IReadOnlyList<ArtifactPredicateDiagnostic>? RangeDiagnostics = null,
    IReadOnlyList<ArtifactParameterForward>? ForwardedTo = null,
    long? IntegerLow = null,
    long? IntegerHigh = null
);
