/*
 * Walks a parsed DataStage export and lazily yields the embedded-SQL lineage fragments of the
 * stages in its parallel jobs. The project id, the character set and the parameter-set registry
 * are computed once per source and shared by all of its stages. Each stage is handed to
 * DsxConnectorLineageFragmentBuilder.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Configuration;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// Reports the SQL a DataStage database stage carries, so it no longer hides
/// from the lineage inventory.
/// </summary>
[Export(typeof(IEmbeddedSqlLineageEmitter))]
public class DsxEmbeddedSqlLineageEmitter : IEmbeddedSqlLineageEmitter
{
    /// <summary>
    /// Optional; it stays null when no mapping is exported and is passed through to dialect
    /// resolution.
    /// </summary>
    private readonly OdbcDialectMappingData? odbcMapping;
    private readonly ILogger? logger;

    [ImportingConstructor]
    public DsxEmbeddedSqlLineageEmitter(
        ILogger? logger,
        [Import("OdbcDialectMappingData", AllowDefault = true)] OdbcDialectMappingData? odbcMapping = null)
    {
        this.logger = logger;
        this.odbcMapping = odbcMapping;
    }

    public bool CanEmit(IAstSource source)
    {
        return source is DsxSource;
    }

    /// <summary>
    /// Non-DSX sources and sources without a parsed unit yield nothing instead of failing.
    /// </summary>
    public IEnumerable<EmbeddedSqlFragment> EnumerateEmbeddedSql(IAstSource source, bool isParseAndAssess = true)
    {
        if (source is not DsxSource dsxSource)
        {
            yield break;
        }

        var unit = dsxSource.Unit;
        if (unit is null)
        {
            yield break;
        }

        var projectId = DsxProjectIdResolver.Resolve(dsxSource);
        var characterSet = DsxCharacterSetResolver.Resolve(dsxSource);
        // Built from all top-level elements rather than one job, so set tokens in any job can be
        // looked up.
        var parameterSets = DsxJobParameterResolver.BuildParameterSetRegistry(unit.TopLevelElements);

        var jobs = unit.TopLevelElements.OfType<DsxJob>();
        foreach (var job in jobs)
        {
            // Jobs of any other kind are skipped entirely.
            if (DsxJobKindResolver.Resolve(job) != DataStageJobKind.Parallel)
            {
                continue;
            }

            // Only records the stage filter accepts are passed on; the builder then drops
            // non-connector stages itself.
            var stages = job.Content.OfType<DsxRecord>().Where(DsxStageRecordFilter.IsStage);
            foreach (var stage in stages)
            {
                foreach (var fragment in DsxConnectorLineageFragmentBuilder.Enumerate(
                             job, stage, projectId, characterSet, parameterSets, odbcMapping, logger))
                {
                    yield return fragment;
                }
            }
        }
    }
}
