/*
 * Finds folder sources that no "Source Definition" instance in the mapping names. For each lookup
 * procedure instance, it resolves the lookup's folder transformation and reads its "Lookup table
 * name". When that table is one of the missing sources, it appends a SOURCE instance named after
 * the table and swaps in a copied mapping through the ref parameter.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// <see cref="IPowrmartMissingSourceInstanceAdder"/> implementation: adds synthetic source INSTANCE elements for
/// lookup tables that are folder sources but that no mapping instance references.
/// </summary>
public class PowrmartMissingSourceInstanceAdder : IPowrmartMissingSourceInstanceAdder
{
    /// <inheritdoc />
    public void AddMissingSourceInstances(InfPcFolder folder, ref InfPcMapping mapping)
    {
        // Name sets use the default ordinal, case-sensitive string comparison, so "Orders" and
        // "ORDERS" count as different sources.
        HashSet<string> folderSourcesNames = folder.Sources
            .Select(source => source.Name.Value.AsString())
            .ToHashSet();

        HashSet<string> instanceSourcesNames = mapping.Instances
            .Where(instance => instance.TransformationType.Value?.Value.AsString() == "Source Definition")
            .Select(instance => instance.Name.Value.AsString())
            .ToHashSet();

        // When nothing is missing, the method returns before any lookup work, and the caller's
        // mapping is left untouched.
        List<string> missingSources = folderSourcesNames.Except(instanceSourcesNames).ToList();
        if (missingSources.Count == 0)
        {
            return;
        }

        // The ToList snapshot is needed because mapping is reassigned inside the loop. The loop
        // walks only the original lookup instances.
        foreach (InfPcInstanceElement lookupInstance in mapping.Instances
                     .Where(instance => instance.TransformationType.Value?.Value.AsString() == "Lookup Procedure")
                     .ToList())
        {
            // Lookups whose transformation is not in this folder with type "Lookup Procedure" are
            // skipped.
            InfPcTransformation? lookupTransformation = folder.Transformations.FirstOrDefault(transformation =>
                transformation.Name.Value.AsString() == lookupInstance.TransformationName.Value?.Value.AsString()
                && transformation.Type.Value.AsString() == "Lookup Procedure");
            if (lookupTransformation == null)
            {
                continue;
            }

            string? lookupTableName = lookupTransformation.TableAttributes
                ?.FirstOrDefault(attribute => attribute.Name.Value.AsString() == "Lookup table name")
                ?.Value.Value.AsString();

            if (!string.IsNullOrEmpty(lookupTableName)
                && missingSources.Contains(lookupTableName)
                && !instanceSourcesNames.Contains(lookupTableName))
            {
                var instancesBuilder = mapping.Instances.ToBuilder();
                instancesBuilder
                    .Add(InfPcEmit.Instance.InstanceElement(
                        name: InfPcEmit.Instance.Literal(lookupTableName),
                        reusable: null,
                        type: InfPcEmit.Instance.Literal("SOURCE"),
                        description: null,
                        transformationType: InfPcEmit.Instance.Literal("Source Definition"),
                        transformationName: InfPcEmit.Instance.Literal(lookupTableName)));
                // Each copy starts from the current mapping.Instances, so earlier additions in the
                // loop are kept.
                mapping = mapping.Copy(instances: instancesBuilder.Build());
                instanceSourcesNames.Add(lookupTableName);
            }
        }
    }
}
