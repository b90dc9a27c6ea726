using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Reads <c>waves-analysis_ACTIVE.json</c> (§4.2 shape), builds a case-insensitive dependency
/// graph of the touched tables with Tarjan SCC + topological levels, then answers one of
/// <see cref="WavesQueryMode"/>'s five shapes (<c>tables_ordered</c> / <c>tables_by_lineage</c>
/// / <c>table_lineage</c> / <c>column_flow</c> / <c>column_lineage</c>). Returns an
/// <see cref="WavesQueryResponse.Error"/> envelope (success exit, <c>data.error</c> populated)
/// for input issues the kernel can recover from (missing artifact, table/column not in graph,
/// cycle-containing closure, self-loop on column_flow); reserves <see cref="Result{T}"/>
/// failure for programmer errors (null request).
/// </summary>
public interface IWavesQueryService
{
    /// <summary>
    /// Execute the query. Never returns a kernel error for misuse — all user-facing failures
    /// surface as <see cref="WavesQueryResponse.Error"/>. <see cref="Result{T}.Fail"/> only
    /// fires for null request (programmer error).
    /// </summary>
    Result<WavesQueryResponse> Query(WavesQueryRequest request);
}
