using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Serialized description of a table column.
/// </summary>
public sealed record ArtifactColumn(
    string Name,
    string Type,
    bool Nullable,
    bool PrimaryKey,
    bool ForeignKey,
    bool Unique,
    bool Check,
    bool HasDefault,
    IReadOnlyList<string> EnumDomain,
    [property: JsonPropertyName("check_predicate")] ArtifactPredicateDecomposition CheckDecomposition,
    string ForeignKeyReferencedTable,
    string ForeignKeyReferencedColumn,
    string Format,
    bool IsInteger = false,
    bool IsNumber = false,
    bool IsString = false,
    bool IsDate = false,
    bool IsBoolean = false,
    string SemanticClass = null,
    int? Precision = null,
    int? Scale = null,
    long? IntegerLow = null,
    long? IntegerHigh = null,
    bool IsBinary = false,
    bool IsIdentity = false,
    int? KeyByteWidth = null,
    ArtifactStringLayout StringLayout = null,
    bool IsDatetime = false,
    string DefaultValue = null,
    bool? IsComputed = null,
    string ComputedExpression = null,
    IReadOnlyList<string> ComputedInputs = null,
    bool? ComputedCallsFunction = null,
    int? RowByteWidth = null,
    bool? RowByteFixed = null,
    ArtifactColumnConsumerType ConsumerType = null,
    ArtifactUsedType UsedType = null,
    string NonNullConsumer = null,
    string NonZeroConsumer = null,
    ArtifactValueExpression ComputedValue = null,
    string NumericLow = null,
    string NumericHigh = null,
    bool? IsXml = null);
