#nullable enable
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Jobs.Services.CodeAdd.Handlers;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Runs the registered source handlers over the staged files; files claimed, excluded or
/// rejected by one handler are not offered to the handlers after it.
/// </summary>
public sealed class CodeAddSourceClassifier(
    EtlCodeAddSourceHandler etlHandler,
    PowerBiCodeAddSourceHandler powerBiHandler,
    SqlCodeAddSourceHandler sqlHandler) : ICodeAddSourceClassifier
{
    /// <summary>
    /// Handlers in priority order: ETL first, then Power BI, then the SQL fallback.
    /// </summary>
    public IReadOnlyList<ICodeAddSourceHandler> Handlers { get; } = new ICodeAddSourceHandler[] { etlHandler, powerBiHandler, sqlHandler };

    /// <summary>Plans the whole package: one <see cref="CodeAddSourcePlan"/> per handler, in order.</summary>
    public IReadOnlyList<CodeAddSourcePlan> Classify(IReadOnlyList<StagedFile> staged)
    {
        // Starts with every staged file; each handler's claimed, excluded and invalid files are
        // removed before the next handler runs.
        var remaining = staged;
        var plans = new List<CodeAddSourcePlan>(Handlers.Count);
        foreach (var handler in Handlers)
        {
            var plan = handler.ClassifyFiles(remaining);
            plans.Add(plan);
            // When a handler takes nothing, the same list is passed on unchanged and no filtering
            // is done.
            if (plan.ClaimedFiles.Count > 0 || plan.EngineExcludedFiles.Count > 0 || plan.InvalidFiles.Count > 0)
            {
                // Engine-excluded and invalid files are removed too, so a later handler such as
                // the SQL fallback never picks them up.
                var claimedPaths = new HashSet<string>(
                    plan.ClaimedFiles.Concat(plan.EngineExcludedFiles)
                        .Select(f => f.AbsolutePath)
                        .Concat(plan.InvalidFiles.Select(f => f.AbsolutePath)),
                    System.StringComparer.Ordinal);
                remaining = remaining.Where(f => !claimedPaths.Contains(f.AbsolutePath)).ToList();
            }
        }
        // Always holds one plan per handler, in handler order, even when a plan claims nothing.
        return plans;
    }
}
