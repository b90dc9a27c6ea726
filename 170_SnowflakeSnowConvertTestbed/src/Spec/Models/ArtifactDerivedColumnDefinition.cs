using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

// When the derived column has a `type` group, the validated Type/SourceType fields record the
// validated type. Precision/Scale are the *derivation's own* precision when it declares type(...),
// else the single underlying input's declared precision; only a sum of several inputs leaves them
// absent. When synthesizing (type absent), Expression carries the expression text whose input
// references must match `Inputs`, and Table optionally disambiguates a multi-input scope.
// Mode records how multiple inputs combine: null for a single-input column (the group form
// valuepart/valuelength/valueprecision/derived.value); "sumofparts" (derived.value) or
// "minofparts" (derived.type.underlying) when more than one input column is declared.
// Inputs records every declared input column (multi-input derived value/type); null/empty
// for a single-input column.
// ValueExpression is the simplified value as an AST (ValueExpr tree), each input an
// ExprType.Column leaf; null for a single-input column, or when no column simplifies
// (e.g. multiplication).
public sealed record ArtifactDerivedColumnDefinition(
    string Name,
    string? Expression = null,
    string? Mode = null,
    string? Table = null,
    string? Type = null,
    string? SourceType = null,
    int? Precision = null,
    int? Scale = null,
    bool IsInteger = false,
    bool IsNumber = false,
    bool IsString = false,
    bool IsDate = false,
    bool IsBoolean = false,
    bool IsBinary = false,
    IReadOnlyList<ArtifactDerivedColumnInput>? Inputs = null,
    ArtifactValueExpression? ValueExpression = null
);
