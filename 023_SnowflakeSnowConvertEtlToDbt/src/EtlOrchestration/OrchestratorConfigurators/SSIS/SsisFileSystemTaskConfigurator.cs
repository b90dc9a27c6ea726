/*
 * Builds the orchestrator task for an SSIS File System Task. It reads the operation type, the
 * source and destination variable flags and the overwrite flag from the task's object data. Each
 * side is resolved either to a dbt constant reference, when it comes from a variable, or through
 * its connection manager to a normalized path. Concrete paths are then moved onto land or stage
 * paths, and a source already bound to a landed flat file takes precedence. The resulting paths
 * and flags are packed into `SsisFileSystemTaskData`, which is wrapped with the event handlers,
 * property expressions and variables into an `SsisFileSystemTask`.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisFileSystemTaskConfigurator : IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    /// <summary>
    /// Used when there is no task object data or when the operation attribute is missing or null.
    /// </summary>
    private const string DefaultOperationType = "CopyFile";
    /// <summary>
    /// Boolean attributes are compared to this case-insensitively, so any other value, and an
    /// absent attribute, reads as false.
    /// </summary>
    private const string DtsxBooleanTrue = "True";
    // FileUsageType values of a file connection manager
    private const string ExistingFolderUsageType = "2";
    /// <summary>
    /// The create-folder usage type counts as a folder only for `IsFolder`; `LandPathOf` picks a
    /// folder land path only for the existing-folder type.
    /// </summary>
    private const string CreateFolderUsageType = "3";
    /// <summary>
    /// A SetAttributes operation keeps its resolved paths unless the source is bound to a landed
    /// flat file.
    /// </summary>
    private const string SetAttributesOperationType = "SetAttributes";

    /// <summary>
    /// Matches an expression made of exactly one project parameter reference with optional
    /// surrounding whitespace. For example, `@[$Project::Folder_Path]` matches, while
    /// `@[$Project::Dir] + "x.csv"` does not.
    /// </summary>
    private static readonly Regex SingleProjectParameterReference = new(
        @"^\s*@\[\$Project::\w+\]\s*$",
        RegexOptions.CultureInvariant);

    private readonly ISsisScopedConnectionManagerResolver connectionManagerResolver;
    private readonly ISsisConnectionManagerService connectionManagerService;
    /// <summary>
    /// A single instance that every `CreateAndConfigure` call of this configurator shares.
    /// </summary>
    private readonly SsisFileTaskLandPaths landPaths = new();

    [ImportingConstructor]
    public SsisFileSystemTaskConfigurator(
        ISsisScopedConnectionManagerResolver connectionManagerResolver,
        ISsisConnectionManagerService connectionManagerService
    )
    {
        this.connectionManagerResolver = connectionManagerResolver;
        this.connectionManagerService = connectionManagerService;
    }

    public string TaskType => "Microsoft.FileSystemTask";

    /// <summary>
    /// The resolved source or destination of a <c>File System Task</c>.
    /// </summary>
    /// <remarks>
    /// <see cref="Path"/> is the dbt constant reference of the variable when the task reads the path
    /// from a variable, or the normalized path the connection manager resolves to.
    /// <para>
    /// <see cref="Expression"/> carries the connection manager's <c>ConnectionString</c> expression;
    /// when a single project parameter supplies the whole path and its value is known, that value
    /// is used as the connection string instead.
    /// </para>
    /// </remarks>
    private sealed record ResolvedPath(
        string Path,
        bool IsExternal,
        DtsxExecutableConnectionManager Manager,
        string RawValue,
        string ConnectionString = null,
        string Expression = null
    )
    {
        /// <summary>
        /// All fields are null and the path is not external; this is used for a missing or blank
        /// path attribute.
        /// </summary>
        public static readonly ResolvedPath None = new(null, false, null, null);
    }

    public IOrchestratorTask CreateAndConfigure(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        // This is null when the executable has no file system object data; the defaults below then
        // stand.
        DtsxFileSystemTaskObjectData taskData = GetFileSystemTaskObjectData(pipelineElement);

        string taskName = pipelineElement.ObjectName.Value.AsString();
        string refId = pipelineElement.RefId.Value.AsString();
        string operationType = DefaultOperationType;
        bool isSourceVariable = false;
        bool isDestVariable = false;
        bool overwriteDestFile = false;
        var source = ResolvedPath.None;
        var destination = ResolvedPath.None;

        if (taskData is not null)
        {
            // A present but null operation value also falls back to the default.
            operationType = taskData.TaskOperationType.HasValue
                ? taskData.TaskOperationType.Value.Value.AsString() ?? DefaultOperationType
                : DefaultOperationType;

            isSourceVariable = taskData.TaskIsSourceVariable.HasValue &&
                string.Equals(taskData.TaskIsSourceVariable.Value.Value.AsString(), DtsxBooleanTrue,
                    StringComparison.OrdinalIgnoreCase);

            isDestVariable = taskData.TaskIsDestinationVariable.HasValue &&
                string.Equals(taskData.TaskIsDestinationVariable.Value.Value.AsString(), DtsxBooleanTrue,
                    StringComparison.OrdinalIgnoreCase);

            overwriteDestFile = taskData.TaskOverwriteDestFile.HasValue &&
                string.Equals(taskData.TaskOverwriteDestFile.Value.Value.AsString(), DtsxBooleanTrue,
                    StringComparison.OrdinalIgnoreCase);

            if (taskData.TaskSourcePath.HasValue)
            {
                source = ResolvePathValue(taskData.TaskSourcePath.Value.Value.AsString(),
                    isSourceVariable, pipelineElement, context.InputFileName);
            }

            if (taskData.TaskDestinationPath.HasValue)
            {
                destination = ResolvePathValue(taskData.TaskDestinationPath.Value.Value.AsString(),
                    isDestVariable, pipelineElement, context.InputFileName);
            }
        }

        // The scoped package name is preferred when set; land and archive paths are built from it.
        string packageName = context.ScopedPackageName ?? context.PackageName;
        string sourcePath = source.Path;
        string destPath = destination.Path;
        bool hasSourceLandPath = false;
        bool hasDestLandPath = false;
        bool hasArchiveDestLandPath = false;
        string sourceExpression = source.Expression;
        string destExpression = destination.Expression;
        bool sourceBackedByFile = false;

        // A source already bound to a landed flat file reads from its land path; a destination then
        // lands in the package's `archive/` stage.
        if (!isSourceVariable &&
            sourcePath is not null &&
            context.BoundFlatFileSourceLandPaths.TryGetValue(sourcePath, out string boundLandPath))
        {
            sourcePath = boundLandPath;
            hasSourceLandPath = true;
            // The land path replaces the connection string expressions. `sourceBackedByFile`
            // records whether either side had one.
            sourceExpression = null;
            destExpression = null;
            sourceBackedByFile = source.Expression is not null || destination.Expression is not null;

            if (destPath is not null)
            {
                // Any resolved destination, whatever it was, is replaced by the `archive/` folder
                // under the package's bound land stage, and it is no longer treated as a variable.
                destPath = FlatFileStageHelper.BuildSsisBoundLandStagePath(packageName, null, false) + "archive/";
                isDestVariable = false;
                hasDestLandPath = true;
            }
        }
        else if (!string.Equals(operationType, SetAttributesOperationType, StringComparison.OrdinalIgnoreCase))
        {
            // A folder operation gives the source a folder land path; the destination below always
            // asks for a folder land path.
            bool isFolderOperation = landPaths.IsFolderOperation(operationType);

            if (!isSourceVariable)
            {
                string landPath = LandPathOf(source, isFolderOperation, packageName, context);
                if (landPath is not null)
                {
                    sourcePath = landPath;
                    hasSourceLandPath = true;
                }
            }

            if (!isDestVariable &&
                LandPathOf(destination, isFolder: true, packageName, context) is string landDestination)
            {
                destPath = landDestination;
                hasDestLandPath = true;
                // The destination names an archived file only for a file operation onto a file
                // connection whose file name differs from the source's.
                hasArchiveDestLandPath = !isFolderOperation
                    && !IsFolder(destination.Manager)
                    && !string.Equals(
                        FlatFileStageHelper.ExtractFileName(source.ConnectionString),
                        FlatFileStageHelper.ExtractFileName(destination.ConnectionString),
                        StringComparison.OrdinalIgnoreCase);
            }
        }

        // A path moved onto a land path is no longer external.
        bool sourceIsExternal = source.IsExternal && !hasSourceLandPath;
        bool destIsExternal = destination.IsExternal && !hasDestLandPath;

        // Folder detection uses the destination as first resolved, together with `isDestVariable`,
        // which the bound-source branch may have reset to false.
        var fileData = new SsisFileSystemTaskData(
            operationType,
            sourcePath,
            isSourceVariable,
            destPath,
            isDestVariable,
            overwriteDestFile,
            sourceIsExternal,
            destIsExternal,
            hasSourceLandPath,
            hasDestLandPath,
            hasArchiveDestLandPath,
            IsFolderDestination(destination, isDestVariable, context),
            sourceExpression,
            destExpression,
            sourceBackedByFile);

        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);

        // The disabled state is carried over from the executable.
        return new SsisFileSystemTask(
            taskName,
            refId,
            fileData,
            eventHandlerTasks,
            pipelineElement.PropertyExpressions.ToPropertyExpressionDictionary(),
            pipelineElement.Variables.ToVariablesVsExpressionsDictionary(),
            context.PackageName
        )
        {
            IsDisabled = pipelineElement.IsDisabled()
        };
    }

    /// <summary>
    /// The land path of a concrete source or destination of a <c>File System Task</c>, taken from
    /// the connection manager that resolves it, or <c>null</c> when there is no such connection
    /// manager or it has no name.
    /// </summary>
    private string LandPathOf(
        ResolvedPath path,
        bool isFolder,
        string landPackageName,
        SsisControlFlowDagProjectionContext context)
    {
        // Variable paths and paths whose manager did not resolve carry no manager, so they keep
        // their original path and are never marked as landed.
        if (path.Manager is null || path.RawValue is null)
        {
            return null;
        }

        string managerName = path.Manager.ObjectName.Value?.Value.AsString();
        if (string.IsNullOrWhiteSpace(managerName))
        {
            return null;
        }

        // Project-level scope is judged from the raw reference text, the container id comes from
        // the manager's DTSID, and the project scope comes from the input file name.
        bool isProjectLevel = SsisFlatFileConnectionManagerReader.IsProjectLevelReference(path.RawValue);
        string containerId = path.Manager.DTSID.Value?.AsString();
        string projectScopeId = SsisFlatFileConnectionManagerReader.ExtractProjectScope(context.InputFileName);

        // A file land path is built only when the caller does not force a folder and the manager
        // is not an existing-folder connection. It also receives the connection string, from which
        // the file name can be taken.
        return isFolder || IsExistingFolder(path.Manager)
            ? landPaths.ConnectionManagerFolder(landPackageName, managerName, isProjectLevel, containerId, projectScopeId)
            : landPaths.ConnectionManagerFile(landPackageName, managerName, isProjectLevel, containerId, projectScopeId, path.ConnectionString);
    }

    private static bool IsFolderDestination(
        ResolvedPath destination,
        bool isVariable,
        SsisControlFlowDagProjectionContext context)
    {
        // For a concrete destination the answer depends only on the manager's usage type; a null
        // manager yields null usage and so false.
        if (!isVariable)
        {
            return IsFolder(destination.Manager);
        }

        // Only a known variable with a fixed value and no expression is inspected, and only its
        // value as a string.
        if (destination.RawValue is not null &&
            context.Variables.Find(destination.RawValue) is EtlVariableDefinition variable &&
            !variable.HasExpression)
        {
            return WindowsPathStageBinder.NamesFolder(variable.Value as string);
        }

        // A variable that is unknown or computed by an expression is not taken as a folder.
        return false;
    }

    private static bool IsExistingFolder(DtsxExecutableConnectionManager manager) =>
        string.Equals(FileUsageTypeOf(manager), ExistingFolderUsageType, StringComparison.OrdinalIgnoreCase);

    private static bool IsFolder(DtsxExecutableConnectionManager manager)
    {
        string fileUsageType = FileUsageTypeOf(manager);
        return IsExistingFolder(manager) ||
               string.Equals(fileUsageType, CreateFolderUsageType, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The null-conditional chain yields null when the manager or any nested part is absent, so the
    /// usage-type comparisons then return false.
    /// </summary>
    private static string FileUsageTypeOf(DtsxExecutableConnectionManager manager) =>
        manager?.ObjectData?.ConnectionManager.Value?.FileUsageType.Value?.Value.AsString();

    /// <summary>
    /// The manager's <c>ConnectionString</c> <c>Expression</c>, when one overrides the static value.
    /// </summary>
    private static string ConnectionStringExpressionOf(DtsxExecutableConnectionManager manager)
    {
        // Only the first ConnectionString property expression counts, and a blank one is treated
        // as no expression.
        string expression = manager.PropertyExpressions
            .FirstOrDefault(property => SsisPathExpressionUtils.IsConnectionStringProperty(property.Name.Value.AsString()))
            ?.TextContents.Value?.AsString();

        return string.IsNullOrWhiteSpace(expression) ? null : expression;
    }

    private static DtsxFileSystemTaskObjectData GetFileSystemTaskObjectData(DtsxControlFlowExecutable executable)
    {
        // This is null when the executable has no object data or none of it is file system task
        // data.
        if (executable.ObjectData.IsEmpty)
        {
            return null;
        }

        return executable.ObjectData.FirstOrDefault(data => data is DtsxFileSystemTaskObjectData)
            as DtsxFileSystemTaskObjectData;
    }

    private DtsxExecutableConnectionManager FindConnectionManager(
        string rawValue,
        DtsxControlFlowExecutable pipelineElement,
        string packagePath)
    {
        // The task's own DTSID, or an empty string when it has none, scopes the lookup of the
        // connection manager.
        string containerId = pipelineElement.DTSID.Value?.Value.AsString() ?? string.Empty;

        // The raw value is tried both as given and in the `Package.ConnectionManagers[...]` form.
        return connectionManagerResolver.Resolve(
            packagePath,
            containerId,
            [rawValue, $"Package.ConnectionManagers[{rawValue}]"],
            [rawValue],
            rawValue);
    }

    private ResolvedPath ResolvePathValue(
        string rawValue,
        bool isVariable,
        DtsxControlFlowExecutable pipelineElement,
        string packagePath)
    {
        // A blank attribute gives `None`, leaving that side without a path.
        if (string.IsNullOrWhiteSpace(rawValue))
        {
            return ResolvedPath.None;
        }

        if (isVariable)
        {
            // A variable path becomes a dbt constant reference. It has no manager, so no land path
            // is derived from it.
            return new ResolvedPath(
                SsisVariableReferenceUtils.ConvertToDbtConstantReference(rawValue),
                IsExternal: false,
                Manager: null,
                RawValue: rawValue);
        }

        var connectionManager = FindConnectionManager(rawValue, pipelineElement, packagePath);
        if (connectionManager is null)
        {
            // When no connection manager matches, the side is marked external with no path.
            return new ResolvedPath(
                Path: null,
                IsExternal: true,
                Manager: null,
                RawValue: rawValue);
        }

        string connectionString = connectionManager.ConnectionStringOf();
        string connectionStringExpression = ConnectionStringExpressionOf(connectionManager);

        // `@[$Project::Folder_Path]` is the connection manager taking the whole path from a project
        // parameter; the static `ConnectionString` of a parameterized connection manager is the
        // design-time default, not the path. Resolve the parameter when its value is known and keep
        // the expression text otherwise.
        if (connectionStringExpression is not null &&
            SingleProjectParameterReference.IsMatch(connectionStringExpression) &&
            connectionManagerService.TryResolvePropertyExpressionValue(
                connectionManager,
                "ConnectionString",
                packagePath,
                out string expressionValue) &&
            !string.IsNullOrWhiteSpace(expressionValue))
        {
            // The parameter's resolved value replaces the design-time connection string. Clearing
            // the expression keeps it from being passed on as unresolved.
            connectionString = expressionValue;
            connectionStringExpression = null;
        }

        if (string.IsNullOrWhiteSpace(connectionString))
        {
            // With no usable connection string the side is external. The manager is dropped, but
            // any expression text is kept.
            return new ResolvedPath(
                Path: null,
                IsExternal: true,
                Manager: null,
                RawValue: rawValue,
                Expression: connectionStringExpression);
        }

        // The connection string is normalized as a folder path, and the manager and raw connection
        // string are kept for land path and file name decisions.
        return new ResolvedPath(
            SsisForEachFileEnumeratorUtils.NormalizeFolderPath(connectionString),
            IsExternal: false,
            Manager: connectionManager,
            RawValue: rawValue,
            ConnectionString: connectionString,
            Expression: connectionStringExpression
        );
    }
}
