/*
 * Runs a fixed list of source prerequisite checks against one context and gathers their results in
 * list order. QueriesSource lets a caller learn beforehand whether any applicable check will query
 * the source. RunAsync attaches a lazily read SPCS cloud-direct setup to the context, then runs
 * each applicable check one after another, awaiting each before starting the next.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.SourceQuery;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

internal sealed class SourcePrerequisiteRunner
{
    readonly IReadOnlyList<ISourcePrerequisiteCheck> _checks;
    readonly IFileSystem _fileSystem;

    public SourcePrerequisiteRunner(ISourceQueryService sourceQueryService, IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
        // Array order sets result order. A check whose Applies returns false adds no entry at all,
        // not even a Skipped one.
        _checks = new ISourcePrerequisiteCheck[]
        {
            new TeradataHashMd5PrerequisiteCheck(sourceQueryService), new OracleLobPrerequisiteCheck(sourceQueryService),
            new BigQueryBareBignumericPrerequisiteCheck(sourceQueryService), new RedshiftUnloadPrerequisiteCheck(), new BigQueryExportDataPrerequisiteCheck(),
            new CloudDirectPrerequisiteCheck(), new KeyUniquenessPrerequisiteCheck(sourceQueryService)
        };
    }

    /// <returns>
    /// True when any applicable check issues queries to the source system.
    /// </returns>
    public bool QueriesSource(SourcePrerequisiteContext context) =>
        _checks.Any(check => check.QueriesSource && check.Applies(context));

    public async Task<IReadOnlyList<DoctorCheck>> RunAsync(
        SourcePrerequisiteContext context,
        CancellationToken cancellationToken)
    {
        // Copied to a local so the lambda below reads the caller's worker config rather than the
        // context variable, which is reassigned on the next line.
        var workerConfigContent = context.WorkerConfigContent;

        // The `with` copy leaves the caller's record unchanged. Lazy reads the setup, which takes
        // the file system, at most once and only if some check reads CloudDirectSetup.
        context = context with
        {
            CloudDirectSetup = new Lazy<SpcsCloudDirectSetup>(
                () => DewConfigReader.ReadSpcsCloudDirectSetup(workerConfigContent, _fileSystem))
        };

        var checks = new List<DoctorCheck>();

        foreach (var check in _checks)
        {
            if (check.Applies(context))
                checks.Add(await check.RunAsync(context, cancellationToken));
        }

        return checks;
    }
}
