/*
 * Registers every Execute Package task with the reusability tracker under the calling file. When
 * the task has no package name but references a connection, the connection GUID is resolved
 * through the lookup filled by DtsxConnectionManagerCollectorPreprocess. The result is that
 * manager's object name, used as the package path. If the scope service reports that path in
 * scope, the calling file is recorded as its external caller. A blank GUID or a failed lookup ends
 * this second step, and a failed lookup also logs a warning.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.Ssis;

using SnowConvert.EtlToDbt.Preprocess.Context;
using SnowConvert.EtlToDbt.Preprocess.Delegates;
using SnowConvert.EtlToDbt.Services.Interfaces;
using Dtsx.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using System;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

[Export("SsisPreprocess", typeof(IExtensibleAstDelegate))]
public class DtsxExecutePackageObjectDataPreprocess
    : EtlPreprocessDelegate<DtsxExecutePackageTaskObjectData, SsisPreprocessContext>
{
    private readonly ISsisPackageReusabilityTracker ReusabilityTracker;
    private readonly ISsisPreprocessConnectionManagerLookup ConnectionManagerLookup;
    private readonly ISsisPackageScopeService PackageScopeService;
    private readonly ILogger<DtsxExecutePackageObjectDataPreprocess> Logger;
    protected override PriorityLevel SCPriority => PriorityLevel.High;

    [ImportingConstructor]
    public DtsxExecutePackageObjectDataPreprocess(
        ISsisPackageReusabilityTracker reusabilityTracker,
        ISsisPreprocessConnectionManagerLookup connectionManagerLookup,
        ISsisPackageScopeService packageScopeService,
        [Import(AllowDefault = true)]
        ILogger<DtsxExecutePackageObjectDataPreprocess> logger
    )
    {
        ArgumentNullException.ThrowIfNull(reusabilityTracker);
        ArgumentNullException.ThrowIfNull(connectionManagerLookup);
        ArgumentNullException.ThrowIfNull(packageScopeService);
        ReusabilityTracker = reusabilityTracker;
        ConnectionManagerLookup = connectionManagerLookup;
        PackageScopeService = packageScopeService;
        // The logger is optional (AllowDefault) and may be null, hence the conditional call below;
        // the other three services are required.
        Logger = logger;
    }

    protected override void Visit(DtsxExecutePackageTaskObjectData node, SsisPreprocessContext ctx)
    {
        ReusabilityTracker.RegisterPackageCall(node, ctx.ParentFilePath);

        // Tasks with a direct package name are only registered as calls; the connection path is
        // used only for tasks without a package name.
        if (!node.PackageName.HasValue && node.Connection.HasValue)
        {
            TryRegisterConnectionBasedPackage(node, ctx);
        }
    }

    private void TryRegisterConnectionBasedPackage(DtsxExecutePackageTaskObjectData node, SsisPreprocessContext ctx)
    {
        var connectionGuid = node.Connection.Value?.Value.AsString();
        if (string.IsNullOrWhiteSpace(connectionGuid))
        {
            return;
        }

        if (!ConnectionManagerLookup.TryGetObjectName(ctx.ParentFilePath, connectionGuid, out var packagePath))
        {
            Logger?.LogWarning(
                "Connection manager GUID {Guid} not found in lookup for package {File}.",
                connectionGuid,
                ctx.ParentFilePath);
            return;
        }

        // Packages that the scope service reports as out of scope are not tracked as externally
        // called.
        if (PackageScopeService.IsPackageInScope(packagePath))
        {
            ReusabilityTracker.RegisterExternalPackageCaller(packagePath, ctx.ParentFilePath);
        }
    }
}
