/*
 * Resolves a pipeline element name to the transformation, target or mapplet transformation it
 * denotes by running an ordered array of lookup lambdas and returning the first non-null hit.
 * Names are first mapped through the container's instances to the transformation they reference,
 * and shared-folder and mapplet lookups follow shortcuts through InfPcShortcutResolver. The search
 * scope picks which lambda array runs. Reusable instances move the container lookup to the end of
 * that array. Results, including misses, are memoized in a dictionary that lives as long as the
 * instance and is never cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

/// <summary>
/// Service responsible for searching transformations and targets across all pipeline containers
/// and shared folders using a chain of search strategies.
/// Results are cached to avoid repeated searches across different services that use the same instance.
/// </summary>
internal sealed class TransformationSearchService : ITransformationSearchService
{
    /// <summary>
    /// Keyed by the raw requested name, suffixed with the scope unless the scope is All. It uses
    /// the default case-sensitive comparer, so "Exp" and "EXP" get separate entries even though
    /// every lookup behind them ignores case. Null values record names that were not found.
    /// </summary>
    private readonly Dictionary<string, InfPcBasePipelineElement?> transformationCache = new();

    private readonly IInfPcPipelineContainer pipelineContainer;
    private readonly InfPcFolder folder;
    private readonly IEnumerable<InformaticaSharedFolderContents> sharedFolders;

    /// <summary>
    /// Order inside each array is significant because the search stops at the first lambda that
    /// returns a non-null element.
    /// </summary>
    private readonly SearchLocation[] allStrategies;
    private readonly SearchLocation[] transformationStrategies;
    private readonly SearchLocation[] targetStrategies;

    /// <summary>
    /// Shared by the strategy label and the reordering test in TryFindTransformation, which finds
    /// the container strategy by comparing against this exact string.
    /// </summary>
    private const string ContainerTransformationsDescription = "container transformations";

    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationSearchService"/> class.
    /// </summary>
    /// <param name="pipelineContainer">The pipeline container</param>
    /// <param name="folder">The folder</param>
    /// <param name="sharedFolders">The shared folders</param>
    public TransformationSearchService(
        IInfPcPipelineContainer pipelineContainer,
        InfPcFolder folder,
        IReadOnlyList<InformaticaSharedFolderContents> sharedFolders)
    {
        ArgumentNullException.ThrowIfNull(pipelineContainer);
        ArgumentNullException.ThrowIfNull(folder);
        ArgumentNullException.ThrowIfNull(sharedFolders);

        this.pipelineContainer = pipelineContainer;
        this.folder = folder;
        this.sharedFolders = sharedFolders;

        // Full-scope order is container transformations, then current-folder transformations, then
        // targets, then mapplet transformations, then shared-folder transformations and targets,
        // then shared-folder mapplet transformations.
        allStrategies =
        [
            new(ContainerTransformationsDescription, name => FindByName(GetContainerTransformations(), name)),
            new("folder transformations", name => FindByName(this.folder.Transformations, name)),
            new("folder targets", name => FindByName(this.folder.Targets, name)),
            new("folder mapplet transformations", FindInFolderMapplets),
            new("shared folders", FindInSharedFolders),
            new("shared folder mapplet transformations", FindInSharedFolderMapplets),
        ];

        // Unlike the full scope, this skips targets and current-folder mapplets. Its shared-folder
        // lookup passes a predicate that rejects target and source shortcuts.
        transformationStrategies =
        [
            new(ContainerTransformationsDescription, name => FindByName(GetContainerTransformations(), name)),
            new("folder transformations", name => FindByName(this.folder.Transformations, name)),
            new("shared folder transformations", FindTransformationInSharedFolders),
            new("shared folder mapplet transformations", FindInSharedFolderMapplets),
        ];

        // Only targets are searched, in the current folder before the shared folders.
        targetStrategies =
        [
            new("folder targets", name => FindByName(this.folder.Targets, name)),
            new("shared folder targets", FindTargetInSharedFolders),
        ];
    }

    /// <summary>
    /// Finds a transformation or target by name across all containers.
    /// </summary>
    /// <param name="transformationName">Name to search for</param>
    /// <returns>Matching transformation or target</returns>
    /// <exception cref="InvalidOperationException">When no matching object exists</exception>
    public InfPcBasePipelineElement FindTransformation(string transformationName)
    {
        // A blank name also throws here, because TryFindTransformation returns null for it.
        return TryFindTransformation(transformationName)
               ?? throw new InvalidOperationException($"Transformation '{transformationName}' not found in any search location.");
    }

    /// <summary>
    /// Finds a transformation or target by name across all containers.
    /// </summary>
    /// <param name="transformationName">Name to search for</param>
    /// <returns>Matching transformation or target, or <see langword="null"/> if not found.</returns>
    public InfPcBasePipelineElement? TryFindTransformation([NotNullWhen(true)] string? transformationName, PipelineElementSearchScope searchScope = PipelineElementSearchScope.All)
    {
        // Blank names return before the cache, so they are never stored.
        if (string.IsNullOrWhiteSpace(transformationName))
        {
            return null;
        }

        // For example, "EXP_A" with All gives the key "EXP_A", while TargetsOnly gives
        // "EXP_A::TargetsOnly", so each scope caches its own answer.
        var key = searchScope == PipelineElementSearchScope.All
            ? transformationName
            : $"{transformationName}::{searchScope}";

        // A cached null is a valid hit and prevents a repeated full search for a missing name.
        if (transformationCache.TryGetValue(key, out var cached))
        {
            return cached;
        }

        // Any scope value without its own arm falls back to the full strategy list.
        var strategies = (searchScope switch
        {
            PipelineElementSearchScope.TransformationsOnly => transformationStrategies,
            PipelineElementSearchScope.TargetsOnly => targetStrategies,
            _ => allStrategies,
        });

        // An instance name is swapped for the name of the transformation it points at. If no
        // instance matches, or it carries no transformation name, the input is kept.
        var resolvedName = GetRealTransformationName(transformationName);

        // reusable instances search the container's own transformations last
        IEnumerable<SearchLocation> orderedStrategies = IsReusableInstance(transformationName)
            ? strategies.OrderBy(strategy => strategy.description == ContainerTransformationsDescription ? 1 : 0)
            : [.. strategies];

        // LINQ evaluates lazily, so later strategies do not run once one returns an element.
        // OrderBy is stable, so in the reusable case only the container strategy moves and the
        // rest keep their order.
        var result = orderedStrategies
            .Select(strategy => strategy.Search(resolvedName))
            .FirstOrDefault(r => r is not null);

        // Stored under the original key, not the resolved name.
        transformationCache[key] = result;
        return result;
    }

    /// <inheritdoc/>
    public InfPcTransformation? TryFindMappletTransformation(string mappletName)
    {
        if (string.IsNullOrWhiteSpace(mappletName))
        {
            return null;
        }

        // The name is tried as given first, which covers callers that pass a mapplet name
        // directly.
        var mapplet = ResolveMappletByName(mappletName);

        if (mapplet is null)
        {
            var realName = GetRealTransformationName(mappletName);
            // The retry only runs when instance resolution produced a different name. Case
            // differences alone do not count.
            if (!realName.Equals(mappletName, StringComparison.OrdinalIgnoreCase))
            {
                mapplet = ResolveMappletByName(realName);
            }
        }

        // Returns the mapplet's transformation that shares the mapplet's own name. It is null when
        // no mapplet resolved or none of its transformations has that name.
        return mapplet?.GetTransformations()
            .FirstOrDefault(t => t.Name.GetName().Equals(mapplet.Name.GetName(), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Resolves a mapplet by name, following shortcut indirection if needed.
    /// Returns <c>null</c> if no mapplet with that name exists in any searchable location.
    /// </summary>
    private InfPcMapplet? ResolveMappletByName(string name)
    {
        // No filter is passed here, so the resolver may use any kind of shortcut.
        var (actualName, shortcut) = ResolveActualName(name);

        if (shortcut is not null)
        {
            var folderName = shortcut.FolderName.GetName();

            // A shortcut can point back to the current folder, in which case its mapplets are
            // searched rather than a shared folder's.
            if (folder.Name.GetName().Equals(folderName, StringComparison.OrdinalIgnoreCase))
            {
                return folder.Mapplets.FirstOrDefault(m => m.Name.GetName()
                    .Equals(actualName, StringComparison.OrdinalIgnoreCase));
            }

            // The first shared folder whose name matches the shortcut's folder is used. If none
            // matches, the result is null without any fallback scan.
            var sharedFolder = sharedFolders
                .FirstOrDefault(sf => sf.Element.Name.GetName()
                    .Equals(folderName, StringComparison.OrdinalIgnoreCase));

            return sharedFolder?.MappletLookup.GetValueOrDefault(actualName);
        }

        // Without a shortcut, current-folder mapplets take precedence. After them, every shared
        // folder's mapplets are scanned in list order.
        return folder.Mapplets.FirstOrDefault(m => m.Name.GetName()
                   .Equals(actualName, StringComparison.OrdinalIgnoreCase))
               ?? sharedFolders
                   .SelectMany(sf => sf.MappletLookup.Values)
                   .FirstOrDefault(m => m.Name.GetName()
                       .Equals(actualName, StringComparison.OrdinalIgnoreCase));
    }

    #region Search Strategy Methods

    /// <summary>
    /// Uses the combined lookup, so within each folder a transformation wins over a target with the
    /// same name.
    /// </summary>
    private InfPcBasePipelineElement? FindInSharedFolders(string transformationName)
    {
        return FindInSharedFoldersCore(
            transformationName,
            TryGetFromFolder);
    }

    private InfPcBasePipelineElement? FindTransformationInSharedFolders(string transformationName)
    {
        return FindInSharedFoldersCore(
            transformationName,
            TryGetTransformationFromFolder,
            s => !InfPcShortcutResolver.IsTargetOrSourceShortcut(s));
    }

    private InfPcBasePipelineElement? FindTargetInSharedFolders(string transformationName)
    {
        return FindInSharedFoldersCore(
            transformationName,
            TryGetTargetFromFolder,
            InfPcShortcutResolver.IsTargetShortcut);
    }

    /// <summary>
    /// Core method to find objects across shared folders using a provided lookup function.
    /// </summary>
    private InfPcBasePipelineElement? FindInSharedFoldersCore(
        string transformationName,
        Func<InformaticaSharedFolderContents, string, InfPcBasePipelineElement?> lookupFunc,
        Func<InfPcShortcut, bool>? shortcutFilter = null)
    {
        // actualName is the referenced object's name when a shortcut applies, and otherwise the
        // name passed in.
        var (actualName, shortcut) = ResolveActualName(transformationName, shortcutFilter);

        // Every shared folder is queried, not just the first hit. The null-forgiving operator is
        // valid because pairs with null objects are filtered out first.
        var matches = sharedFolders
            .Select(f => (Folder: f, Object: lookupFunc(f, actualName)))
            .Where(pair => pair.Object is not null)
            .ToDictionary(pair => pair.Folder, pair => pair.Object)!;

        // With no match the result is null, and without a shortcut it is the first match in folder
        // order. With a shortcut, the folder and object names must both agree, so matches in other
        // folders can still yield null.
        return matches.Count switch
        {
            0 => null,
            _ when shortcut is null => matches.Values.First(),
            _ => FindMatchingSharedFolderObject(matches, shortcut),
        };
    }

    /// <summary>
    /// Flattens all current-folder mapplets, so the first mapplet in folder order holding the name
    /// wins.
    /// </summary>
    private InfPcBasePipelineElement? FindInFolderMapplets(string transformationName)
        => FindByName(folder.Mapplets.SelectMany(m => m.GetTransformations()), transformationName);

    private InfPcBasePipelineElement? FindInSharedFolderMapplets(string transformationName)
        => FindByName(sharedFolders
            .SelectMany(sf => sf.MappletLookup.Values)
            .SelectMany(m => m.GetTransformations()), transformationName);

    #endregion

    #region Helper Methods

    /// <summary>
    /// Resolves the actual name by following shortcut indirection.
    /// </summary>
    private (string actualName, InfPcShortcut? shortcut) ResolveActualName(
        string transformationName,
        Func<InfPcShortcut, bool>? shortcutFilter = null)
        => InfPcShortcutResolver.Resolve(folder, transformationName, shortcutFilter);

    private static InfPcBasePipelineElement? TryGetFromFolder(InformaticaSharedFolderContents folder, string objectName)
    {
        // Transformations are checked before targets.
        if (folder.TransformationLookup.GetValueOrDefault(objectName) is { } transformation)
        {
            return transformation;
        }

        if (folder.TargetLookup.GetValueOrDefault(objectName) is { } target)
        {
            return target;
        }

        return null;
    }

    private static InfPcBasePipelineElement? TryGetTransformationFromFolder(
        InformaticaSharedFolderContents folder, string objectName)
    {
        return folder.TransformationLookup.GetValueOrDefault(objectName);
    }

    private static InfPcBasePipelineElement? TryGetTargetFromFolder(
        InformaticaSharedFolderContents folder, string objectName)
    {
        return folder.TargetLookup.GetValueOrDefault(objectName);
    }

    /// <summary>
    /// When multiple shared folders have matching objects, try to find the exact match
    /// using the folder and object names from the shortcut.
    /// </summary>
    private static InfPcBasePipelineElement? FindMatchingSharedFolderObject(
        Dictionary<InformaticaSharedFolderContents, InfPcBasePipelineElement?> matches,
        InfPcShortcut shortcut)
    {
        // The shortcut supplies the folder it points into and the name of the object it
        // references.
        var folderName = shortcut.FolderName.GetName();
        var objectName = shortcut.RefObjectName.Value.AsString();

        return matches
            .Where(match => IsExactMatch(match, folderName, objectName))
            .Select(match => match.Value)
            .FirstOrDefault();
    }

    private static bool IsExactMatch(
        KeyValuePair<InformaticaSharedFolderContents, InfPcBasePipelineElement?> match,
        string folderName,
        string objectName)
    {
        // Value is non-null here because FindInSharedFoldersCore drops null lookups before
        // building the dictionary.
        return match.Key.Element.Name.GetName().Equals(folderName, StringComparison.OrdinalIgnoreCase) &&
               match.Value!.Name.GetName().Equals(objectName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Matches ignore case. When names repeat, the collection's order decides which element is
    /// returned.
    /// </summary>
    private static T? FindByName<T>(IEnumerable<T> collection, string name)
        where T : InfPcBasePipelineElement
    {
        return collection.FirstOrDefault(item =>
            item.Name.GetName().Equals(name, StringComparison.OrdinalIgnoreCase));
    }

    private string GetRealTransformationName(string transformationName)
    {
        // The instance lookup ignores case. Only the first matching instance is used.
        return pipelineContainer
            .GetInstances()
            .FirstOrDefault(i => i.Name.GetName().Equals(transformationName, StringComparison.OrdinalIgnoreCase))
            ?.TransformationName.Value?.GetName() ?? transformationName;
    }
    private bool IsReusableInstance(string transformationName)
    {
        var instance = pipelineContainer
            .GetInstances()
            .FirstOrDefault(i => i.Name.GetName().Equals(transformationName, StringComparison.OrdinalIgnoreCase));

        if (instance is null)
        {
            return false;
        }

        // Only a Reusable value equal to "YES", ignoring case, counts. A missing attribute or
        // value gives false.
        return instance.Reusable.Value?.Value?.AsString()?.Equals("YES", StringComparison.OrdinalIgnoreCase) == true;
    }

    private IEnumerable<InfPcTransformation> GetContainerTransformations()
    {
        // Called each time the container strategy runs, so the container's transformations are
        // re-read and copied on every uncached search.
        return pipelineContainer.GetTransformations().ToList();
    }

    #endregion
}
