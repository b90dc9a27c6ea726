namespace Snowflake.SnowConvert.Testbed.Spec.Models;

// A declared input column of a multi-input derived value: the single Column reference
// with its table (null when unqualified). It may be a table column or the synonym of
// another derived column.
// Type is the validated type of this input (the relation's underlying type when it is a
// conversion target), surfaced to downstream modules that synthesize/transform SQL; null
// when it cannot be resolved.
// The IsInteger..IsBinary/Precision/Scale fields are the mathematical decomposition of
// Type, for deciding mathematical compatibility without string parsing. They are defaults
// (false/null) when the input type is not structurally resolvable.
// Precision/Scale of DATETIME[(s)] (and TIME[(s)]), scoped to this input. IsDate is the
// DATE-ONLY family.
public sealed record ArtifactDerivedColumnInput(
    string Column,
    string? Table = null,
    string? Type = null,
    bool IsInteger = false,
    bool IsNumber = false,
    bool IsString = false,
    bool IsDate = false,
    bool IsBoolean = false,
    bool IsBinary = false,
    int? Precision = null,
    int? Scale = null
);
