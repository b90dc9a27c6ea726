/*
 * Splits each PowerCenter XML export found under an input directory into one small XML document
 * per mapping and per workflow, and writes each under a repository/folder/kind path in a processed
 * directory. Split walks the XML files depth-first and hands each one to ProcessFile, which parses
 * it and walks its repositories, folders, mappings and workflows. For each artifact, ProcessFile
 * builds a contained output path and calls EmitOrSkip, which rebuilds a trimmed POWERMART tree and
 * serializes it. One Split call shares its written, skipped, unresolved and path-set collections
 * across every file, so duplicate detection spans all input files. Files that cannot be parsed, or
 * that hold no repository or folder, are copied unchanged into the unresolved subtree.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

using System.Text;
using System.Xml;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.InfPc.Parser;

/// <summary>
/// Splits Informatica PowerCenter XML exports into per-artifact output trees.
/// Each MAPPING and WORKFLOW element is extracted into its own file, wrapped in a
/// minimal POWERMART → REPOSITORY → FOLDER envelope.
///
/// Unified tree (`pipelines/` subdir): input maps to output 1:1.
///
///   file.xml  →  &lt;output&gt;/&lt;Repository&gt;/&lt;Folder&gt;/pipelines/&lt;Mapping&gt;.xml
///   file.xml  →  &lt;output&gt;/&lt;Repository&gt;/&lt;Folder&gt;/tasks/&lt;Workflow&gt;.xml
///   unresolved →  &lt;output&gt;/_Unresolved/&lt;relative-path&gt;
///
/// Same-named mappings/workflows across multiple input files are not merged;
/// the first write wins and later duplicates are skipped (InfPcSkipReason.Deduplicated).
/// </summary>
public sealed class InformaticaXmlSplitter
{
    // Configuration
    private static readonly XmlWriterSettings WriterSettings = new()
    {
        Indent = true,
        IndentChars = "  ",
        Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false),
        OmitXmlDeclaration = false
    };

    /// <summary>
    /// Matched case-insensitively when enumerating inputs, and appended to every split output file
    /// name.
    /// </summary>
    private const string XmlExtension = ".xml";
    private const string MappingsSubdir = "pipelines";
    private const string TasksSubdir = "tasks";
    private const string UnresolvedSubdir = "_Unresolved";
    /// <summary>
    /// Compared case-insensitively with a folder's Shared attribute to pick the folders offered as
    /// shared context.
    /// </summary>
    private const string SharedFolderPropertyValue = "SHARED";

    /// <summary>
    /// May be null: only fileSystem is null-checked, and every log call goes through the
    /// null-conditional operator.
    /// </summary>
    private readonly ILogger logger;
    private readonly IFileSystemService fileSystem;

    public InformaticaXmlSplitter(
        ILogger logger,
        IFileSystemService fileSystem)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        this.logger = logger;
        this.fileSystem = fileSystem;
    }

    /// <summary>
    /// Splits every INFPC XML under <paramref name="inputPath"/> into per-artifact
    /// files under <paramref name="processedPath"/>/{Repo}/{Folder}/{pipelines|tasks}/.
    /// </summary>
    public InfPcSplitResult Split(string inputPath, string processedPath)
    {
        ArgumentException.ThrowIfNullOrEmpty(inputPath);
        ArgumentException.ThrowIfNullOrEmpty(processedPath);

        // A missing input directory gives an empty result with zero files, and the
        // database-ingestion configuration copy further down is skipped as well.
        if (!this.fileSystem.DirectoryExists(inputPath))
        {
            return new InfPcSplitResult(
                [],
                [],
                [],
                0);
        }

        List<string> written = [];
        List<InfPcSplitSkip> skipped = [];
        List<InfPcSplitSkip> unresolved = [];
        // Case-insensitive, so "Orders.xml" and "orders.xml" under the same folder count as one
        // output. The first of them is written and the later one is reported as Deduplicated.
        HashSet<string> writtenPaths = new(StringComparer.OrdinalIgnoreCase);
        int totalInputFiles = 0;

        foreach (var filePath in this.EnumerateXmlFiles(inputPath))
        {
            // Counts every .xml file visited, whether it ends up written, skipped or unresolved.
            totalInputFiles++;
            this.ProcessFile(
                filePath,
                inputPath,
                processedPath,
                written,
                skipped,
                unresolved,
                writtenPaths);
        }

        // Copies the DDL-fallback inputs alongside the split outputs
        // ({processed}/{Repository}/...).
        DatabaseIngestionConfigurationFileCopier.Copy(this.fileSystem, inputPath, processedPath);

        return new InfPcSplitResult(
            written,
            skipped,
            unresolved,
            totalInputFiles);
    }

    private void ProcessFile(
        string filePath,
        string inputPath,
        string processedPath,
        List<string> written,
        List<InfPcSplitSkip> skipped,
        List<InfPcSplitSkip> unresolved,
        HashSet<string> writtenPaths)
    {
        InfPcPowrmart parsed;
        try
        {
            // A thrown exception and a returned ParseFailureReason are separate failure routes.
            // Both send the whole file to the unresolved tree with ParseFailure.
            parsed = InfPcParser.ParseFile(filePath);
        }
        catch (Exception ex)
        {
            this.logger?.LogError("[Split-InfPc] Parse exception in \"{File}\": {Msg}", filePath, ex.Message);
            this.CopyToUnresolved(
                filePath,
                inputPath,
                processedPath,
                unresolved,
                InfPcSkipReason.ParseFailure);
            return;
        }

        if (parsed.ParseFailureReason.HasValue)
        {
            this.logger?.LogError("[Split-InfPc] Parse failure in \"{File}\"", filePath);
            this.CopyToUnresolved(
                filePath,
                inputPath,
                processedPath,
                unresolved,
                InfPcSkipReason.ParseFailure);
            return;
        }

        if (parsed.Repositories.Count == 0)
        {
            // A parsed document without repositories is copied unchanged rather than producing any
            // split output.
            this.logger?.LogError("[Split-InfPc] No REPOSITORY elements in \"{File}\".", filePath);
            this.CopyToUnresolved(
                filePath,
                inputPath,
                processedPath,
                unresolved,
                InfPcSkipReason.EmptyRepository);
            return;
        }

        // Set as soon as any repository has a folder, even one with no mappings or workflows. It
        // stays false only when every repository is empty.
        bool foundFolder = false;

        foreach (var repository in parsed.Repositories)
        {
            var repoElemName = repository.Name;
            // The repository name goes through SanitizeElementName and then
            // FileNameSanitizer.Sanitize before it becomes a directory name. A blank result falls
            // back to a fixed placeholder directory.
            var repoDir = InfPcExtensionUtils.SanitizeElementName(repoElemName);
            if (string.IsNullOrWhiteSpace(repoDir))
            {
                this.logger?.LogWarning(
                    "[Split-InfPc] REPOSITORY with no NAME in \"{File}\"; using _UnknownRepository.",
                    filePath);
                repoDir = "_UnknownRepository";
            }

            repoDir = FileNameSanitizer.Sanitize(repoDir);

            // Both context arrays are built once per repository and reused for every folder in it.
            // They are passed to EmitOrSkip only when NeedsSharedContext finds a shortcut into one
            // of the shared folders.
            InfPcFolder[] mappingSharedContext = BuildMappingSharedContext(repository);

            InfPcFolder[] workflowSharedContext = BuildWorkflowSharedContext(repository);

            foreach (var folder in repository.Folders)
            {
                foundFolder = true;
                var folderElemName = folder.Name;
                // Unlike the repository name, the folder name is null-checked before it is
                // sanitized.
                var folderDir = folderElemName is null
                    ? null
                    : InfPcExtensionUtils.SanitizeElementName(folderElemName);
                if (string.IsNullOrWhiteSpace(folderDir))
                {
                    this.logger?.LogWarning(
                        "[Split-InfPc] FOLDER with no NAME in \"{File}\"; using _UnknownFolder.",
                        filePath);
                    folderDir = "_UnknownFolder";
                }

                folderDir = FileNameSanitizer.Sanitize(folderDir);

                var folderEmittedAnything = false;

                foreach (var mapping in folder.Mappings)
                {
                    // Set by the first mapping or workflow. It only affects the debug log below.
                    folderEmittedAnything = true;
                    var mappingElemName = mapping.Name;
                    var mappingFileName = InfPcExtensionUtils.SanitizeElementName(mappingElemName);
                    // A nameless mapping is recorded as unresolved with a null output path, and
                    // the source file is not copied. Other mappings in the same file still go on
                    // to be split.
                    if (string.IsNullOrWhiteSpace(mappingFileName))
                    {
                        unresolved.Add(
                            new InfPcSplitSkip(
                                filePath,
                                null,
                                InfPcSkipReason.MissingElementName));
                        continue;
                    }

                    if (!this.TryBuildContainedOutPath(
                            processedPath,
                            repoDir,
                            folderDir,
                            MappingsSubdir,
                            "MAPPING",
                            mappingFileName,
                            filePath,
                            skipped,
                            out var mappingOut))
                    {
                        continue;
                    }

                    // Passing the mapping with a null workflow makes EmitOrSkip keep the folder's
                    // sources, targets, transformations and mapplets.
                    this.EmitOrSkip(
                        parsed,
                        repository,
                        folder,
                        NeedsSharedContext(folder, mappingSharedContext)
                            ? mappingSharedContext
                            : [],
                        mapping,
                        null,
                        mappingOut,
                        filePath,
                        written,
                        skipped,
                        writtenPaths);
                }

                foreach (var workflow in folder.Workflows)
                {
                    folderEmittedAnything = true;
                    var workflowElemName = workflow.Name;
                    var workflowFileName = InfPcExtensionUtils.SanitizeElementName(workflowElemName);
                    // Handled like a nameless mapping: recorded as unresolved with no output path,
                    // and the loop continues.
                    if (string.IsNullOrWhiteSpace(workflowFileName))
                    {
                        unresolved.Add(
                            new InfPcSplitSkip(
                                filePath,
                                null,
                                InfPcSkipReason.MissingElementName));
                        continue;
                    }

                    if (!this.TryBuildContainedOutPath(
                            processedPath,
                            repoDir,
                            folderDir,
                            TasksSubdir,
                            "WORKFLOW",
                            workflowFileName,
                            filePath,
                            skipped,
                            out var taskOut))
                    {
                        continue;
                    }

                    // Passing a workflow empties the split folder's sources, targets,
                    // transformations and mapplets. The folder's sessions and worklets are kept.
                    this.EmitOrSkip(
                        parsed,
                        repository,
                        folder,
                        NeedsSharedContext(folder, workflowSharedContext)
                            ? workflowSharedContext
                            : [],
                        null,
                        workflow,
                        taskOut,
                        filePath,
                        written,
                        skipped,
                        writtenPaths);
                }

                // Folders that contain only sources/targets/transformations/
                // mapplets do not directly spawn a split — those definitions are shared
                // across mappings in the same folder by design (PowerCenter folders are
                // shared repositories where transformations are reused).
                if (!folderEmittedAnything)
                {
                    this.logger?.LogDebug(
                        "[Split-InfPc] Folder \"{Folder}\" in \"{File}\" has no mappings or workflows — " +
                        "included as context in sibling split files.",
                        folderDir,
                        filePath);
                }
            }
        }

        // Uses the EmptyRepository reason even when repositories exist but none of them contains a
        // FOLDER element.
        if (!foundFolder)
        {
            this.logger?.LogError("[Split-InfPc] No FOLDER elements found in \"{File}\".", filePath);
            this.CopyToUnresolved(
                filePath,
                inputPath,
                processedPath,
                unresolved,
                InfPcSkipReason.EmptyRepository);
        }
    }

    /// <summary>
    /// Returns true with the final path, for example processed "/out", repository "R", folder "F",
    /// subdir "pipelines" and name "m_Load" give "/out/R/F/pipelines/m_Load.xml". Returns false
    /// after adding a PathEscape skip when PathContainmentGuard reports that the path falls outside
    /// processedPath.
    /// </summary>
    private bool TryBuildContainedOutPath(
        string processedPath,
        string repositoryName,
        string folderName,
        string subdir,
        string elementLabel,
        string elementName,
        string filePath,
        List<InfPcSplitSkip> skipped,
        out string outPath)
    {
        // The element name is passed through FileNameSanitizer.Sanitize once more before the
        // extension is appended.
        outPath = this.fileSystem.PathCombine(
            processedPath,
            repositoryName,
            folderName,
            subdir,
            FileNameSanitizer.Sanitize(elementName) + XmlExtension);

        if (PathContainmentGuard.IsContained(processedPath, outPath))
        {
            return true;
        }

        this.logger?.LogWarning(
            "[Split-InfPc] Skipping {ElementLabel} \"{ElementName}\" in \"{File}\": sanitized output path escapes the processed directory.",
            elementLabel,
            elementName,
            filePath);
        // The rejected path is still recorded so it can be reported, but nothing is written there.
        skipped.Add(new InfPcSplitSkip(filePath, outPath, InfPcSkipReason.PathEscape));
        return false;
    }

    /// <summary>
    /// Writes one split document for exactly one of mapping or workflow (the other is null). The
    /// output holds the source folder trimmed to that artifact, followed by any shared-context
    /// folders, inside a single-repository POWERMART.
    /// </summary>
    private void EmitOrSkip(
        InfPcPowrmart sourcePowrmart,
        InfPcRepository sourceRepository,
        InfPcFolder sourceFolder,
        InfPcFolder[] sharedContextFolders,
        InfPcMapping? mapping,
        InfPcWorkflow? workflow,
        string outPath,
        string sourceFile,
        List<string> written,
        List<InfPcSplitSkip> skipped,
        HashSet<string> writtenPaths)
    {
        // The path is reserved before anything is written. The first artifact to reach a path
        // wins, whether from an earlier file or from the same file.
        if (!writtenPaths.Add(outPath))
        {
            skipped.Add(new InfPcSplitSkip(sourceFile, outPath, InfPcSkipReason.Deduplicated));
            return;
        }

        // A path without a parent directory raises InvalidOperationException, which is not caught
        // here or in ProcessFile.
        this.fileSystem.CreateDirectory(
            this.fileSystem.GetDirectoryName(outPath)
            ?? throw new InvalidOperationException($"Cannot determine parent directory of '{outPath}'."));

        // Every collection not passed in explicitly, such as shortcuts, configs, tasks and
        // instances, is copied from the source folder by BuildFolder.
        var splitFolder = BuildFolder(
            sourceFolder,
            mapping != null ? new[] { mapping } : Sequence<InfPcMapping>.Empty,
            workflow != null ? new[] { workflow } : Sequence<InfPcWorkflow>.Empty,
            workflow != null ? Sequence<InfPcSourceElement>.Empty : sourceFolder.Sources,
            workflow != null ? Sequence<InfPcTarget>.Empty : sourceFolder.Targets,
            workflow != null ? Sequence<InfPcTransformation>.Empty : sourceFolder.Transformations,
            workflow != null ? Sequence<InfPcMapplet>.Empty : sourceFolder.Mapplets,
            sourceFolder.Sessions,
            sourceFolder.Worklets);

        var splitFolderName = sourceFolder.Name?.Value?.AsString() ?? string.Empty;

        // The split folder always comes first. Shared folders whose name equals it
        // case-insensitively are dropped, so a shared folder splitting its own mapping does not
        // appear twice.
        InfPcFolder[] emitFolders = new[] { splitFolder }
            .Concat(sharedContextFolders
                .Where(f => !string.Equals(
                    f.Name?.Value?.AsString() ?? string.Empty,
                    splitFolderName,
                    StringComparison.OrdinalIgnoreCase)))
            .ToArray();

        // Optional repository attributes are unwrapped to null when absent, so the emitted
        // repository carries only the attributes the source had.
        var splitRepo = InfPcEmit.Instance.Repository(
            sourceRepository.Name,
            sourceRepository.DatabaseType.HasValue ? sourceRepository.DatabaseType.Value : null,
            sourceRepository.CodePage.HasValue ? sourceRepository.CodePage.Value : null,
            sourceRepository.Version.HasValue ? sourceRepository.Version.Value : null,
            sourceRepository.ParentRepository.HasValue ? sourceRepository.ParentRepository.Value : null,
            emitFolders);

        var splitPowrmart = InfPcEmit.Instance.Powrmart(
            sourcePowrmart.CreationDate,
            sourcePowrmart.RepositoryVersion,
            new[] { splitRepo },
            null);

        // The writer settings give two-space indentation, an XML declaration and UTF-8 without a
        // byte-order mark. Both using blocks dispose before the path is added to written.
        using (var fs = this.fileSystem.CreateFile(outPath, 4096, FileOptions.None))
        using (var xw = XmlWriter.Create(fs, WriterSettings))
        {
            xw.WriteStartDocument();
            splitPowrmart.WriteTo(xw);
            xw.WriteEndDocument();
        }

        written.Add(outPath);
    }

    /// <summary>
    /// True only when the folder has at least one shortcut whose FolderName matches,
    /// case-insensitively, the name of a shared folder. A missing name on either side compares as
    /// the empty string.
    /// </summary>
    private static bool NeedsSharedContext(InfPcFolder folder, InfPcFolder[] sharedContextFolders)
    {
        if (sharedContextFolders.Length == 0 || folder.Shortcuts.IsEmpty)
        {
            return false;
        }

        HashSet<string> sharedFolderNames = new(
            sharedContextFolders.Select(f => f.Name?.Value?.AsString() ?? string.Empty),
            StringComparer.OrdinalIgnoreCase);

        return folder.Shortcuts.Any(s => sharedFolderNames.Contains(s.FolderName?.Value?.AsString() ?? string.Empty));
    }

    /// <summary>
    /// Mapping context keeps sources, targets, transformations and mapplets, and drops sessions and
    /// worklets.
    /// </summary>
    private static InfPcFolder[] BuildMappingSharedContext(InfPcRepository repository) =>
        BuildSharedContext(repository, includeWorklets: false);

    /// <summary>
    /// Workflow context keeps sessions and worklets only, mirroring what EmitOrSkip keeps in a
    /// workflow's own folder.
    /// </summary>
    private static InfPcFolder[] BuildWorkflowSharedContext(InfPcRepository repository) =>
        BuildSharedContext(repository, includeWorklets: true);

    /// <summary>
    /// Selects folders whose Shared value equals SHARED case-insensitively. Their mappings and
    /// workflows are always removed, so context never carries extra artifacts into a split file.
    /// </summary>
    private static InfPcFolder[] BuildSharedContext(InfPcRepository repository, bool includeWorklets) =>
        repository.Folders
            .Where(f => string.Equals(f.Shared.Value?.Value.AsString(), SharedFolderPropertyValue, StringComparison.OrdinalIgnoreCase))
            .Select(f => BuildFolder(
                f,
                Sequence<InfPcMapping>.Empty,
                Sequence<InfPcWorkflow>.Empty,
                includeWorklets ? Sequence<InfPcSourceElement>.Empty : f.Sources,
                includeWorklets ? Sequence<InfPcTarget>.Empty : f.Targets,
                includeWorklets ? Sequence<InfPcTransformation>.Empty : f.Transformations,
                includeWorklets ? Sequence<InfPcMapplet>.Empty : f.Mapplets,
                includeWorklets ? f.Sessions : Sequence<InfPcSession>.Empty,
                includeWorklets ? f.Worklets : Sequence<InfPcWorklet>.Empty))
            .ToArray();

    /// <summary>
    /// Rebuilds a folder with the caller's mappings, workflows, sources, targets, transformations,
    /// mapplets, sessions and worklets. Optional attributes are unwrapped to null when absent, and
    /// every other child collection comes from sourceFolder.
    /// </summary>
    private static InfPcFolder BuildFolder(
        InfPcFolder sourceFolder,
        Sequence<InfPcMapping> mappings,
        Sequence<InfPcWorkflow> workflows,
        Sequence<InfPcSourceElement> sources,
        Sequence<InfPcTarget> targets,
        Sequence<InfPcTransformation> transformations,
        Sequence<InfPcMapplet> mapplets,
        Sequence<InfPcSession> sessions,
        Sequence<InfPcWorklet> worklets) =>
        InfPcEmit.Instance.Folder(
            sourceFolder.Name,
            sourceFolder.Description.HasValue ? sourceFolder.Description.Value : null,
            sourceFolder.Shared.HasValue ? sourceFolder.Shared.Value : null,
            sourceFolder.Owner.HasValue ? sourceFolder.Owner.Value : null,
            sourceFolder.Group.HasValue ? sourceFolder.Group.Value : null,
            sourceFolder.Permissions.HasValue ? sourceFolder.Permissions.Value : null,
            sourceFolder.Uuid.HasValue ? sourceFolder.Uuid.Value : null,
            sources,
            targets,
            transformations,
            mappings,
            mapplets,
            sourceFolder.Shortcuts,
            sessions,
            worklets,
            workflows,
            sourceFolder.Configs,
            sourceFolder.Schedulers,
            sourceFolder.Tasks,
            sourceFolder.ExprMacros,
            sourceFolder.SessionExtensions,
            sourceFolder.SessionComponents,
            sourceFolder.Instances,
            sourceFolder.ConnectionReferences,
            sourceFolder.Attributes,
            sourceFolder.MetadataExtensions);

    private void CopyToUnresolved(
        string filePath,
        string inputPath,
        string processedPath,
        List<InfPcSplitSkip> unresolved,
        InfPcSkipReason reason)
    {
        // Keeps the file's position relative to the input root, so "a/b.xml" under the input
        // becomes "_Unresolved/a/b.xml" under the processed path.
        var relativeUnresolved = this.fileSystem.GetRelativePath(inputPath, filePath);
        var unresolvedOutPath = this.fileSystem.PathCombine(processedPath, UnresolvedSubdir, relativeUnresolved);
        this.fileSystem.CreateDirectory(
            this.fileSystem.GetDirectoryName(unresolvedOutPath)
            ?? throw new InvalidOperationException(
                $"Cannot determine parent directory of '{unresolvedOutPath}'."));
        // Overwrites an existing copy at the same location.
        this.fileSystem.FileCopy(filePath, unresolvedOutPath, true);
        unresolved.Add(new InfPcSplitSkip(filePath, unresolvedOutPath, reason));
    }

    /// <summary>
    /// Depth-first walk using an explicit stack: files of the current directory are yielded before
    /// its subdirectories are pushed. Later-pushed subdirectories are visited first, and files are
    /// yielded lazily as Split consumes them.
    /// </summary>
    private IEnumerable<string> EnumerateXmlFiles(string root)
    {
        var stack = new Stack<string>();
        stack.Push(root);
        while (stack.Count > 0)
        {
            var current = stack.Pop();
            foreach (var file in this.fileSystem.GetFiles(current))
            {
                if (string.Equals(this.fileSystem.GetFileNameExtension(file), XmlExtension, StringComparison.OrdinalIgnoreCase))
                {
                    yield return file;
                }
            }

            foreach (var subDir in this.fileSystem.GetDirectories(current))
            {
                stack.Push(subDir);
            }
        }
    }
}
