/*
 * Records the parts of each mapping in the code-unit inventory, one visited instance at a time,
 * using the current folder and mapping from the context; both must already be set or the instance
 * is ignored. Instances that are not mapplets are recorded as transformation parts under a
 * formatted id. Mapplet instances are resolved in three steps: a mapplet defined in the same
 * folder, then a mapplet shortcut that points to a different folder, then a fallback that records
 * the raw name against the current folder and logs a warning. The mapplet and shortcut lookups
 * come from a per-folder index, which is built on the first mapplet instance seen in that folder
 * and then reused.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

/// <summary>
/// Visits every <c>Instance</c> element inside a mapping. Instances whose <c>TransformationType</c>
/// reads <c>Mapplet</c> register a mapping-to-mapplet reference in the inventory; every other instance
/// is registered as a transformation part of the mapping.
/// For a mapplet instance the collector resolves the actual mapplet definition inside the current folder:
/// a local <c>&lt;MAPPLET&gt;</c> is checked first (folder-scoped name match); if the reference names a
/// folder-level mapplet shortcut pointing to another folder, it resolves to the shortcut's
/// <c>REFOBJECTNAME</c> in that folder. Otherwise the reference is recorded against the current folder
/// and a warning is logged.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public class InfPcMappingInstanceCollector : EtlPreConversionAssessmentDelegate<
    InfPcInstanceElement, InfPcPreConversionAssessmentContext>
{
    private readonly IInfPcCodeUnitInventory _inventory;
    private readonly IMigrationDataService _migrationDataService;
    private readonly ILogger? _logger;
    /// <summary>
    /// The cache is keyed by the folder object itself and does not keep that folder alive, so each
    /// folder instance gets its own index for as long as the folder lives.
    /// </summary>
    private readonly ConditionalWeakTable<InfPcFolder, FolderMappletIndex> _folderIndexes = new();

    /// <summary>
    /// The logger import allows a default, so the collector can be composed without a logger; the
    /// unresolved-mapplet warning is then skipped.
    /// </summary>
    [ImportingConstructor]
    public InfPcMappingInstanceCollector(
        IInfPcCodeUnitInventory inventory,
        IMigrationDataService migrationDataService,
        [Import(AllowDefault = true)] ILogger? logger = null)
    {
        _inventory = inventory;
        _migrationDataService = migrationDataService;
        _logger = logger;
    }

    protected override void Visit(InfPcInstanceElement node, InfPcPreConversionAssessmentContext ctx)
    {
        if (ctx.CurrentFolder is null || ctx.CurrentMapping is null)
        {
            return;
        }

        // When the transformation type is missing, this equality is false, so the instance goes to
        // RecordTransformationPart, which then drops it because of the blank type.
        if (!"Mapplet".Equals(node.TransformationType.Value?.Value.AsString(), StringComparison.OrdinalIgnoreCase))
        {
            RecordTransformationPart(node, ctx);
            return;
        }

        var folderName = ctx.CurrentFolder.Name.Value?.AsString();
        var mappingName = ctx.CurrentMapping.Name.Value?.AsString();
        var mappletName = node.TransformationName.Value?.Value.AsString(); // NOT Name; that's the (possibly "Lkp_"-aliased) instance name
        if (string.IsNullOrWhiteSpace(folderName) || string.IsNullOrWhiteSpace(mappingName) || string.IsNullOrWhiteSpace(mappletName))
        {
            return;
        }

        var relativePath = Path.GetRelativePath(
            _migrationDataService.EtlInputPath ?? _migrationDataService.InputPath,
            ctx.ParentFilePath);

        // The static factory captures nothing and runs only when this folder has no cache entry
        // yet.
        var folderIndex = _folderIndexes.GetValue(ctx.CurrentFolder, static folder => FolderMappletIndex.Build(folder));
        // The lookup key is formatted with the same name formatter used to build the index, so a
        // reference and a definition match after formatting, and the dictionary ignores case.
        if (folderIndex.Mapplets.TryGetValue(InfPcNameUtilities.GetFormattedFullNameForDdl(mappletName), out var localMapplet))
        {
            // The mapplet's own declared name is recorded rather than the reference text. The
            // reference is used only if the declared name is null.
            var referencedMappletName = localMapplet.Name.Value.AsString() ?? mappletName;
            _inventory.AddMappingMappletRef(relativePath, referencedMappletName, folderName);
            return;
        }
        // Shortcuts are keyed by their raw name, so here the unformatted reference is used, unlike
        // the local lookup above.
        if (folderIndex.MappletShortcuts.TryGetValue(mappletName, out var mappletShortcut))
        {
            var refFolder = mappletShortcut.FolderName.GetName();
            // A shortcut with no folder, or one that points back to the current folder (ignoring
            // case), counts as unresolved and falls through to the fallback below.
            if (!string.IsNullOrEmpty(refFolder) && !StringComparer.OrdinalIgnoreCase.Equals(refFolder, folderName))
            {
                _inventory.AddMappingMappletRef(relativePath, mappletShortcut.RefObjectName.GetName(), refFolder);
                return;
            }
        }
        // In the fallback, the reference is still recorded, using the raw name and the current
        // folder, so the mapping's dependency is kept even though no definition was found.
        _inventory.AddMappingMappletRef(relativePath, mappletName, folderName);

        _logger?.LogWarning(
            "[CUR-INFPC] Mapplet '{Mapplet}' used by mapping '{Folder}.{Mapping}' has no local definition and no resolvable mapplet shortcut; its part target will be empty.",
            mappletName, folderName, mappingName);
    }

    private void RecordTransformationPart(InfPcInstanceElement node, InfPcPreConversionAssessmentContext ctx)
    {
        if (ctx.CurrentFolder is null || ctx.CurrentMapping is null)
        {
            return;
        }

        var folderName = ctx.CurrentFolder.Name.Value?.AsString();
        var mappingName = ctx.CurrentMapping.Name.Value?.AsString();
        var instanceName = node.Name.Value?.AsString();
        var transformationType = node.TransformationType.Value?.Value.AsString();
        // The id needs all four parts. If any is blank the part is not recorded, and no error is
        // raised.
        if (string.IsNullOrWhiteSpace(folderName) || string.IsNullOrWhiteSpace(mappingName)
            || string.IsNullOrWhiteSpace(instanceName) || string.IsNullOrWhiteSpace(transformationType))
        {
            return;
        }

        // The transformation id joins the folder, mapping, instance name and type, so two
        // instances with the same name in different mappings get distinct ids.
        var transformationId = InfPcNameUtilities.FormatTransformationId(folderName, mappingName, instanceName, transformationType);
        var relativePath = Path.GetRelativePath(
            _migrationDataService.EtlInputPath ?? _migrationDataService.InputPath,
            ctx.ParentFilePath);

        _inventory.AddMappingTransformationPart(relativePath, transformationId, transformationType);
    }

    /// <summary>
    /// Holds one folder's local mapplets and mapplet shortcuts, each in a dictionary that ignores
    /// case, for the three resolution steps in Visit.
    /// </summary>
    private sealed class FolderMappletIndex
    {
        public Dictionary<string, InfPcMapplet> Mapplets { get; } = new(StringComparer.OrdinalIgnoreCase);

        public Dictionary<string, InfPcShortcut> MappletShortcuts { get; } = new(StringComparer.OrdinalIgnoreCase);

        public static FolderMappletIndex Build(InfPcFolder folder)
        {
            var index = new FolderMappletIndex();

            foreach (var mapplet in folder.Mapplets)
            {
                var formattedName = InfPcNameUtilities.GetFormattedFullNameForDdl(mapplet.Name.Value.AsString() ?? string.Empty);
                // TryAdd keeps the first mapplet when two names format to the same key, ignoring
                // case. A mapplet with a null name is indexed under the formatted empty string.
                index.Mapplets.TryAdd(formattedName, mapplet);
            }

            foreach (var shortcut in folder.Shortcuts)
            {
                if (InfPcShortcutResolver.IsMappletShortcut(shortcut))
                {
                    // Only shortcuts classed as mapplet shortcuts are indexed; if two share a
                    // name, the first one wins.
                    index.MappletShortcuts.TryAdd(shortcut.Name.GetName(), shortcut);
                }
            }

            return index;
        }
    }
}
