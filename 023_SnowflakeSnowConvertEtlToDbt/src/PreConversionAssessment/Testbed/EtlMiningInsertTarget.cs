using System.Collections.Generic;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Data needed by an INSERT termination writer: the target table and its consumed columns.
/// </summary>
public sealed record EtlMiningInsertTarget(string Table, IReadOnlyList<EtlMiningConsumedColumn> Columns);
