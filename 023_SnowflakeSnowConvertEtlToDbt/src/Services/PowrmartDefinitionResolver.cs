/*
 * Resolves pipeline instance elements to their transformation, source or target definitions. It
 * searches the prebuilt index for the current folder first and the shared folders after that. Each
 * public method derives a lookup name from the instance, and most pass it through the folder's
 * shortcut resolution, which can rename it and restrict the shared search to one folder.
 * Transformation full names are always prefixed with the current folder name, even when the
 * definition comes from a shared folder. Targets fall back further to a search service built from
 * the same container, folder and shared folders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public class PowrmartDefinitionResolver : IPowrmartDefinitionResolver
{
    private readonly InfPcFolder folder;
    private readonly IReadOnlyList<InformaticaSharedFolderContents> sharedFolders;
    private readonly IPowrmartDefinitionIndex index;
    private readonly ITransformationSearchService transformationSearchService;
    /// <summary>
    /// Read once. It prefixes every full name returned by TryGetTransformationDefinition and is the
    /// local folder when matching a source shortcut's folder.
    /// </summary>
    private readonly string currentFolderName;

    public PowrmartDefinitionResolver(
        IInfPcPipelineContainer pipelineContainer,
        InfPcFolder folder,
        IReadOnlyList<InformaticaSharedFolderContents> sharedFolders,
        IPowrmartDefinitionIndex index)
    {
        this.folder = folder;
        this.sharedFolders = sharedFolders;
        this.index = index;
        // Only GetTargetDefinition uses this service, as its last fallback.
        this.transformationSearchService =
            new Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization.TransformationSearchService(
                pipelineContainer,
                folder,
                sharedFolders);
        this.currentFolderName = folder.Name.Value.AsString();
    }

    /// <summary>
    /// A reusable instance tries the folder table first, so a folder definition wins over a
    /// container-local one with the same name. Otherwise the combined index is used, and shared
    /// folders come last. With PowrmartDefinitionIndex, folder F, container M and container
    /// transformation LKP, a non-reusable instance yields "F.M.LKP".
    /// </summary>
    public bool TryGetTransformationDefinition(
        InfPcInstanceElement instance,
        [NotNullWhen(true)] out InfPcTransformation? definition,
        [NotNullWhen(true)] out string? fullName)
    {
        definition = null;
        fullName = null;
        var instanceName = GetInstanceName(instance);
        if (instanceName is null)
        {
            return false;
        }

        if (IsReusableInstance(instance) && index.FolderTransformations.TryGetValue(instanceName, out var folderTransformation))
        {
            definition = folderTransformation.Definition;
            fullName = currentFolderName + "." + folderTransformation.FullName;
            // A reusable lookup may also have a container-local copy. That copy replaces the
            // folder definition only when IsCarryAugmentedLocalCopy accepts it.
            if (IsLookupInstance(instance)
                && index.Transformations.TryGetValue(instanceName, out var localTransformation)
                && IsCarryAugmentedLocalCopy(definition, localTransformation.Definition))
            {
                // The local copy is the only artifact that defines the generated
                // __RETURN_PORT__/constant fields, so downstream members that reference
                // them must resolve against it.
                definition = localTransformation.Definition;
                fullName = currentFolderName + "." + localTransformation.FullName;
            }

            return true;
        }

        if (index.Transformations.TryGetValue(instanceName, out var transformation))
        {
            definition = transformation.Definition;
            fullName = currentFolderName + "." + transformation.FullName;
            return true;
        }

        // This path runs whatever the reusable flag says. The full name uses the definition's own
        // name rather than the instance name, still under the current folder, and the declaring
        // folder is discarded.
        TryFindInSharedFolders(instanceName, out definition, out var _);

        if (definition is not null)
        {
            fullName = currentFolderName + "." + InfPcExtensionUtils.GetName(definition);
        }

        return definition is not null;
    }

    /// <summary>
    /// Gives the folder and name where a transformation is declared outside this folder. A matching
    /// transformation shortcut with a non-blank folder wins. A name present in the local index
    /// returns null, as does a name found nowhere.
    /// </summary>
    public ReusableTransformationKey? GetDeclaringOrigin(InfPcInstanceElement instance)
    {
        var instanceName = GetInstanceName(instance);
        if (instanceName is null)
        {
            return null;
        }

        var (resolvedName, shortcutFolderName) = ResolveShortcutName(instanceName, InfPcShortcutResolver.IsTransformationShortcut);
        if (!string.IsNullOrWhiteSpace(shortcutFolderName))
        {
            return new ReusableTransformationKey(shortcutFolderName, resolvedName);
        }

        // This check uses the unresolved instance name and runs before the shared search, so a
        // local definition shadows a shared one with the same name.
        if (index.Transformations.ContainsKey(instanceName))
        {
            return null;
        }

        if (TryFindInSharedFolders(instanceName, out var sharedDefinition, out var declaringFolderName))
        {
            return new ReusableTransformationKey(declaringFolderName, InfPcExtensionUtils.GetName(sharedDefinition));
        }

        return null;
    }

    /// <summary>
    /// Order: the folder's targets under the shortcut-resolved name, then shared folders, then the
    /// search service with the original instance name. The local table is consulted even when the
    /// shortcut names another folder.
    /// </summary>
    public InfPcTarget? GetTargetDefinition(InfPcInstanceElement instance)
    {
        var instanceName = GetInstanceName(instance);
        if (instanceName is null)
        {
            return null;
        }

        var (resolvedName, shortcutFolderName) = ResolveShortcutName(instanceName, InfPcShortcutResolver.IsTargetShortcut);

        if (index.Targets.TryGetValue(resolvedName, out var target))
        {
            return target;
        }

        // With a shortcut folder, only shared folders whose name matches it ignoring case are
        // searched. Without one, the first shared folder in list order that has the name wins.
        var sharedTarget = sharedFolders
            .Where(shared => shortcutFolderName is null ||
                InfPcExtensionUtils.GetName(shared.Element.Name).Equals(shortcutFolderName, StringComparison.OrdinalIgnoreCase))
            .Select(shared => shared.TargetLookup.GetValueOrDefault(resolvedName))
            .FirstOrDefault(target => target is not null);

        if (sharedTarget is not null)
        {
            return sharedTarget;
        }

        return transformationSearchService.TryFindTransformation(
                instanceName,
                PipelineElementSearchScope.TargetsOnly)
            as InfPcTarget;
    }

    /// <summary>
    /// owningFolderName reports which folder supplied the source: the current folder or a shared
    /// folder.
    /// </summary>
    public bool TryGetSourceDefinition(
        InfPcInstanceElement instance,
        [NotNullWhen(true)] out InfPcSourceElement? definition,
        [NotNullWhen(true)] out string? owningFolderName)
    {
        definition = null;
        owningFolderName = null;

        var instanceName = GetInstanceName(instance);
        if (instanceName is null)
        {
            return false;
        }

        var (resolvedName, shortcutFolderName) = ResolveShortcutName(instanceName, InfPcShortcutResolver.IsSourceShortcut);

        definition = index.Sources.GetValueOrDefault(resolvedName);
        if (definition is not null)
        {
            // A local source counts only when there is no shortcut folder or the shortcut names
            // the current folder ignoring case. Otherwise the search continues in shared folders.
            if (string.IsNullOrWhiteSpace(shortcutFolderName) ||
                currentFolderName.Equals(shortcutFolderName, StringComparison.OrdinalIgnoreCase))
            {
                owningFolderName = currentFolderName;
                return true;
            }
        }

        foreach (var shared in sharedFolders)
        {
            var sharedFolderName = InfPcExtensionUtils.GetName(shared.Element.Name);
            if (shortcutFolderName is not null &&
                !sharedFolderName.Equals(shortcutFolderName, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            definition = shared.SourceLookup.GetValueOrDefault(resolvedName);
            if (definition is not null)
            {
                owningFolderName = sharedFolderName;
                return true;
            }
        }

        // Cleared so a local source rejected by the folder check is not handed back alongside
        // false.
        definition = null;
        return false;
    }

    /// <summary>
    /// Resolves any shortcut except source and target ones. It then returns the first shared folder
    /// in list order whose transformation table holds the resolved name, limited to the shortcut's
    /// folder when there is one.
    /// </summary>
    private bool TryFindInSharedFolders(
        string transformationName,
        [NotNullWhen(true)] out InfPcTransformation? definition,
        [NotNullWhen(true)] out string? declaringFolderName)
    {
        definition = null;
        declaringFolderName = null;

        var (resolvedName, shortcutFolderName) = ResolveShortcutName(
            transformationName,
            shortcut => !InfPcShortcutResolver.IsTargetOrSourceShortcut(shortcut));

        foreach (var shared in sharedFolders)
        {
            if (shortcutFolderName is not null &&
                !InfPcExtensionUtils.GetName(shared.Element.Name).Equals(shortcutFolderName, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            definition = shared.TransformationLookup.GetValueOrDefault(resolvedName);
            if (definition is not null)
            {
                declaringFolderName = InfPcExtensionUtils.GetName(shared.Element.Name);
                return true;
            }
        }
        return false;
    }

    private static string? GetInstanceName(InfPcInstanceElement instance)
    {
        // Prefers the instance's TransformationName and falls back to its Name when the former is
        // absent. The result can still be null, and callers treat that as not found.
        return instance.TransformationName.Value?.Value.AsString() ?? instance.Name.Value.AsString();
    }

    private static bool IsReusableInstance(InfPcInstanceElement instance)
    {
        // Compared with "YES" ignoring case. A missing attribute counts as not reusable.
        return instance.Reusable.Value?.Value.AsString()?.Equals("YES", StringComparison.OrdinalIgnoreCase) == true;
    }

    private static bool IsLookupInstance(InfPcInstanceElement instance)
    {
        // Only the "Lookup Procedure" type, ignoring case, counts as a lookup, and a missing type
        // does not.
        return string.Equals(instance.TransformationType.Value?.Value.AsString(), "Lookup Procedure", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Example: folder fields {A, B} against local fields {A, B, X__R} give true. Local fields {A,
    /// B, HELPER} give false because no extra name has "__". Identical sets or empty folder fields
    /// also give false.
    /// </summary>
    private static bool IsCarryAugmentedLocalCopy(InfPcTransformation folderDefinition, InfPcTransformation localDefinition)
    {
        var folderFields = FieldNameSet(folderDefinition);
        var localFields = FieldNameSet(localDefinition);

        if (folderFields.Count == 0 || !folderFields.IsProperSubsetOf(localFields))
        {
            return false;
        }

        // SnowConvert's augmentation adds the __RETURN_PORT__ carry fields; hand-added helper
        // fields have no '__' segment. Requiring it keeps the check from masking an unrelated
        // definition mismatch for a lookup that happens to expose a superset of fields.
        localFields.ExceptWith(folderFields);
        return localFields.Any(name => name.Contains("__", StringComparison.Ordinal));
    }

    /// <summary>
    /// Case-insensitive set, so names differing only in case count once. Null or empty names are
    /// dropped.
    /// </summary>
    private static HashSet<string> FieldNameSet(InfPcTransformation transformation)
    {
        return transformation.TransformFields
            .Select(field => field.Name.Value.AsString())
            .Where(name => !string.IsNullOrEmpty(name))
            .Select(name => name!)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the resolver's Definition as the lookup name, with the matched shortcut's folder
    /// name. The folder is null when the resolver reports no shortcut, and callers then search
    /// every shared folder.
    /// </summary>
    private (string ResolvedName, string? ShortcutFolderName) ResolveShortcutName(
        string name,
        Func<InfPcShortcut, bool> filter)
    {
        var shortcut = InfPcShortcutResolver.Resolve(folder, name, filter);
        var requiredFolderName = shortcut.Shortcut is null
            ? null
            : InfPcExtensionUtils.GetName(shortcut.Shortcut.FolderName);
        return (shortcut.Definition, requiredFolderName);
    }
}
