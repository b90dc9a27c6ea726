/*
 * Declares one immutable positional record that holds a column's name, type text, type flags and
 * constraint flags, plus optional value-range, default, computed-value and layout hints; it has no
 * behavior beyond what a record supplies.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Record equality compares each component; EnumDomain uses its own Equals, which for arrays and
/// List&lt;T&gt; means the same instance, not the same items. Components after SemanticClass are
/// optional and default to null, or false for IsIdentity.
/// </summary>
public sealed record TestbedColumn(
    string Name,
    string Type,
    bool IsInteger,
    bool IsNumber,
    bool IsString,
    bool IsDate,
    bool IsDatetime,
    bool IsBoolean,
    bool IsBinary,
    bool Nullable,
    bool PrimaryKey,
    bool ForeignKey,
    bool Unique,
    bool Check,
    bool HasDefault,
    string? Format,
    IEnumerable<string> EnumDomain,
    string? ForeignKeyReferencedTable,
    string? ForeignKeyReferencedColumn,
    PredicateDecomposition CheckPredicate,
    string SemanticClass,
    int? Precision = null,
    int? Scale = null,
    long? IntegerLow = null,
    long? IntegerHigh = null,
    bool? Indexed = null,
    int? KeyByteWidth = null,
    bool IsIdentity = false,
    TestbedStringLayout? StringLayout = null,
    TestbedColumnUsedType? UsedType = null,
    string? DefaultKind = null,
    string? DefaultValue = null,
    bool? IsComputed = null,
    string? ComputedExpression = null,
    TestbedColumnConsumerType? ConsumerType = null,
    string? NumericLow = null,
    string? NumericHigh = null,
    string? NonNullConsumer = null,
    string? NonZeroConsumer = null,
    bool? IsTime = null,
    bool? IsXml = null,
    ValueNode? ComputedValue = null);
