/*
 * Syncs issues for given files or for all registered files, and resyncs code units. SyncIssues
 * alone returns no Result.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeSync;

public interface ICodeSyncService
{
    void SyncIssues(string projectPath, IReadOnlyList<string> updatedFiles);

    Result SyncIssuesForAllRegisteredFiles(string projectPath);

    Result<CodeRegistry.Models.ResyncResult> ResyncCodeUnits(string projectPath);
}
