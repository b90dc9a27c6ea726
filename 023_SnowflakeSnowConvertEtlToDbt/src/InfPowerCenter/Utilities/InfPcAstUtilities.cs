using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;

/// <summary>
/// Utilities for navigating and searching the InfPc AST.
/// </summary>
public static class InfPcAstUtilities
{
    /// <summary>
    /// Check whether a task instance is disabled (IsEnabled = NO).
    /// Disabled tasks should be skipped during conversion.
    /// </summary>
    public static bool IsDisabled(this InfPcTaskInstance taskInstance)
    {
        // Only a value of NO, trimmed and in any case, disables the task; a missing or empty
        // IsEnabled leaves it enabled.
        return string.Equals(
            taskInstance.IsEnabled.Value?.Value?.AsString()?.Trim(),
            "NO",
            StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds a lookup table mapping mapping-local instance names of Source / Target definitions
    /// to their effective transformation names.
    ///
    /// <para>
    /// Mapping-level expressions reference fields using the mapping-local INSTANCE NAME, while the
    /// declaring folder's <c>SOURCE</c> / <c>TARGET</c> element is addressed by its transformation name.
    /// This lookup lets scope-identifier resolution fall back to the referenced definition when no
    /// exact local hit can be made.
    /// </para>
    /// </summary>
    /// <param name="instances">Mapping-local instances (SOURCE / TARGET / TRANSFORMATION).</param>
    /// <returns>Dictionary keyed by mapping-local instance name → effective transformation name.</returns>
    public static IReadOnlyDictionary<string, string> BuildInstanceTableNameLookup(
        IEnumerable<InfPcInstanceElement>? instances)
    {
        var lookup = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        if (instances is null)
        {
            return lookup;
        }

        foreach (var instance in instances)
        {
            var kind = instance.Type.Value?.Value.AsString();
            // Only SOURCE and TARGET instances are mapped; transformation instances are skipped
            // because their fields are addressed by the instance name itself.
            if (!string.Equals(kind, "SOURCE", StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(kind, "TARGET", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var instanceName = instance.GetName();
            var effectiveName = instance.TransformationName.Value?.Value.AsString();

            if (string.IsNullOrEmpty(instanceName) || string.IsNullOrEmpty(effectiveName))
            {
                continue;
            }

            // TryAdd keeps the first instance for a name that repeats case-insensitively instead
            // of throwing.
            lookup.TryAdd(instanceName, effectiveName);
        }

        return lookup;
    }

    /// <summary>
    /// Builds a case-insensitive, name-keyed dictionary of unconnected lookups declared in
    /// the DAG's transformation collection. This dictionary is what lets the expression
    /// converter recognize <c>:LKP.&lt;name&gt;(...)</c> call forms as calls to the unconnected
    /// lookup rather than as user-field dereferences.
    /// </summary>
    /// <param name="dag">The fully processed mapping DAG.</param>
    /// <returns>Dictionary keyed by lookup name → lookup instance.</returns>
    public static Dictionary<string, Models.InformaticaSpecific.InfPcUnconnectedLookup> BuildUnconnectedLookupByName(
        Snowflake.SnowConvert.EtlToDbt.Dag.DagPipeline<Models.Transformation> dag)
    {
        // Grouping before ToDictionary keeps the first of any lookups whose names differ only by
        // case, where ToDictionary alone would throw on the duplicate key.
        return dag.Nodes
            .Select(node => node.Element)
            .OfType<Models.InformaticaSpecific.InfPcUnconnectedLookup>()
            .GroupBy(lookup => lookup.Name, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(
                group => group.Key,
                group => group.First(),
                StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Check whether an instance element is a Mapplet reference.
    /// </summary>
    public static bool IsMapplet(InfPcInstanceElement instance)
    {
        return string.Equals(
            instance.TransformationType.Value?.Value.AsString()?.Trim(),
            "Mapplet",
            StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Find a mapplet by name within a single folder.
    /// </summary>
    /// <param name="folder">The folder to search in.</param>
    /// <param name="name">The mapplet name to find.</param>
    /// <returns>The mapplet, or null if not found.</returns>
    public static InfPcMapplet? FindMappletByName(InfPcFolder folder, string name)
    {
        return folder.Mapplets
            .FirstOrDefault(mp => string.Equals(
                mp.Name.Value.AsString()?.Trim(),
                name,
                StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Find a mapping by name within a single folder. Case-insensitive; returns
    /// the first match or null when no such mapping exists.
    /// </summary>
    public static InfPcMapping? FindMappingByName(InfPcFolder folder, string name)
    {
        // A null folder or mappings collection yields null, matching the no-match result.
        if (folder?.Mappings is null)
        {
            return null;
        }

        return folder.Mappings
            .FirstOrDefault(m => string.Equals(
                m.Name.Value.AsString()?.Trim(),
                name,
                StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Find a mapplet by name, searching the consuming folder first and then following
    /// Mapplet-type shortcuts into the target folder.
    /// </summary>
    /// <remarks>
    /// A mapplet shortcut typically points at a definition held in a different folder.
    /// The shortcut is resolved to the referenced name and folder, and the mapplet is then
    /// looked up by that name inside the target folder.
    /// </remarks>
    /// <returns>
    /// The resolved mapplet plus the effective name. When no shortcut can be resolved
    /// the returned tuple is <c>(null, name)</c>.
    /// </returns>
    public static (InfPcMapplet? Mapplet, string EffectiveName) FindMappletByName(
        System.Collections.Generic.IEnumerable<InfPcFolder> allFolders,
        InfPcFolder consumingFolder,
        string name)
    {
        var inFolder = FindMappletByName(consumingFolder, name);
        if (inFolder is not null)
        {
            return (inFolder, name);
        }

        // The folder name returned by the resolver is the referenced object name used for the
        // lookup inside the target folder, while the shortcut's FolderName selects that folder.
        var (targetFolderName, shortcut) = Utils.InfPcShortcutResolver.Resolve(
            consumingFolder,
            name,
            s => string.Equals(
                s.ObjectType.GetName(),
                MappletObjectType,
                StringComparison.OrdinalIgnoreCase));

        if (shortcut is null)
        {
            return (null, name);
        }

        var targetFolderNameClean = shortcut.FolderName.GetName();
        var targetFolder = allFolders.FirstOrDefault(f =>
            string.Equals(
                f.Name.GetName(),
                targetFolderNameClean,
                StringComparison.OrdinalIgnoreCase));

        // When the shortcut points at a folder that is not loaded, the referenced name is still
        // returned so callers can report what was expected.
        if (targetFolder is null)
        {
            return (null, targetFolderName);
        }

        // A null mapplet can be returned here alongside the referenced name if the target folder
        // lacks it.
        return (FindMappletByName(targetFolder, targetFolderName), targetFolderName);
    }

    /// <summary>
    /// Find a transformation (reusable one declared as a top-level
    /// <c>&lt;TRANSFORMATION&gt;</c> child of <c>&lt;FOLDER&gt;</c>, outside any
    /// <c>&lt;MAPPING&gt;</c> or <c>&lt;MAPPLET&gt;</c>) by name within a single folder.
    /// </summary>
    /// <remarks>
    /// This helper is the folder-scoped analogue of <see cref="FindMappletByName(InfPcFolder, string)"/>.
    /// </remarks>
    public static InfPcTransformation? FindTransformationByName(InfPcFolder folder, string name)
    {
        if (folder?.Transformations is null)
        {
            return null;
        }

        return folder.Transformations.FirstOrDefault(t => string.Equals(
            t.Name.Value.AsString()?.Trim(),
            name,
            StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Find a reusable transformation by name, searching the consuming folder first and then
    /// following <c>Transformation</c>-type shortcuts into the target folder.
    /// </summary>
    /// <returns>
    /// The resolved transformation plus the effective name. Returns <c>(null, name)</c> when no
    /// shortcut resolves.
    /// </returns>
    public static (InfPcTransformation? Transformation, string EffectiveName) FindReusableTransformationByName(
        System.Collections.Generic.IEnumerable<InfPcFolder> allFolders,
        InfPcFolder consumingFolder,
        string name)
    {
        var inFolder = FindTransformationByName(consumingFolder, name);
        if (inFolder is not null)
        {
            return (inFolder, name);
        }

        // Only Transformation-type shortcuts are considered, so a mapplet or source shortcut with
        // the same name is never followed here.
        var (targetFolderName, shortcut) = Utils.InfPcShortcutResolver.Resolve(
            consumingFolder,
            name,
            Utils.InfPcShortcutResolver.IsTransformationShortcut);

        if (shortcut is null)
        {
            return (null, name);
        }

        var targetFolderNameClean = shortcut.FolderName.GetName();
        var targetFolder = allFolders.FirstOrDefault(f =>
            string.Equals(
                f.Name.GetName(),
                targetFolderNameClean,
                StringComparison.OrdinalIgnoreCase));

        // As with mapplets, a missing target folder still returns the referenced name with a null
        // transformation.
        if (targetFolder is null)
        {
            return (null, targetFolderName);
        }

        return (FindTransformationByName(targetFolder, targetFolderName), targetFolderName);
    }

    /// <summary>
    /// Extract the ordered list of target instance names from a mapping's TARGETLOADORDER section.
    /// </summary>
    /// <param name="mapping">The mapping to extract target loadorder from.</param>
    /// <returns>
    /// Target instance names in execution order, or empty list if fewer than 2 targets exist
    /// (single-target mappings are assumed to have no ordering intent).
    /// </returns>
    public static IReadOnlyList<string> ExtractOrderedTargetInstanceNames(InfPcMapping mapping)
    {
        var loadOrders = mapping.TargetLoadOrders;
        if (loadOrders is null)
        {
            return [];
        }

        var entries = loadOrders
            .Select(entry => {
                var instanceName = entry.TargetInstance.Value.AsString();
                return new
                {
                    TargetInstance = instanceName,
                    Order = ParseTargetLoadOrder(entry.Order.Value?.Value.AsString())
                };
            })
            .Where(entry => !string.IsNullOrEmpty(entry.TargetInstance))
            .OrderBy(entry => entry.Order)
            .Select(entry => entry.TargetInstance)
            .ToList();

        // Only include if there are multiple targets to order
        return entries.Count >= 2 ? entries : [];
    }

    /// <summary>
    /// Extracts the ordered list of target instance names, one per distinct target table,
    /// that drive the target load order.
    ///
    /// <para>
    /// <c>TARGETLOADORDER</c> expresses a total order over the mapping's target
    /// <i>transformation instances</i>. Two instances that declare the <i>same</i> target
    /// definition end up in one model, so this helper resolves each ordered instance name to
    /// its underlying target definition name and keeps only the first instance seen for each
    /// distinct table, preserving the order.
    /// </para>
    /// </summary>
    /// <param name="mapping">The mapping whose <c>TARGETLOADORDER</c> to project.</param>
    /// <param name="onUnresolved">
    /// Optional callback fired when an ordered instance name has no matching <c>TARGET</c>
    /// definition.
    /// </param>
    /// <returns>
    /// Instance names, one per distinct target table, in execution order, or an empty list if
    /// fewer than 2 distinct tables are referenced.
    /// </returns>
    public static IReadOnlyList<string> ExtractOrderedTargetSelectorInstanceNames(
        InfPcMapping mapping,
        Action<string>? onUnresolved = null)
    {
        var ordered = ExtractOrderedTargetInstanceNames(mapping);
        // Fewer than two ordered instances means ExtractOrderedTargetInstanceNames already found
        // nothing to order, so the table lookup is skipped.
        if (ordered.Count < 2)
        {
            return [];
        }

        // Case-insensitive instance-name → table-name lookup built once from TARGET
        // definition instances; INSTANCEs with the same TABLE token collapse to a single
        // model so the resulting list must reflect that.
        var instanceToTable = mapping.Instances
            .Where(i => string.Equals(
                i.TransformationType.Value?.Value.AsString()?.Trim(),
                "Target Definition",
                StringComparison.OrdinalIgnoreCase))
            .Where(i => !string.IsNullOrEmpty(i.Name.Value.AsString()?.Trim()))
            .GroupBy(
                i => i.Name.Value.AsString()?.Trim() ?? string.Empty,
                StringComparer.OrdinalIgnoreCase)
            .ToDictionary(
                g => g.Key,
                g => g.Last().TransformationName.Value?.Value.AsString()?.Trim() ?? string.Empty,
                StringComparer.OrdinalIgnoreCase);

        var seenTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var distinctTables = new List<string>();

        foreach (var instanceName in ordered)
        {
            // An ordered name with no Target Definition instance, or one whose table name is
            // blank, is reported and skipped; it neither represents a table nor blocks later
            // instances.
            if (!instanceToTable.TryGetValue(instanceName, out var tableName) ||
                string.IsNullOrEmpty(tableName))
            {
                onUnresolved?.Invoke(instanceName);
                continue;
            }

            // HashSet.Add returns false for a table already seen, so only the first instance in
            // load order represents each table. Example: T1→ORDERS, T2→ORDERS, T3→ITEMS yields
            // [T1, T3].
            if (seenTables.Add(tableName))
            {
                distinctTables.Add(instanceName);
            }
        }

        // Single distinct target (or none) → nothing to order at the model level.
        return distinctTables.Count >= 2 ? distinctTables : [];
    }

    /// <summary>
    /// Mapping-record variant of <see cref="ExtractOrderedTargetSelectorInstanceNames(InfPcMapping, Action{string}?)"/>.
    /// It returns the ordered target instance names, one per distinct target table, using the
    /// persisted mapping record instead of the AST mapping.
    /// </summary>
    /// <param name="mapping">The persisted mapping record to project target ordering from.</param>
    /// <param name="onUnresolved">
    /// Optional callback fired when an ordered instance name cannot be resolved back to its
    /// underlying TARGET DEFINITION.
    /// </param>
    /// <returns>
    /// Instance names, one per distinct target table, in execution order, or an empty list if
    /// fewer than 2 distinct tables exist.
    /// </returns>
    public static IReadOnlyList<string> ExtractOrderedTargetSelectorInstanceNames(
        Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services.InfPcMappingRecord mapping,
        Action<string>? onUnresolved = null)
    {
        // The record already holds the instance names in load order, so no ORDER parsing happens
        // here; the list is taken as given.
        var ordered = mapping.OrderedTargetInstanceNames;
        if (ordered.Count < 2)
        {
            return [];
        }

        // Mirrors the AST overload: the same Target Definition filter, last-wins grouping and
        // first-per-table selection, so both sources give the same list for the same mapping.
        var instanceToTable = mapping.Instances
            .Where(i => string.Equals(
                i.TransformationType,
                "Target Definition",
                StringComparison.OrdinalIgnoreCase))
            .Where(i => !string.IsNullOrEmpty(i.InstanceName?.Trim()))
            .GroupBy(
                i => i.InstanceName?.Trim() ?? string.Empty,
                StringComparer.OrdinalIgnoreCase)
            .ToDictionary(
                g => g.Key,
                g => g.Last().TransformationName?.Trim() ?? string.Empty,
                StringComparer.OrdinalIgnoreCase);

        var seenTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var distinctTables = new List<string>();

        foreach (var instanceName in ordered)
        {
            if (!instanceToTable.TryGetValue(instanceName, out var tableName) ||
                string.IsNullOrEmpty(tableName))
            {
                onUnresolved?.Invoke(instanceName);
                continue;
            }

            if (seenTables.Add(tableName))
            {
                distinctTables.Add(instanceName);
            }
        }

        return distinctTables.Count >= 2 ? distinctTables : [];
    }

    /// <summary>
    /// Predict the package prefix each unconnected lookup will use in the generator's
    /// rendered SQL, so callers can register the matching dependency.
    /// </summary>
    /// <param name="nodes">The mapping DAG nodes to pull unconnected lookups from; the helper
    /// filters on type.</param>
    /// <returns>
    /// A case-insensitive dictionary keyed on the <i>declared</i> lookup name (the string
    /// that appears in <c>:LKP.&lt;name&gt;(...)</c>) and valued by the
    /// folder-qualified package name. Empty when no lookups are present.
    /// </returns>
    public static IReadOnlyDictionary<string, string> BuildLookupPackagePrefixes(
        IEnumerable<Dag.DagNode<Models.Transformation>> nodes)
    {
        // Lookups lacking a declaring folder or a name are excluded, because no package prefix can
        // be formed; the first of any case-insensitive duplicates decides the prefix.
        return nodes
            .Select(node => node.Element)
            .OfType<Models.InformaticaSpecific.InfPcUnconnectedLookup>()
            .Where(lookup =>
                !string.IsNullOrEmpty(lookup.DeclaringFolderName) &&
                !string.IsNullOrEmpty(lookup.Name))
            .GroupBy(lookup => lookup.Name, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(
                group => group.Key,
                group => Utils.InfPcNameUtilities.GetFormattedFullNameForDdl(
                    group.First().DeclaringFolderName!),
                StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds a case-insensitive catalog of unconnected Stored Procedure transformations (Normal SP) keyed by
    /// the instance name and by the resolved stored-procedure name (from
    /// <c>Stored Procedure Name</c> metadata, else the instance name).
    /// Definitions are resolved through
    /// <see cref="Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IPowrmartLookupService"/>.
    /// </summary>
    public static IReadOnlyDictionary<string, Models.InformaticaSpecific.InfPcUnconnectedNormalSpInfo>
        BuildUnconnectedNormalSpCatalog(
            InfPcMapping mapping,
            Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IPowrmartLookupService definitionLookup)
    {
        var byName = new Dictionary<string, Models.InformaticaSpecific.InfPcUnconnectedNormalSpInfo>(
                    StringComparer.OrdinalIgnoreCase);
        // A null mapping.Instances or lookup service gives an empty catalog instead of an
        // exception.
        if (mapping.Instances is null || definitionLookup is null)
        {
            return byName;
        }

        // A Stored Procedure instance that appears as the destination of any connector is
        // connected and is excluded; only instances never targeted by a connector are catalogued.
        var connectedTargets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (mapping.Connectors is not null)
        {
            foreach (var connector in mapping.Connectors)
            {
                var toInstance = connector.ToInstance.Value?.AsString()?.Trim();
                if (!string.IsNullOrEmpty(toInstance))
                {
                    connectedTargets.Add(toInstance);
                }
            }
        }

        foreach (var instance in mapping.Instances)
        {
            var instanceType = instance.TransformationType.Value?.Value.AsString()?.Trim();
            if (!string.Equals(instanceType, "Stored Procedure", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var instanceName = instance.GetName()?.Trim();
            if (string.IsNullOrEmpty(instanceName) || connectedTargets.Contains(instanceName))
            {
                continue;
            }

            // Instances whose definition cannot be resolved are left out of the catalog, since
            // their type and return port cannot be determined.
            if (!definitionLookup.TryGetTransformationDefinition(
                    instance,
                    out var definition,
                    out _))
            {
                continue;
            }

            var spType = Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel.InformaticaProjectionHelper
                .GetEffectiveAttributeValue(
                    instance.TableAttributes,
                    definition?.TableAttributes,
                    "Stored Procedure Type")?.Trim();

            // A missing or blank Stored Procedure Type counts as Normal; only an explicit other
            // type such as a pre- or post-load type is skipped.
            if (!string.IsNullOrEmpty(spType) &&
                !string.Equals(spType, "Normal", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var storedProcedureName = Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel.InformaticaProjectionHelper
                .GetEffectiveAttributeValue(
                    instance.TableAttributes,
                    definition?.TableAttributes,
                    "Stored Procedure Name")?.Trim();

            // When no explicit procedure name is provided, fall back to the instance name.
            if (string.IsNullOrEmpty(storedProcedureName))
            {
                storedProcedureName = instanceName;
            }

            // Without a resolved definition there are no ports to inspect, so hasReturnValue stays
            // false rather than throwing.
            var hasReturnValue = definition?.TransformFields.Any(f =>
                string.Equals(
                    f.PortType.Value.AsString()?.Trim(),
                    "RETURN/OUTPUT",
                    StringComparison.OrdinalIgnoreCase)) == true;

            var info = new Models.InformaticaSpecific.InfPcUnconnectedNormalSpInfo(
                storedProcedureName,
                hasReturnValue);

            // TryAdd keeps the first instance registered under a key, so a later instance whose
            // name or procedure name collides does not overwrite an earlier entry.
            byName.TryAdd(instanceName, info);

            // The same info object is also keyed by its procedure name so expressions can call it
            // by either name; the second key is skipped when the two names match
            // case-insensitively.
            if (!string.Equals(storedProcedureName, instanceName, StringComparison.OrdinalIgnoreCase))
            {
                byName.TryAdd(storedProcedureName, info);
            }
        }

        return byName;
    }

    /// <summary>
    /// Compared case-insensitively against each shortcut's object type to restrict resolution to
    /// mapplets.
    /// </summary>
    private const string MappletObjectType = "MAPPLET";

    /// <summary>
    /// Parses the TARGETLOADORDER ORDER value to a sortable number.
    /// Unparseable or missing values sort last.
    /// </summary>
    private static int ParseTargetLoadOrder(string? rawOrder)
    {
        if (string.IsNullOrEmpty(rawOrder))
        {
            // Returning int.MaxValue rather than throwing keeps a mapping with a missing ORDER
            // convertible; such targets simply sink to the end of the sequence.
            return int.MaxValue;
        }

        // Invariant culture with NumberStyles.Integer accepts only a plain signed integer with
        // optional surrounding whitespace, so "1,000" or "1.5" fall back to last place regardless
        // of the machine's locale.
        if (!int.TryParse(rawOrder, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var order))
        {
            return int.MaxValue;
        }

        return order;
    }
}
