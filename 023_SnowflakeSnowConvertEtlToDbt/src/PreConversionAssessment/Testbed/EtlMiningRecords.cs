using System.Collections.Generic;

using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Position and Database may be absent; NonNullConsumer defaults to null when no consumer is known.
/// </summary>
public sealed record EtlMiningConsumerRead(EtlMiningPortBinding Binding, int? Position, string Database,
    TestbedColumnConsumerType ConsumerType, string NonNullConsumer = null);

/// <summary>A direct cast of a bare column: the column and its cast type.</summary>
public sealed record EtlMiningCast(string Column, string CastType);

/// <summary>A bare column pair written on each side of an equality.</summary>
public sealed record EtlMiningEquality(string Left, string Right);

/// <summary>An expression derivation: the shape itself plus the bare columns and casts
/// read off its value node and the key pairs off its predicate node.</summary>
public sealed record EtlMiningExpression(IValueExpressionShape Shape, IReadOnlyList<string> Columns,
    IReadOnlyList<EtlMiningCast> Casts, IReadOnlyList<EtlMiningEquality> KeyPairs);

/// <summary>A filter component's view of the table its predicate reads.</summary>
public sealed record EtlMiningFilterRelation(string Table, IReadOnlyList<IEtlMiningPort> Ports,
    bool PreferDdlCasing, bool IsQueryTable = false);
