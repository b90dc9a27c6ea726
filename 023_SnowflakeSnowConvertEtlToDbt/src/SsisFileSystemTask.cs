// Written for this build from its callers (SsisFileSystemTaskConfigurator, SsisFileSystemTaskTranslator and its
// variable wrapper); the first commit does not hold this class or its data. Only the members they call are here.
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// The File System task's operation and paths, in the order the configurator and translator build them. The last
/// flag tells that a connection-string expression was dropped for a bound land path, so it was not applied.
/// </summary>
public record SsisFileSystemTaskData(string OperationType, string SourcePath, bool IsSourceVariable,
    string DestinationPath, bool IsDestinationVariable, bool OverwriteDestFile, bool IsSourceExternal,
    bool IsDestinationExternal, bool IsSourceLandBound, bool IsDestinationLandBound, bool DestinationRenamesFile,
    bool DestinationIsFolder, string SourceConnectionStringExpression, string DestinationConnectionStringExpression,
    bool HasUnappliedConnectionStringExpression);

/// <summary>An SSIS File System task.</summary>
public class SsisFileSystemTask : SsisOrchestratorTask
{
    public SsisFileSystemTask(string name, string refId, SsisFileSystemTaskData fileSystemData,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks, IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables, string packageName)
        : base(name, refId, eventHandlerTasks, propertyExpressions, variables, packageName)
    {
        FileSystemData = fileSystemData;
    }

    public override string PlatformTaskType => "Microsoft.FileSystemTask";

    public SsisFileSystemTaskData FileSystemData { get; }
}
