using Microsoft.CodeAnalysis;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Scope-owned table/port pair consumed by model materializers.
/// </summary>
public sealed record EtlMiningSourceColumn(IEtlMiningTable Table, IEtlMiningPort Port);

/// <summary>
/// Query-mode source owner. Query and database are independent optional
/// evidence.
/// </summary>
public sealed record EtlMiningSourceQuery(string? Query, string? Database, string? Source);

/// <summary>
/// Database, connection string and file object name are each optional and independent of one
/// another.
/// </summary>
public sealed record EtlMiningSourceConnection(string? Database, string? ConnectionString)
{
    public string? FileObjectName { get; init; }
}
