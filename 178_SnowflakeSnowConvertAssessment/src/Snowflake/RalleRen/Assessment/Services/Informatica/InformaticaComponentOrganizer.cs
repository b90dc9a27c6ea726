using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Informatica;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica;

/// <summary>
/// Groups a project's <see cref="InformaticaComponent"/>s into one <see cref="InformaticaFileAnalysis"/> per
/// <see cref="InformaticaComponent.FileName"/>. A Folder-object component of subtype Source/Target Definition
/// becomes the file's source/target reference, a Workflow-object component becomes a task, and every
/// Mapping-object component joins the mapping named by its FULLNAME without the last segment.
/// Mappings held in separate files are then linked to the workflows whose exported XML references
/// them, so a mapping file is not also counted as a unit of its own.
/// </summary>
internal sealed partial class InformaticaComponentOrganizer
{
    private const string NameAttribute = "NAME";
    private const string MappingNameAttribute = "MAPPINGNAME";
    private const string ObjectTypeAttribute = "OBJECTTYPE";
    private const string RefObjectNameAttribute = "REFOBJECTNAME";
    private const string FolderNameAttribute = "FOLDERNAME";
    private const string MappingObjectType = "MAPPING";

    private readonly IFileSystemService _fs;
    private readonly ILogger _logger;

    public InformaticaComponentOrganizer(IFileSystemService fs, ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(fs);
        ArgumentNullException.ThrowIfNull(logger);
        _fs = fs;
        _logger = logger;
    }

    /// <summary>
    /// Routes every component into its owning file, then assembles the units reported by
    /// <paramref name="curUnits"/>. Each unit's <see cref="InformaticaFileAnalysis.KindFromCur"/>
    /// records the kind the inventory reported, unless the file itself declares a workflow or holds tasks.
    /// </summary>
    /// <param name="components">The project's components, in file/line order.</param>
    /// <param name="curUnits">Units the inventory reported, as <c>(fileName, isMapping)</c>;
    /// <c>isMapping</c> is <c>true</c> for a mapping, <c>false</c> for a workflow.</param>
    /// <param name="projectRoot">The project root the workflow XMLs are looked up under.</param>
    /// <returns>
    /// One <see cref="InformaticaFileAnalysis"/> per reported unit, except mapping files whose
    /// mappings were all linked to a workflow.
    /// </returns>
    public IReadOnlyDictionary<string, InformaticaFileAnalysis> Organize(
        IEnumerable<InformaticaComponent> components,
        IReadOnlyList<(string FileName, bool IsMapping)> curUnits,
        string projectRoot)
    {
        ArgumentNullException.ThrowIfNull(components);
        ArgumentNullException.ThrowIfNull(curUnits);
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);

        // Case-insensitive keys merge files whose names differ only by case. The ordered
        // dictionary keeps first-seen file order for step 1.
        var entries = new OrderedDictionary<string, InformaticaFileAnalysis>(StringComparer.OrdinalIgnoreCase);

        foreach (var component in components)
        {
            // Components arrive in file order, so the first component of each file creates its
            // entry.
            if (!entries.TryGetValue(component.FileName, out var entry))
            {
                entry = new InformaticaFileAnalysis(component.FileName);
                entries[component.FileName] = entry;
            }

            Route(entry, component);
        }

        // When any file of the dataset holds workflow tasks or declarations, the dataset is a workflow
        // dataset and only those files are workflows. In a pure mapping dataset every file holding
        // source/target definitions is kept.
        var datasetHasWorkflowSignals = entries.Values.Any(HasWorkflowSignals);

        var kept = entries
            .Where(kv => IsWorkflowFile(kv.Value, datasetHasWorkflowSignals))
            .ToDictionary(kv => kv.Key, kv => kv.Value, StringComparer.OrdinalIgnoreCase);
        var splitMappingKeys = AttachSplitMappings(kept, entries, projectRoot);

