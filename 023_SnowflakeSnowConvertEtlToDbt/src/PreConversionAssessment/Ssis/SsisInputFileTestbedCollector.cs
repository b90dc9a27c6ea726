using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Records the input files a task reads. Three shapes of control-flow task reference them:
/// the <c>FILE</c> connection manager, the <c>Foreach File Enumerator</c> folder, and a
/// source path held in a package variable.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class SsisInputFileTestbedCollector : EtlPreConversionAssessmentDelegate<DtsxControlFlowExecutable
    , SsisPreConversionAssessmentContext>
{
    /// <summary>The <see cref="TestbedInputFile.Kind"/> of a file-shaped source.</summary>
    public const string FileConnectionKind = "file_connection";

    /// <summary>The <see cref="TestbedInputFile.Kind"/> of a folder-shaped source.</summary>
    public const string FileEnumeratorKind = "file_enumerator";

    /// <summary>
    /// The <see cref="TestbedInputFile.Kind"/> of a source whose path is a variable.
    /// </summary>
    public const string VariableKind = "variable";

    /// <summary>
    /// The landing path is a placeholder because the source's stage directory is not
    /// resolved.
    /// </summary>
    public const string StageMappingRequired = "stage_mapping_required";

    /// <summary>
    /// The enumerator's <c>FileSpec</c> expression does not resolve, so the files the
    /// enumerator visits are not known.
    /// </summary>
    public const string FileSpecUnresolved = "file_spec_unresolved";

    /// <summary>
    /// The entry's file name is not one the enumerator's design-time file spec lists.
    /// </summary>
    public const string FileSpecNotListed = "file_spec_not_listed";

    /// <summary>
    /// A placeholder file name written only to give an enumerated folder something to be the
    /// source of.
    /// </summary>
    public const string FolderStandInFileName = "testbed.txt";
    private const string DefaultOperation = "CopyFile";
    private const string CreateDirectoryOperation = "CreateDirectory";
    private const string SetAttributesOperation = "SetAttributes";
    private const string DirectoryPropertyExpression = "Directory";
    private const string FileSpecPropertyExpression = "FileSpec";
    private const string DefaultFileSpec = "*.*";
    private const string FileCreationName = "FILE";
    private const string FlatFileCreationName = "FLATFILE";
    private const string MultiFlatFileCreationName = "MULTIFLATFILE";
    private const string DelimitedFormat = "Delimited";

    /// <summary>
    /// The prefix of a stage path the landing does not resolve.
    /// </summary>
    private const string StagePlaceholder = "<STAGE_PLACEHOLDER>";

    /// <summary>
    /// The stand-in for a <c>?</c> wildcard when a file name is synthesized from a spec.
    /// </summary>
    private const string SynthesizedCharacter = "x";

    /// <summary>
    /// The stand-in for a <c>*</c> wildcard when a file name is synthesized from a spec, and
    /// the extension of a file name that has none.
    /// </summary>
    private const string SynthesizedNameSegment = "testbed";

    /// <summary>
    /// The <c>FileUsageType</c> of a connection manager that names an existing folder.
    /// </summary>
    private const int ExistingFolderUsageType = 2;
    private readonly ITestbedMiningStore? miningStore;
    private readonly SsisPathExpressionEvaluator expressions = new();
    private readonly SsisFlatFileConnectionManagerReader reader = new();
    private readonly SsisFileTaskLandPaths landPaths = new();
    private readonly SsisForeachFileDispatch dispatch = new();

    [ImportingConstructor]
    public SsisInputFileTestbedCollector([Import(AllowDefault = true)] ITestbedMiningStore? miningStore)
    {
        this.miningStore = miningStore;
    }

    protected override void Visit(DtsxControlFlowExecutable node, SsisPreConversionAssessmentContext ctx)
    {
        // The store is an optional import, so a host without one gets no recording at all, and the
        // loop tracking in EnterNode and ExitNode is skipped as well.
        if (miningStore is null)
        {
            return;
        }

        var files = new List<TestbedInputFile>();
        foreach (var task in node.ObjectData.OfType<DtsxFileSystemTaskObjectData>())
        {
            var file = FileSystemTaskSource(node, task, ctx);
            if (file is not null)
            {
                files.Add(file);
            }
        }

        foreach (var enumerator in node.ForEachEnumerator.Where(IsFileEnumerator))
        {
            files.AddRange(EnumeratorFolder(node, enumerator, ctx));
        }

        // Returning here keeps GetOrAdd from creating an empty package entry for a node that reads
        // no input files.
        if (files.Count == 0)
        {
            return;
        }

        var package = miningStore.GetOrAdd(ctx.ParentFilePath);
        foreach (var file in files)
        {
            package.InputFiles.Add(file);
        }
    }

    /// <summary>
    /// Tracks the Foreach File loops being walked and records the flat-file sources a node
    /// inside one of them reads.
    /// </summary>
    protected override void EnterNode(DtsxControlFlowExecutable node, SsisPreConversionAssessmentContext ctx)
    {
        if (miningStore is null)
        {
            return;
        }

        // A Foreach File loop is pushed rather than searched for sources. Its own pipelines, if
        // any, are not recorded against it; only the nodes nested under it are.
        if (node.ForEachEnumerator.Any(IsFileEnumerator))
        {
            ctx.ForeachLoops.Enter(node);
            return;
        }

        // Flat-file sources are recorded only for nodes inside a tracked loop. EnumeratorFolder
        // later reads them back through ReadersOf.
        if (!ctx.ForeachLoops.IsInsideLoop)
        {
            return;
        }

        foreach (var connection in FlatFileSources([node], ctx))
        {
            ctx.ForeachLoops.Record(node, connection);
        }
    }

    protected override void ExitNode(DtsxControlFlowExecutable node, SsisPreConversionAssessmentContext ctx)
    {
        // This uses the same test as the Enter call in EnterNode, so every loop that is entered is
        // also exited and the loop tracking stays balanced.
        if (miningStore is not null && node.ForEachEnumerator.Any(IsFileEnumerator))
        {
            ctx.ForeachLoops.Exit(node);
        }
    }

    private static bool IsFileEnumerator(DtsxForEachEnumerator enumerator)
        => string.Equals(enumerator.CreationName.Value.AsString(), "Microsoft.ForEachFileEnumerator", StringComparison.OrdinalIgnoreCase);

    private TestbedInputFile? FileSystemTaskSource(DtsxControlFlowExecutable node,
        DtsxFileSystemTaskObjectData task, SsisPreConversionAssessmentContext ctx)
    {
        // A task with no operation type is treated as CopyFile, which reads its source.
        var operation = Text(task.TaskOperationType) ?? DefaultOperation;
        var rawSource = Text(task.TaskSourcePath);
        // CreateDirectory has no input to seed, and neither does a task with a blank source.
        if (string.Equals(operation, CreateDirectoryOperation, StringComparison.OrdinalIgnoreCase) ||
            string.IsNullOrWhiteSpace(rawSource))
        {
            return null;
        }

        var taskRefId = node.RefId.Value.AsString() ?? string.Empty;
        // The flag is compared with "True" ignoring case. Any other value, or none, sends the
        // source down the connection-manager path.
        if (string.Equals(Text(task.TaskIsSourceVariable), bool.TrueString, StringComparison.OrdinalIgnoreCase))
        {
            return VariableSource(node, taskRefId, operation, rawSource, ctx);
        }

        return ConnectionSource(taskRefId, operation, rawSource, ctx);
    }

    /// <summary>
    /// Records a task whose source path is a package variable.
    /// </summary>
    /// <remarks>
    /// The variable's run-time value is preferred and its design-time default is the
    /// fallback. A variable an enclosing Foreach loop maps is not recorded: the loop hands
    /// it one enumerated file per iteration. A directory operation names a folder, so the
    /// file is the folder's stand-in.
    /// </remarks>
    private TestbedInputFile? VariableSource(DtsxControlFlowExecutable node, string taskRefId,
        string operation, string variable, SsisPreConversionAssessmentContext ctx)
    {
        // The mapped variable gets one enumerated file per iteration, so its default value names
        // no file to record.
        if (IsSetByEnclosingForeach(node, variable, ctx))
        {
            return null;
        }

        var runtimeResolved = EtlTestbedPaths.Absent(expressions.RunTimeValue(variable, ctx));
        var designResolved = EtlTestbedPaths.Absent(expressions.DesignValue(variable, ctx));
        var resolved = runtimeResolved ?? designResolved;
        var issues = new List<string>();
        // The issue is raised whenever the run-time value is missing, even when the design-time
        // default supplies the path.
        if (runtimeResolved is null)
        {
            issues.Add("dynamic_path_unresolved");
        }

        var directory = landPaths.IsFolderOperation(operation);
        string? fileName;
        string? fileInFolder = null;
        if (directory)
        {
            // The variable holds a folder, so the file is the folder's stand-in.
            fileName = FolderStandInFileName;
            fileInFolder = fileName;
        }
        else
        {
            fileName = FlatFileStageHelper.ExtractFileName(resolved);
        }

        return new TestbedInputFile(VariableKind, SsisFlatFileIdentity.PackageScopePath(ctx.PackageKey),
            taskRefId, operation, ConnectionManagerName: null, ConnectionManagerDtsId: null, IsProjectLevelConnection: false, FileUsageType: null,
            DesignTimePath: designResolved, SourcePath: resolved, FileSpec: null, Recurse: false,
            FileName: fileName, StagePath: PlaceholderStagePath(resolved, fileInFolder, issues),
            Expression: SsisVariableReferenceUtils.AddVariableMarkers(variable),
            ExpressionVariables: [new TestbedFlatFileVariable(SsisVariableReferenceUtils.StripVariableMarkers(variable), runtimeResolved)],
            FlatFileObject: null,
            Issues: Issues(issues));
    }

    private TestbedInputFile? ConnectionSource(string taskRefId, string operation, string rawSource,
        SsisPreConversionAssessmentContext ctx)
    {
        // A null connection lookup, for example when the context has no flat-file connections,
        // leaves the manager null. Recording continues with only the issue noted.
        var connection = ctx.FlatFileConnections?.Resolve(rawSource);
        var manager = connection?.ConnectionManager;
        var issues = new List<string>();
        if (manager is null)
        {
            // The task names a path that is not a flat-file connection manager.
            issues.Add("connection_manager_unresolved");
        }

        // A connection manager created for writing produces its target rather than reading it.
        var fileUsageType = EtlTestbedPaths.ParseInt(manager?.ObjectData.ConnectionManager.Value?.FileUsageType.Value?.Value.AsString());
        // An unparsable or missing usage type is null and passes through as a reader. Only the
        // listed creating types (1 and 3) are dropped.
        if (fileUsageType != null && CreatingFileUsageTypes.Contains(fileUsageType.Value))
        {
            return null;
        }

        // A folder is detected either from the task operation or from a manager whose usage type
        // marks an existing folder (2).
        var directory = landPaths.IsFolderOperation(operation) || fileUsageType == ExistingFolderUsageType;
        var designTimePath = EtlTestbedPaths.Absent(manager?.ConnectionStringOf());
        string? runtimeSourcePath = null;
        if (manager is not null)
        {
            runtimeSourcePath = EtlTestbedPaths.Absent(SsisPathExpressionUtils.GetConnectionStringExpression(
                manager.PropertyExpressions.ToPropertyExpressionDictionary()));
        }

        // When the manager has no connection-string expression, resolved is the design-time path
        // and variables is null.
        var (resolved, variables) = Evaluated(runtimeSourcePath, designTimePath, ctx, issues);
        string? fileInFolder = null;
        string? fileName;
        SsisFlatFileConnection? boundSource = null;
        if (directory)
        {
            // The manager's connection string is the directory, and the manager holds no
            // file name, so the file is the folder's stand-in one.
            fileName = FolderStandInFileName;
            fileInFolder = fileName;
        }
        else
        {
            fileName = FlatFileStageHelper.ExtractFileName(resolved);
            boundSource = BoundFlatFileSourceReading(designTimePath, ctx);
        }

        string? stagePath;
        // Precedence: a matching bound flat-file source wins, then SetAttributes always gets a
        // placeholder, then the manager's own landing path. A folder source never has a bound
        // source, because boundSource is only looked up in the file branch.
        if (boundSource is not null)
        {
            stagePath = SharedFlatFileStagePath(boundSource, ctx);
        }
        else if (string.Equals(operation, SetAttributesOperation, StringComparison.OrdinalIgnoreCase))
        {
            stagePath = PlaceholderStagePath(designTimePath, fileInFolder, issues);
        }
        else
        {
            // This can return null when there is no manager or no design-time path, leaving the
            // entry without a stage path.
            stagePath = ConnectionManagerStagePath(connection, designTimePath, fileInFolder, ctx);
        }

        return new TestbedInputFile(FileConnectionKind, SsisFlatFileIdentity.PackageScopePath(ctx.PackageKey),
            taskRefId, operation, connection?.Name,
            EtlTestbedPaths.Absent(manager?.DTSID.Value?.AsString()),
            connection?.IsProjectLevel ?? false, fileUsageType,
            designTimePath, resolved, FileSpec: null, Recurse: false, FileName: fileName, StagePath: stagePath,
            Expression: runtimeSourcePath, ExpressionVariables: variables, FlatFileObject: FlatFileIdentityOf(boundSource, ctx),
            Issues: Issues(issues));
    }

    private IReadOnlyList<TestbedInputFile> EnumeratorFolder(DtsxControlFlowExecutable node,
        DtsxForEachEnumerator enumerator, SsisPreConversionAssessmentContext ctx)
    {
        // Only a Foreach File Enumerator with a file-enumerator property block yields entries. Any
        // other shape yields none.
        if (enumerator.ObjectData.ForeachElement.HasValue is not true ||
            enumerator.ObjectData.ForeachElement.Value is not DtsxForEachFileEnumeratorProperties properties)
        {
            return Array.Empty<TestbedInputFile>();
        }

        string? folder = null;
        var fileSpec = DefaultFileSpec;
        var recurse = false;
        foreach (var setting in properties.Properties)
        {
            // Later property settings override earlier ones. A setting with no value keeps what
            // came before, so the defaults survive ("*.*", no recursion).
            folder = Text(setting.Folder) ?? folder;
            fileSpec = Text(setting.FileSpec) ?? fileSpec;
            var recursive = Text(setting.Recurse);
            if (recursive is not null)
            {
                // Only "-1", "1" and "true" (any case) count as recursive. Any other present value
                // turns recursion off.
                recurse = recursive == "-1" || recursive == "1" || string.Equals(recursive, bool.TrueString, StringComparison.OrdinalIgnoreCase);
            }
        }

        var issues = new List<string>();
        var rawFolder = PropertyExpression(enumerator, DirectoryPropertyExpression);
        var designFolder = EtlTestbedPaths.Absent(folder);
        var (resolvedFolder, folderVariables) = Evaluated(rawFolder, designFolder, ctx, issues);
        // This captures the design-time spec before any FileSpec expression replaces fileSpec.
        // Entries are checked against it later to raise file_spec_not_listed.
        var listedFileSpec = fileSpec;
        var rawFileSpec = PropertyExpression(enumerator, FileSpecPropertyExpression);
        if (rawFileSpec is not null)
        {
            // The enumerator lists the folder by this expression when it resolves; a spec
            // that does not resolve keeps the design-time one.
            var specVariables = new List<TestbedFlatFileVariable>();
            var evaluated = EtlTestbedPaths.Absent(expressions.Evaluate(rawFileSpec, ctx, specVariables));
            if (evaluated is not null)
            {
                fileSpec = evaluated;
            }
            else
            {
                // fileSpec keeps its design-time value here, so matching still works on the spec
                // the package was saved with.
                issues.Add(FileSpecUnresolved);
            }

            // The spec's variables join the folder's, each once.
            if (specVariables.Count > 0)
            {
                var merged = new List<TestbedFlatFileVariable>();
                // Distinct uses the variable type's own equality. A variable that appears in both
                // the folder and the spec expression is listed once, with the folder's entries
                // first.
                merged.AddRange((folderVariables ?? Array.Empty<TestbedFlatFileVariable>()).Concat(specVariables).Distinct());
                folderVariables = merged;
            }
        }

        var (bound, fallback) = FlatFileSourcesInside(node, ctx);
        var folderRead = new EnumeratedFolder(designFolder, resolvedFolder, fileSpec,
            listedFileSpec, recurse, rawFolder, folderVariables, rawFileSpec, bound, issues);
        // This uses the evaluated spec: dispatched files the running package would not list are
        // dropped before any entries are made.
        var listedByPackage = FileSpecPattern(fileSpec);
        var dispatched = dispatch.FilesOf(node, ctx.ForeachLoops.ReadersOf(node), rawFolder,
                designFolder, ctx)
            .Where(file => listedByPackage.IsMatch(file.FileName)).ToList();
        if (dispatched.Count > 0)
        {
            // Each dispatched file becomes its own entry. All of them share the folder, its issues
            // and its variables.
            return dispatched.Select(file => EnumeratorEntry(node, folderRead, file.FileName,
                SsisFlatFileIdentity.Of(ctx, file.Connection), ctx)).ToList();
        }

        // With no dispatched files, the enumerator still yields exactly one entry, so every file
        // loop leaves a record.
        var fileName = FileNameInFolder(fallback, resolvedFolder, fileSpec, listedFileSpec, recurse, ctx);
        return [EnumeratorEntry(node, folderRead, fileName, FlatFileIdentityOf(fallback, ctx), ctx)];
    }

    private TestbedInputFile EnumeratorEntry(DtsxControlFlowExecutable node,
        EnumeratedFolder folder, string fileName, string? flatFileObject,
        SsisPreConversionAssessmentContext ctx)
    {
        var issues = new List<string>(folder.Issues);
        // The check uses the design-time spec, so a name chosen from the evaluated spec can still
        // carry file_spec_not_listed when the two specs differ.
        if (!FileSpecPattern(folder.ListedFileSpec).IsMatch(fileName))
        {
            issues.Add(FileSpecNotListed);
        }

        string stagePath;
        if (folder.BoundSource is not null)
        {
            // The file name is appended directly to the returned stage folder.
            stagePath = BoundForEachStagePath(folder.BoundSource, folder.DesignTimePath, ctx) + fileName;
        }
        else if (landPaths.ForEachFolder(LandPackageNameOf(ctx), ProjectScopeOf(ctx), folder.DesignTimePath) is { } folderLanded)
        {
            stagePath = folderLanded + fileName;
        }
        else
        {
            // With no design-time folder this returns null and adds no stage_mapping_required
            // issue.
            stagePath = PlaceholderStagePath(folder.DesignTimePath, fileName, issues);
        }

        return new TestbedInputFile(FileEnumeratorKind, SsisFlatFileIdentity.PackageScopePath(ctx.PackageKey),
            node.RefId.Value.AsString() ?? string.Empty, Operation: null, ConnectionManagerName: null,
            ConnectionManagerDtsId: null, IsProjectLevelConnection: false, FileUsageType: null,
            DesignTimePath: folder.DesignTimePath, SourcePath: folder.SourcePath, FileName: fileName,
            Recurse: folder.Recurse, FileSpec: folder.FileSpec, StagePath: stagePath,
            Expression: folder.Expression, ExpressionVariables: folder.Variables, FlatFileObject: flatFileObject,
            Issues: Issues(issues)) { FileSpecExpression = folder.FileSpecExpression };
    }

    private static string? PropertyExpression(DtsxForEachEnumerator enumerator, string property)
        => EtlTestbedPaths.Absent(enumerator.PropertyExpressions
            .FirstOrDefault(expression => string.Equals(expression.Name.Value.AsString(), property, StringComparison.OrdinalIgnoreCase))
            ?.TextContents.Value.AsString());

    /// <summary>
    /// Evaluates the raw expression into a path, falling back to the design-time path when
    /// the expression is absent or does not resolve.
    /// </summary>
    private (string? Design, IReadOnlyList<TestbedFlatFileVariable>? Variables) Evaluated(string? expression,
        string? designTimePath, SsisPreConversionAssessmentContext ctx, List<string> issues)
    {
        // With no expression there is nothing to resolve, so no issue is raised and the
        // design-time path is used as it stands.
        if (expression is null)
        {
            return (designTimePath, null);
        }

        var variables = new List<TestbedFlatFileVariable>();
        var resolved = expressions.Evaluate(expression, ctx, variables);
        if (resolved is null)
        {
            issues.Add("dynamic_path_unresolved");
        }

        // Variables are returned as null rather than as an empty list when the expression
        // references none.
        return variables.Count > 0
            ? (resolved ?? designTimePath, variables)
            : (resolved ?? designTimePath, null);
    }

    /// <summary>
    /// The stand-in stage path of a source the landing does not resolve.
    /// </summary>
    /// <remarks>
    /// Relative, so the fixture stays portable: the placeholder prefix, the normalized
    /// design-time path and, where there is one, the file inside it.
    /// </remarks>
    private static string? PlaceholderStagePath(string? designTimePath, string? fileInFolder, List<string> issues)
    {
        // A blank path yields no stage path and, unlike the other cases, no stage_mapping_required
        // issue.
        if (string.IsNullOrWhiteSpace(designTimePath))
        {
            return null;
        }

        issues.Add(StageMappingRequired);
        var folder = SsisForEachFileEnumeratorUtils.NormalizeFolderPath(designTimePath);
        return fileInFolder is null
            ? StagePlaceholder + "/" + folder
            : $"{StagePlaceholder}/{folder}/{fileInFolder}";
    }

    /// <summary>
    /// The flat-file identity of the source, or null when there is none.
    /// </summary>
    private static string? FlatFileIdentityOf(SsisFlatFileConnection? source, SsisPreConversionAssessmentContext ctx)
        => source is null ? null : SsisFlatFileIdentity.Of(ctx, source);

    /// <summary>
    /// The stage path the connection manager's file lands under, or the manager's folder with
    /// the file inside it when the manager names a folder; null when there is no manager or
    /// design-time path.
    /// </summary>
    private string? ConnectionManagerStagePath(SsisFlatFileConnection? connection, string? designTimePath, string? fileInFolder, SsisPreConversionAssessmentContext ctx)
    {
        var manager = connection?.ConnectionManager;
        if (manager is null || string.IsNullOrWhiteSpace(designTimePath))
        {
            return null;
        }

        var id = manager.DTSID.Value?.AsString();
        var packageScope = LandPackageNameOf(ctx);
        return fileInFolder is null
            ? landPaths.ConnectionManagerFile(packageScope, connection!.Name,
                connection.IsProjectLevel, id, ProjectScopeOf(ctx), designTimePath)
            : landPaths.ConnectionManagerFolder(packageScope, connection!.Name,
                  connection.IsProjectLevel, id, ProjectScopeOf(ctx)) + fileInFolder;
    }

    /// <summary>
    /// The bound land stage file path of a flat-file source.
    /// </summary>
    private static string? SharedFlatFileStagePath(SsisFlatFileConnection source, SsisPreConversionAssessmentContext ctx)
        => FlatFileStageHelper.BuildSsisBoundLandStageFilePath(LandPackageNameOf(ctx),
            source.ConnectionManager.ConnectionStringOf(), source.Name, source.IsProjectLevel,
            EtlTestbedPaths.Absent(source.ConnectionManager?.DTSID.Value?.AsString()),
            ProjectScopeOf(ctx));

    private static string? ProjectScopeOf(SsisPreConversionAssessmentContext ctx)
        => SsisFlatFileConnectionManagerReader.ExtractProjectScope(ctx.ParentFilePath);

    /// <summary>
    /// The stage folder a loop's bound flat-file source lands its enumerated files under.
    /// </summary>
    private string? BoundForEachStagePath(SsisFlatFileConnection source, string? folder,
        SsisPreConversionAssessmentContext ctx)
        => FlatFileStageHelper.BuildSsisBoundForEachLandStagePath(LandPackageNameOf(ctx),
            source.Name, source.IsProjectLevel,
            EtlTestbedPaths.Absent(source.ConnectionManager?.DTSID.Value?.AsString()),
            SsisFlatFileConnectionManagerReader.ExtractProjectScope(ctx.ParentFilePath),
            folder ?? string.Empty);

    /// <summary>The flat-file source with a bound land stage whose connection string names
    /// this path, or null when none does.</summary>
    private SsisFlatFileConnection? BoundFlatFileSourceReading(string? path, SsisPreConversionAssessmentContext ctx)
    {
        // Without executables there is nothing to match, and a blank path would match nothing
        // meaningfully.
        if (string.IsNullOrWhiteSpace(path) || ctx.Package?.Executables.HasValue is not true)
        {
            return null;
        }

        var normalized = SsisForEachFileEnumeratorUtils.NormalizeFolderPath(path);
        // Paths are compared after the same normalization, ignoring case. The first bound source
        // in walk order wins.
        return BoundFlatFileSources(DtsxExecutableWalker.WalkAll(ctx.Package!.Executables.Value
            .Executables), ctx).FirstOrDefault(connection =>
            string.Equals(
                SsisForEachFileEnumeratorUtils.NormalizeFolderPath(connection.ConnectionManager.ConnectionStringOf() ?? string.Empty),
                normalized, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>The flat-file sources a loop's descendants read: the first descendant's single
    /// source with a bound land stage, returned as both; else no bound source and, as the
    /// fallback, the first descendant's single source whose connection string is an
    /// expression.
    /// </summary>
    private (SsisFlatFileConnection? Bound, SsisFlatFileConnection? Fallback)
        FlatFileSourcesInside(DtsxControlFlowExecutable container, SsisPreConversionAssessmentContext ctx)
    {
        SsisFlatFileConnection? firstFallback = null;
        foreach (var sub in Descendants(container))
        {
            var sources = FlatFileSources([sub], ctx).ToList();
            // A descendant that reads more than one qualifying source is ambiguous, so it
            // contributes nothing rather than an arbitrary pick.
            var bound = SingleOrNone(sources.Where(HasBoundLandStage));
            if (bound is not null)
            {
                // The first bound source ends the search. Bound sources take priority over any
                // fallback found in earlier descendants.
                return (bound, bound);
            }

            // ??= keeps the earliest descendant's fallback. Later ones are ignored.
            firstFallback ??= SingleOrNone(sources.Where(HasConnectionStringExpression));
        }

        return (null, firstFallback);
    }

    /// <summary>
    /// This returns null for both an empty sequence and one with two or more items. It stops at the
    /// second item.
    /// </summary>
    private static SsisFlatFileConnection? SingleOrNone(IEnumerable<SsisFlatFileConnection> connections)
    {
        SsisFlatFileConnection? found = null;
        foreach (var connection in connections)
        {
            if (found is not null)
            {
                return null;
            }

            found = connection;
        }

        return found;
    }

    /// <summary>
    /// Whether the source's connection string is set by a property expression.
    /// </summary>
    private static bool HasConnectionStringExpression(SsisFlatFileConnection connection)
    {
        var manager = connection.ConnectionManager;
        return manager is not null && EtlTestbedPaths.Absent(SsisPathExpressionUtils
            .GetConnectionStringExpression(manager.PropertyExpressions.ToPropertyExpressionDictionary())) is not null;
    }

    private static IEnumerable<DtsxControlFlowExecutable> Descendants(DtsxControlFlowExecutable container)
    {
        // The walk is breadth-first and excludes the container itself, so nearer descendants are
        // seen first.
        var roots = new Queue<DtsxControlFlowExecutable>(container.Executables
            .SelectMany(executables => executables.Executables));
        while (roots.Count > 0)
        {
            var current = roots.Dequeue();
            yield return current;
            foreach (var child in current.Executables.SelectMany(executables => executables.Executables))
            {
                roots.Enqueue(child);
            }
        }
    }

    /// <summary>
    /// The flat-file sources of the executables that have a bound land stage
    /// (<see cref="HasBoundLandStage"/>).
    /// </summary>
    private IEnumerable<SsisFlatFileConnection> BoundFlatFileSources(IEnumerable<DtsxControlFlowExecutable> executables, SsisPreConversionAssessmentContext ctx)
        => FlatFileSources(executables, ctx).Where(HasBoundLandStage);

    private static IEnumerable<SsisFlatFileConnection> FlatFileSources(IEnumerable<DtsxControlFlowExecutable> executables, SsisPreConversionAssessmentContext ctx)
        => (from executable in executables
            from pipeline in executable.ObjectData.OfType<DtsxPipeline>()
            from component in pipeline.Components.Components
            where string.Equals(component.ComponentClassID.Value.AsString(), "Microsoft.FlatFileSource", StringComparison.OrdinalIgnoreCase)
            select ctx.FlatFileConnections?.Resolve(component)).OfType<SsisFlatFileConnection>();

    /// <summary>
    /// Whether the source lands at a bound stage: a single flat file in a landable format,
    /// and for a fixed-width one only with a complete layout.
    /// </summary>
    private bool HasBoundLandStage(SsisFlatFileConnection connection)
    {
        var manager = connection.ConnectionManager;
        // A multi-flat-file manager names several files, so it has no single file to land at a
        // bound stage.
        if (manager is null || string.Equals(manager.CreationName.Value.AsString(),
                MultiFlatFileCreationName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var data = reader.Read(manager, connection.RawConnectionManagerId).Data;
        // A manager the reader cannot read is taken as delimited.
        var format = data?.Format ?? DelimitedFormat;
        if (SsisFixedWidthLayout.IsLandableFormat(format))
        {
            if (SsisFixedWidthLayout.IsFixedWidthFormat(format))
            {
                // A fixed-width file lands only when its column layout is complete. A missing
                // column list counts as empty.
                return SsisFixedWidthLayout.HasCompleteLayout(data?.Columns ?? []);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// The file name an enumerated folder's entry is recorded under: the loop source's own
    /// file, else the file of a connection manager in the folder — first one both the
    /// evaluated and the design-time file specs list, then one the evaluated spec lists;
    /// else the file of any manager in the folder, filled into the spec; else a name
    /// synthesized from the spec.
    /// </summary>
    private static string FileNameInFolder(SsisFlatFileConnection? loopSource, string? folder, string fileSpec,
        string listedFileSpec, bool recurse, SsisPreConversionAssessmentContext ctx)
    {
        var sourceFile = FlatFileStageHelper.ExtractFileName(loopSource?.ConnectionManager.ConnectionStringOf());
        var listedByPackage = FileSpecPattern(fileSpec);
        var listedByConversion = FileSpecPattern(listedFileSpec);
        // The first pass requires both the evaluated and the design-time spec to list the name.
        // The second accepts the evaluated spec alone, so a name agreeing with both specs is
        // preferred.
        foreach (var lists in new Func<string, bool>[]
                 {
                     name => listedByPackage.IsMatch(name) && listedByConversion.IsMatch(name),
                     listedByPackage.IsMatch,
                 })
        {
            if (sourceFile is not null && lists(sourceFile))
            {
                return sourceFile;
            }

            var manager = ManagerInFolder(folder, lists, recurse, ctx);
            if (manager is not null && FlatFileStageHelper.ExtractFileName(manager.ConnectionStringOf()) is { } managerFile)
            {
                return managerFile;
            }
        }

        // If no listed name is found, any known name is reshaped to fit the spec. A name is
        // synthesized only when no file is known at all.
        var fileName = sourceFile ??
            FlatFileStageHelper.ExtractFileName(ManagerInFolder(folder, _ => true, recurse, ctx)?.ConnectionStringOf());
        return fileName is not null ? NameListedBy(fileSpec, fileName) : SynthesizedFileName(fileSpec);
    }

    /// <summary>A file name the spec lists, built from a known file's stem and extension;
    /// a file without an extension takes the synthesized segment as one.</summary>
    private static string NameListedBy(string fileSpec, string fileName)
    {
        // With no dot in the spec, the whole spec is filled with the whole name. For example,
        // "in_*" with "a.csv" gives "in_a.csv".
        var dot = fileSpec.LastIndexOf('.');
        if (dot < 0)
        {
            return Filled(fileSpec, fileName);
        }

        var extensionDot = fileName.LastIndexOf('.');
        var stem = fileName;
        var extension = SynthesizedNameSegment;
        if (extensionDot >= 0)
        {
            stem = fileName[..extensionDot];
            extension = fileName[(extensionDot + 1)..];
        }

        // For example, spec "data_*.csv" and file "sales.txt" give "data_sales.csv". Spec "*.*"
        // and file "report" give "report.testbed".
        return Filled(fileSpec[..dot], stem) + "." + Filled(fileSpec[(dot + 1)..], extension);
    }

    /// <summary>The pattern with its first <c>*</c> replaced by the value, any later
    /// <c>*</c> dropped, and the remaining wildcards synthesized.</summary>
    private static string Filled(string pattern, string value)
    {
        var star = pattern.IndexOf('*');
        if (star < 0)
        {
            return SynthesizedFileName(pattern);
        }

        // Only the first star takes the value. For example, "a*b*c" filled with "v" gives "avbc".
        var suffix = pattern[(star + 1)..].Replace("*", string.Empty, StringComparison.Ordinal);
        return SynthesizedFileName(pattern[..star]) + value + SynthesizedFileName(suffix);
    }

    /// <summary>
    /// For example, "in_??.*" becomes "in_xx.testbed".
    /// </summary>
    private static string SynthesizedFileName(string fileSpec)
        => fileSpec.Replace("*", SynthesizedNameSegment, StringComparison.Ordinal)
            .Replace("?", SynthesizedCharacter, StringComparison.Ordinal);

    private static string LandPackageNameOf(SsisPreConversionAssessmentContext ctx)
        => ctx.LandPackageName ?? Path.GetFileNameWithoutExtension(ctx.ParentFilePath);

    /// <summary>
    /// Regex.Escape turns * and ? into \* and \?, which are then turned back into wildcards. For
    /// example, "*.csv" becomes ^.*\.csv$, matched ignoring case.
    /// </summary>
    private static Regex FileSpecPattern(string fileSpec)
        => new("^" + Regex.Escape(fileSpec).Replace(@"\*", ".*")
            .Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

    /// <summary>
    /// The first file or flat-file connection manager whose file name the predicate lists
    /// and whose connection string names a file directly within the folder — or any
    /// descendant of it, when the enumerator enumerates subfolders. Ordered by object name so
    /// the same package always yields the same manager.
    /// </summary>
    private static DtsxExecutableConnectionManager? ManagerInFolder(string? folder,
        Func<string, bool> lists, bool recurse, SsisPreConversionAssessmentContext ctx)
    {
        if (string.IsNullOrWhiteSpace(folder) || ctx.Package is null)
        {
            return null;
        }

        // The trailing slash is trimmed so the folder compares equal to a candidate folder, which
        // is cut at its last slash.
        var normalizedFolder = SsisForEachFileEnumeratorUtils.NormalizeFolderPath(folder).TrimEnd('/');
        return ctx.Package.ConnectionManagers
            .Where(candidate => candidate.CreationName.Value.AsString() is { } creationName &&
                (string.Equals(creationName, FileCreationName, StringComparison.OrdinalIgnoreCase) ||
                 string.Equals(creationName, FlatFileCreationName, StringComparison.OrdinalIgnoreCase)))
            .Where(candidate =>
            {
                var path = candidate.ConnectionStringOf();
                if (path is null || FlatFileStageHelper.ExtractFileName(path) is not { } file || !lists(file))
                {
                    return false;
                }

                var candidateFolder = SsisForEachFileEnumeratorUtils.NormalizeFolderPath(path);
                // Cutting at the last slash leaves the folder part. A path with no slash gives an
                // empty folder, which matches only an empty folder.
                candidateFolder = candidateFolder[..Math.Max(0, candidateFolder.LastIndexOf('/'))];
                // Appending "/" keeps a recursive match to true subfolders, so "c:/in" does not
                // take "c:/input/x.csv".
                return string.Equals(candidateFolder, normalizedFolder, StringComparison.OrdinalIgnoreCase) ||
                    (recurse && candidateFolder.StartsWith(normalizedFolder + "/", StringComparison.OrdinalIgnoreCase));
            })
            .OrderBy(candidate => candidate.ObjectName.Value?.Value.AsString(), StringComparer.Ordinal)
            .FirstOrDefault();
    }

    /// <summary>
    /// @brief True when the variable is written under an enclosing loop's
    /// Foreach Variable Mapping, so its value reaches this task as one of
    /// the enumerated files rather than its design-time default.
    /// </summary>
    /// <remarks>
    /// @details The executable tree carries no parent links, so containment is read off
    /// the reference identities instead: a reference is the backslash-separated path of the
    /// containers holding its executable ("Package\Container\Task"), which makes the task's
    /// enclosing loops exactly the containers whose reference is a segment prefix of its own.
    /// </remarks>
    private static bool IsSetByEnclosingForeach(DtsxControlFlowExecutable node, string variable,
        SsisPreConversionAssessmentContext ctx)
    {
        if (ctx.Package is null || ctx.Package.Executables.HasValue is not true)
        {
            return false;
        }

        var refId = node.RefId.Value.AsString() ?? string.Empty;
        // The trailing backslash keeps "Package\Loop" from claiming "Package\Loop2\Task". The node
        // itself never matches its own reference.
        return DtsxExecutableWalker.WalkAll(ctx.Package.Executables.Value.Executables)
            .Where(container => refId.StartsWith((container.RefId.Value.AsString() ?? string.Empty) + "\\", StringComparison.Ordinal))
            .SelectMany(container => container.ForEachVariableMappings)
            .Any(mapping => string.Equals(mapping.VariableName.Value.AsString(), variable, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// An entry with no issues records null rather than an empty list.
    /// </summary>
    private static IReadOnlyList<string>? Issues(List<string> issues) => issues.Count == 0 ? null : issues;

    private static string? Text(Option<DtsxLiteral> literal) => literal.Value?.Value.AsString();

    /// <summary>
    /// The file-usage types of a connection manager that creates its target — 1 and 3 — so
    /// a task that names one produces the target rather than reading it.
    /// </summary>
    private static readonly HashSet<int> CreatingFileUsageTypes = [1, 3];

    /// <summary>
    /// The folder a Foreach File Enumerator lists: its design-time and resolved paths, the
    /// file specs it lists by, and the expressions, variables and bound source behind them.
    /// </summary>
    private sealed record EnumeratedFolder(string? DesignTimePath, string? SourcePath, string FileSpec,
        string ListedFileSpec, bool Recurse, string? Expression, IReadOnlyList<TestbedFlatFileVariable>? Variables,
        string? FileSpecExpression, SsisFlatFileConnection? BoundSource, IReadOnlyList<string> Issues)
    {
    }
}
