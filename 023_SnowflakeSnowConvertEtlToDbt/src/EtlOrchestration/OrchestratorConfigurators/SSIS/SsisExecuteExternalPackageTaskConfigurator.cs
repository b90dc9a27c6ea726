/*
 * Builds SsisExecuteExternalOrchestratorTask instances for "Microsoft.ExecutePackageTask"
 * executables on top of SsisExecutePackageTaskConfiguratorBase, supplying only the package-name
 * resolution and task-construction overrides. Unlike the local configurator, it does not override
 * ShouldConfigure or Priority. Connection managers are looked up in the injected service and then
 * among the calling package's own connection managers.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Configurator for SSIS execute package tasks that execute packages from external locations.
/// Creates SsisExecuteExternalOrchestratorTask instances with external dependency resolution capabilities.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisExecuteExternalPackageTaskConfigurator : SsisExecutePackageTaskConfiguratorBase
{
    private readonly ISsisConnectionManagerService connectionManagerService;

    [ImportingConstructor]
    public SsisExecuteExternalPackageTaskConfigurator(ISsisConnectionManagerService connectionManagerService)
    {
        this.connectionManagerService = connectionManagerService;
    }

    public override string TaskType => "Microsoft.ExecutePackageTask";

    /// <summary>
    /// An explicit PackageName wins: its .dtsx suffix is stripped and the rest is formatted as an
    /// SSIS identifier. Otherwise the Connection ID is resolved through the service, falling back
    /// to the calling package. A package stem from that manager's file reference is returned as is.
    /// Only when the stem is blank does the manager's ObjectName get the same strip-and-format
    /// treatment.
    /// </summary>
    protected override string ResolvePackageName(
        DtsxExecutePackageTaskObjectData executePackageTaskObjectData,
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        if (executePackageTaskObjectData.PackageName.HasValue)
        {
            return SsisNameUtilities.GetFormattedSsisIdentifier(
                SsisNameUtilities.RemoveDtsxSuffix(executePackageTaskObjectData.PackageName.Value?.Value.AsString()));
        }

        var connectionManagerId = executePackageTaskObjectData.Connection.Value?.Value.AsString();
        var connectionManager = FindConnectionManager(connectionManagerId, pipelineElement)
            ?? SsisExecutePackageFileReference.FindOnPackage(PackageOf(context), connectionManagerId);
        var packageStem = SsisExecutePackageFileReference.TryGetPackageStem(connectionManager);
        return string.IsNullOrWhiteSpace(packageStem)
            ? SsisNameUtilities.GetFormattedSsisIdentifier(
                SsisNameUtilities.RemoveDtsxSuffix(connectionManager?.ObjectName.Value?.Value.AsString()))
            : packageStem;
    }

    protected override IOrchestratorTask CreateOrchestratorTask(
        string taskName,
        string refId,
        string referencedPackageName,
        Dictionary<string, string> parameterAssignments,
        Dictionary<string, string> propertyExpressions,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks,
        string callerPackageName,
        bool isDisabled)
    {
        // IndexIds starts empty, and the disabled flag is applied after construction.
        return new SsisExecuteExternalOrchestratorTask(
            taskName,
            refId,
            referencedPackageName,
            parameterAssignments,
            callerPackageName,
            eventHandlerTasks,
            propertyExpressions,
            IndexIds: ReadOnlyDictionary<string, string>.Empty)
        { IsDisabled = isDisabled };
    }

    /// <summary>
    /// Returns null for a null or empty ID. It tries the bare ID first, then
    /// "&lt;DTSID&gt;:&lt;ID&gt;". A missing DTSID interpolates as empty text, which makes the key
    /// ":&lt;ID&gt;".
    /// </summary>
    private DtsxExecutableConnectionManager? FindConnectionManager(string? connectionManagerId, DtsxControlFlowExecutable pipelineElement)
    {
        if (string.IsNullOrEmpty(connectionManagerId))
        {
            return null;
        }
        
        var connectionManager = connectionManagerService.GetConnectionManager(connectionManagerId);
        if (connectionManager != null)
        {
            return connectionManager;
        }
        
        var key = $"{pipelineElement.DTSID.Value?.Value.AsString()}:{connectionManagerId}";
        return connectionManagerService.GetConnectionManager(key);
    }

    /// <summary>
    /// The package is the Unit of the context's decorated DtsxSource. Any other decorated instance
    /// gives null, which is then handed to FindOnPackage.
    /// </summary>
    private static DtsxExecutable? PackageOf(SsisControlFlowDagProjectionContext context)
    {
        return context.DecoratedInstance is DtsxSource { Unit: var unit }
            ? unit
            : null;
    }

}