        var result = new Dictionary<string, InformaticaFileAnalysis>(StringComparer.OrdinalIgnoreCase);
        // The result follows inventory order. A file the inventory lists twice keeps the kind from
        // its last listing.
        foreach (var (curFileName, isMapping) in curUnits)
        {
            if (kept.TryGetValue(curFileName, out var declaring))
            {
                // A file that declares a workflow or holds tasks keeps its own kind.
                if (declaring is { DeclaresWorkflow: false, HasWorkflowTasks: false })
                {
                    declaring.KindFromCur = CurKind(isMapping);
                }

                result[curFileName] = declaring;
            }
            else if (entries.TryGetValue(curFileName, out var inScope))
            {
                // A split mapping file covered by a workflow is dropped from the result, even
                // though the inventory listed it.
                if (!splitMappingKeys.Contains(curFileName))
                {
                    inScope.KindFromCur = CurKind(isMapping);
                    result[curFileName] = inScope;
                }
            }
            else
            {
                // A listed file with no components still becomes an empty unit, so the inventory
                // count is preserved.
                result[curFileName] = new InformaticaFileAnalysis(curFileName) { KindFromCur = CurKind(isMapping) };
            }
        }

        return result;
    }

    /// <summary>
    /// Keys of the dataset files whose mappings were all attached to a workflow; such a file is not
    /// also a unit of its own.
    /// </summary>
    /// <remarks>
    /// Mutates the entries of <c>kept</c>: 1) indexes the mappings of the dataset by name; 2) for each
    /// kept file in ordinal key order, reads its workflow XML and attaches the mappings of other files
    /// its references name; 3) for a workflow file, adds the mappings of kept files referenced by its
    /// sessions to its display mappings.
    /// </remarks>
    private HashSet<string> AttachSplitMappings(
        IReadOnlyDictionary<string, InformaticaFileAnalysis> kept,
        OrderedDictionary<string, InformaticaFileAnalysis> allEntries,
        string projectRoot)
    {
        // Step 1: mappings of files that are not kept, and mappings of kept mapping files, by mapping name.
        var unmatchedMappingFiles = new Dictionary<string, List<(string FileName, InformaticaMappingAnalysis Mapping)>>(StringComparer.Ordinal);
        var unmatchedMappings = new Dictionary<string, List<InformaticaMappingAnalysis>>(StringComparer.Ordinal);

        foreach (var (fileName, entry) in allEntries)
        {
            // Kept non-mapping files are skipped: their own mappings belong to them and are never
            // offered to other workflows.
            var declaresRest = kept.ContainsKey(fileName);
            if (declaresRest && entry.Kind != "mapping")
            {
                continue;
            }

            foreach (var mapping in entry.Mappings.Values)
            {
                if (declaresRest)
                {
                    // Mappings of a kept mapping file are only offered as display mappings in step
                    // 3 and are never moved. Those of files that are not kept can be attached in
                    // step 2.
                    GetOrAdd(unmatchedMappings, mapping.Name).Add(mapping);
                }
                else
                {
                    GetOrAdd(unmatchedMappingFiles, mapping.Name).Add((fileName, mapping));
                }
            }
        }

        // Step 2: attach what each kept file's workflow XML references.
        var attached = new HashSet<(string DeclaringFile, string MappingPath)>();
        // Ordinal key order fixes which workflow attaches a shared mapping last. Entries are keyed
        // by FullPath, so every referencing workflow gets the same object.
        foreach (var (declaringFile, entry) in kept.OrderBy(kv => kv.Key, StringComparer.Ordinal))
        {
            // Without the XML the session-to-mapping link stays unknown, so the
            // mappings are not attached.
            var xmlText = ReadWorkflowXml(projectRoot, declaringFile, warnWhenMissing: entry.Kind == "workflow");
            if (xmlText is null)
            {
                continue;
            }

            var references = MappingReferences(xmlText);
            // Distinct followed by Order uses MappingReference.CompareTo, name first, then folder,
            // which gives a deterministic attach order.
            foreach (var reference in references.Select(r => r.Reference).Distinct().Order())
            {
                foreach (var (fileName, mapping) in InScope(unmatchedMappingFiles, reference, m => m.Mapping))
                {
                    // The same mapping object can end up attached to several kept files. A file is
                    // excluded only when every one of its mappings was attached somewhere.
                    entry.Mappings[mapping.FullPath] = mapping;
                    attached.Add((fileName, mapping.FullPath));
                }
            }

            // Step 3: only a workflow file gets display mappings.
            if (entry.Kind != "workflow")
            {
                continue;
            }

            // A reference counts when its tag's NAME equals the name of one of the workflow's
            // sessions and, where both folders are known, the folders agree.
            var sessions = Sessions(entry);
            foreach (var reference in references
                         .Where(r => r.SessionTag is not null
                                     && sessions.Any(task => task.Name == r.SessionTag
                                                             && (r.SectionFolder is null
                                                                 || task.Folder is null
                                                                 || task.Folder == r.SectionFolder)))
                         .Select(r => r.Reference)
                         .Distinct())
            {
                foreach (var registry in InScope(unmatchedMappings, reference, m => m))
                {
                    // A mapping that was already attached in step 2 is not listed again as a
                    // display mapping.
                    if (entry.Mappings.ContainsKey(registry.FullPath))
                    {
                        continue;
                    }

                    entry.DisplayMappings[registry.FullPath] = registry;
                }
            }
        }

        // A file that is not kept, holds mappings, and has every one of them attached in step 2
        // is covered by the workflow instead.
        return allEntries
            .Where(kv => !kept.ContainsKey(kv.Key)
                         && kv.Value.Mappings.Count > 0
                         && kv.Value.Mappings.Keys.All(mappingPath => attached.Contains((kv.Key, mappingPath))))
            .Select(kv => kv.Key)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The workflow's XML text, or <c>null</c>: the first existing candidate from
    /// <see cref="SourceFileCandidates"/> is read. Missing or unreadable XML only makes a
    /// workflow's split mappings stay unlinked.
    /// </summary>
    /// <remarks>
    /// Logs a warning when <paramref name="warnWhenMissing"/> and nothing resolves under
    /// <paramref name="projectRoot"/>, and a warning when an existing candidate cannot be read.
    /// </remarks>
    private string? ReadWorkflowXml(string projectRoot, string path, bool warnWhenMissing)
    {
        foreach (var candidate in SourceFileCandidates(projectRoot, path))
        {
            if (!_fs.FileExists(candidate))
            {
                continue;
            }

            try
            {
                return _fs.ReadAllText(candidate);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                _logger.LogWarning(ex,
                    "Cannot read the workflow XML {XmlPath}; its split mappings stay unlinked.",
                    candidate);
                return null;
            }
        }

        if (warnWhenMissing)
        {
            _logger.LogWarning(
                "No workflow XML found for {WorkflowPath} under {ProjectRoot}; its split mappings stay unlinked.",
                path, projectRoot);
        }

        return null;
    }

    /// <summary>
    /// Every path the workflow XML may have been written under: <paramref name="path"/>'s
    /// progressively shorter tails, each under the project root, its <c>source</c> folder and
    /// its <c>source/_etl</c> folder.
    /// </summary>
    /// <remarks>
    /// The full path is tried first so the longest match wins; for each tail the roots are tried
    /// in the order root, <c>source</c>, <c>source/_etl</c>. Both <c>/</c> and <c>\</c> separate segments.
    /// </remarks>
    public static IEnumerable<string> SourceFileCandidates(string projectRoot, string path)
    {
        // Backslashes become slashes, and empty segments are dropped, so "a\\b//c.xml" splits into
        // ["a", "b", "c.xml"]. An empty or all-separator path yields no candidates, and the file
        // then counts as missing.
        var parts = path.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries);
        string[] roots = [projectRoot, Path.Combine(projectRoot, "source"), Path.Combine(projectRoot, "source", "_etl")];

        // Start indices run from 0 up, so the longest tail comes first. For "a/b.xml" the order is
        // root/a/b.xml, source/a/b.xml, source/_etl/a/b.xml, then root/b.xml, source/b.xml,
        // source/_etl/b.xml.
        return Enumerable.Range(0, parts.Length)
            .SelectMany(start => roots.Select(root =>
                Path.Combine([root, .. parts[start..]])));
    }

    /// <summary>
    /// The folder-qualified path of the mapping a component belongs to (its FULLNAME without the
    /// last segment), or <c>null</c> when the full name has fewer than three segments.
    /// </summary>
    public static string? MappingPathOf(InformaticaComponent component)
    {
        var segments = component.FullName.Split('.');
        // "F.M.T" gives "F.M". With fewer than three segments, such as "M.T", there is no
        // folder-qualified mapping path.
        return segments.Length >= 3
            ? string.Join('.', segments[..^1])
            : null;
    }

    /// <summary>
    /// The unit kind the inventory reported for a file.
    /// </summary>
    private static string CurKind(bool isMapping) => isMapping ? "mapping" : "workflow";

    /// <summary>
    /// The workflow's sessions as <c>(folder, name)</c> pairs: the folder is the first segment of the
    /// session's full name (when it has at least two), the name its last segment.
    /// </summary>
    private static List<(string? Folder, string Name)> Sessions(InformaticaFileAnalysis workflow)
        => [.. workflow.WorkflowTasks
            .Where(task => string.Equals(task.Category, "Workflow",
                               StringComparison.Ordinal)
                           && string.Equals(task.SubType, "Session",
                               StringComparison.OrdinalIgnoreCase)
                           && !string.IsNullOrEmpty(task.FullName))
            .Select(task => task.FullName.Split('.'))
            .Select(parts => (
                Folder: parts.Length >= 2 ? parts[0] : null,
                Name: parts[^1]))];

    /// <summary>
    /// The registry mappings a reference stands for: those of the reference's name (scoped
    /// to the reference's folder when it is folder-qualified — a null-folder reference is left
    /// unscoped).
    /// </summary>
    private static IEnumerable<T> InScope<T>(
        Dictionary<string, List<T>> byName,
        MappingReference reference,
        Func<T, InformaticaMappingAnalysis> mappingOf)
        => (byName.GetValueOrDefault(reference.Name) ?? [])
           .Where(item => reference.Folder is null
                          || string.Equals(FolderOf(mappingOf(item)), reference.Folder, StringComparison.Ordinal));

    /// <summary>
    /// A mapping's folder: the folder-qualified path minus its own <c>.Name</c> segment.
    /// </summary>
    private static string FolderOf(InformaticaMappingAnalysis mapping)
    {
        var path = mapping.FullPath;
        // For path "F.M" and name "M" this returns "F". A path no longer than its name has no
        // folder, so it returns empty.
        return path.Length <= mapping.Name.Length
            ? string.Empty
            : path[..^(mapping.Name.Length + 1)];
    }

    /// <summary>
    /// The mapping references in a workflow's export XML: for each <c>FOLDER</c> section, the
    /// references of its <c>MAPPINGNAME</c> tags scoped to that folder, then those of the text
    /// outside any folder section, unscoped. Each carries the NAME of a <c>Session</c> tag (or
    /// <c>null</c>) and the folder of its section.
    /// </summary>
    private static List<(MappingReference Reference, string? SessionTag, string? SectionFolder)> MappingReferences(string text)
    {
        var references = new List<(MappingReference Reference, string? SessionTag, string? SectionFolder)>();

        foreach (Match folderMatch in FolderElement().Matches(text))
        {
            // An empty or missing NAME leaves the section unscoped (null folder) rather than
            // scoped to an empty folder.
            var folder = Attributes(folderMatch.Groups[1].Value).GetValueOrDefault(NameAttribute) is { Length: > 0 } nameAttribute
                ? nameAttribute
                : null;

            AddReferences(references, folder, folderMatch.Groups[2].Value);
        }

        // Tags outside any folder section fall to the root context, without a folder.
        AddReferences(references, null, FolderElement().Replace(text, string.Empty));

        return references;
    }

    private static void AddReferences(
        List<(MappingReference Reference, string? SessionTag, string? SectionFolder)> references,
        string? folder,
        string section)
    {
        // Mapping shortcuts of the section by their own NAME; a later shortcut of the same name wins.
        var xrefs = new Dictionary<string, MappingReference>(StringComparer.Ordinal);

        // A shortcut names its target through REFOBJECTNAME, falling back to its own NAME, and its
        // folder through FOLDERNAME, falling back to the section's folder.
        foreach (Match tagMatch in ShortcutTag().Matches(section))
        {
            var tagAttributes = Attributes(tagMatch.Value);

            if (!string.Equals(tagAttributes.GetValueOrDefault(ObjectTypeAttribute),
                    MappingObjectType, StringComparison.OrdinalIgnoreCase)
                || !tagAttributes.TryGetValue(NameAttribute, out var objectName)
                || objectName.Length == 0)
            {
                continue;
            }

            var targetName = tagAttributes.GetValueOrDefault(RefObjectNameAttribute) is { Length: > 0 } refObject
                ? refObject
                : objectName;

            var pathFolder = tagAttributes.GetValueOrDefault(FolderNameAttribute) is { Length: > 0 } nameFolder
                ? nameFolder
                : folder;

            // Keys are shortcut NAMEs, which are what MAPPINGNAME values refer to. Storing a later
            // shortcut under the same key overwrites the earlier one.
            xrefs[objectName] = new MappingReference(pathFolder, targetName);
        }

        // MAPPINGNAME references resolve through a shortcut of that name, else name the mapping
        // in the section's folder.
        foreach (Match tagMatch in MappingNameTag().Matches(section))
        {
            var tagAttributes = Attributes(tagMatch.Value);
            if (!tagAttributes.TryGetValue(MappingNameAttribute, out var mappingName) || mappingName.Length == 0)
            {
                continue;
            }

            // Only a Session tag carries its NAME along.
            var session = tagMatch.Groups[1].Value.Equals("Session", StringComparison.OrdinalIgnoreCase);
            string? sessionTag = session
                ? tagAttributes.GetValueOrDefault(NameAttribute) : null;

            // Only shortcuts in the same section are consulted, so a shortcut declared in another
            // folder section does not redirect this reference.
            var reference = xrefs.GetValueOrDefault(mappingName, new MappingReference(folder, mappingName));
            references.Add((reference, sessionTag, folder));
        }
    }

    /// <summary>
    /// The name-value pairs of a tag's text (quoted values only), names upper-cased;
    /// a repeated name keeps its later value.
    /// </summary>
    private static Dictionary<string, string> Attributes(string tag)
    {
        var attributes = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (Match match in TagAttribute().Matches(tag))
        {
            attributes[match.Groups[1].Value.ToUpperInvariant()] = match.Groups[2].Value;
        }

        return attributes;
    }

    private static bool HasWorkflowSignals(InformaticaFileAnalysis entry)
        => entry.WorkflowTasks.Count > 0 || entry.HasWorkflowDeclaration;

    /// <summary>
    /// Decides whether a file is kept as a unit of its own: a file with workflow tasks or a workflow
    /// declaration always is; in a dataset without any such signal, a file holding source or target
    /// definitions is.
    /// </summary>
    private static bool IsWorkflowFile(InformaticaFileAnalysis entry, bool datasetHasWorkflowSignals)
    {
        if (HasWorkflowSignals(entry))
        {
            return true;
        }

        return !datasetHasWorkflowSignals
               && (entry.SourceDefinitions.Count > 0 || entry.TargetDefinitions.Count > 0);
    }

    private static void Route(InformaticaFileAnalysis entry, InformaticaComponent component)
    {
        switch (component.Category)
        {
            case "Folder":
                RouteFolderComponent(entry, component);
                break;

            case "Workflow":
                // A workflow-category component is a workflow task.
                entry.WorkflowTasks.Add(component);
                break;

            case "Mapping":
                AddToMapping(entry, component);
                break;

            default:
                // Other categories are not needed by the analysis.
                break;
        }
    }

    private static void RouteFolderComponent(InformaticaFileAnalysis entry, InformaticaComponent component)
    {
        switch (component.SubType)
        {
            case "Source Definition":
                entry.SourceDefinitions.Add(component);
                break;

            case "Target Definition":
                entry.TargetDefinitions.Add(component);
                break;

            case "Workflow":
                // A Folder-object Workflow component declares the workflow.
                entry.HasWorkflowDeclaration = true;
                // A Session declaration sets only HasWorkflowDeclaration. Only a Workflow
                // declaration stops the inventory kind from overriding the file's own kind.
                entry.DeclaresWorkflow = true;
                break;

            case "Session":
                // A Folder-object Session component marks the file as holding a workflow.
                entry.HasWorkflowDeclaration = true;
                break;

            default:
                // Other folder subtypes are not needed by the analysis.
                break;
        }
    }

    private static void AddToMapping(InformaticaFileAnalysis entry, InformaticaComponent component)
    {
        if (MappingPathOf(component) is not { } path)
        {
            // A mapping component whose name is too short to place in a mapping is kept as a task
            // rather than dropped.
            entry.WorkflowTasks.Add(component);
            return;
        }

        if (!entry.Mappings.TryGetValue(path, out var mapping))
        {
            // The mapping's name is the last path segment. For "F.M" the name is "M" and the path
            // is "F.M".
            mapping = new InformaticaMappingAnalysis(path[(path.LastIndexOf('.') + 1)..], path);
            entry.Mappings[path] = mapping;
        }

        mapping.Components.Add(component);
    }

    private static List<TValue> GetOrAdd<TValue>(Dictionary<string, List<TValue>> map, string key)
    {
        if (!map.TryGetValue(key, out var list))
        {
            list = [];
            map[key] = list;
        }

        return list;
    }

    /// <summary>
    /// The lookbehind rejects a self-closing &lt;FOLDER .../&gt; as an opening tag. Sections are
    /// matched lazily and do not nest, so an inner &lt;/FOLDER&gt; ends the section early.
    /// </summary>
    [GeneratedRegex(@"<FOLDER\b([^>]*?)(?<!/)>(.*?)</FOLDER\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline)]
    private static partial Regex FolderElement();

    [GeneratedRegex(@"<SHORTCUT\b[^>]*>", RegexOptions.IgnoreCase)]
    private static partial Regex ShortcutTag();

    /// <summary>
    /// Group 1 captures the element name, which AddReferences compares against "Session". Any
    /// element carrying a MAPPINGNAME attribute matches, whatever its tag.
    /// </summary>
    [GeneratedRegex(@"<([A-Za-z_][\w.-]*)\b[^>]*\bMAPPINGNAME\s*=[^>]*>", RegexOptions.IgnoreCase)]
    private static partial Regex MappingNameTag();

    /// <summary>
    /// Only double-quoted values are captured. Single-quoted or unquoted attributes are ignored, so
    /// such a tag reads as if the attribute were absent.
    /// </summary>
    [GeneratedRegex(@"\b([A-Za-z_][\w]*)\s*=\s*""([^""]*)""")]
    private static partial Regex TagAttribute();

    /// <summary>
    /// A mapping reference inside a workflow's export XML, scoped to a folder, or unscoped
    /// when <see cref="Folder"/> is <c>null</c>. Ordered by name, then folder.
    /// </summary>
    private readonly record struct MappingReference(string? Folder, string Name) : IComparable<MappingReference>
    {
        public int CompareTo(MappingReference other)
        {
            var byName = string.CompareOrdinal(Name, other.Name);
            // Ordinal comparison orders a null folder before any string, so the unscoped form of a
            // name sorts first.
            return byName == 0 ? string.CompareOrdinal(Folder, other.Folder) : byName;
        }
    }
}
