using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

/// <summary>
/// Expands SEQ_GEN fan-out: a Sequence Generator whose NEXTVAL feeds two or more downstream instances.
/// </summary>
/// <remarks>
/// <para>
/// One SEQ_GEN clone is created per downstream instance, named "&lt;SEQ_GEN&gt;__&lt;DOWNSTREAM&gt;" (two underscores).
/// Every connector that left the original towards that downstream instance is recreated from the clone, and the
/// original transformation, its instance and its outgoing connectors are removed.
/// </para>
/// </remarks>
public static class InfPcSeqGenFanOutExpander
{
    /// <summary>
    /// Separator used for SEQ_GEN clone names (<c>NAME + SEP + DOWNSTREAM</c>). <see cref="BaseName"/> relies on it
    /// to recover the name of the original SEQ_GEN from a clone name.
    /// </summary>
    internal const string FanOutSeparator = "__";

    private const string TransformationInstanceType = "TRANSFORMATION";

    /// <summary>
    /// Gets the name of the original SEQ_GEN for a clone name, or the name itself when it is not a clone.
    /// </summary>
    /// <param name="cloneName">The clone name.</param>
    /// <returns>The part of the name before the first <see cref="FanOutSeparator"/>.</returns>
    internal static string BaseName(string cloneName)
    {
        int separatorIndex = cloneName.IndexOf(FanOutSeparator, StringComparison.Ordinal);
        if (separatorIndex < 0)
        {
            return cloneName;
        }

        // Only the first separator counts, so "A__B__C" yields "A".
        return cloneName.Substring(0, separatorIndex);
    }

    /// <summary>
    /// Replaces every fanned-out SEQ_GEN of the mapping by one clone per downstream instance.
    /// </summary>
    /// <param name="mapping">The mapping to expand.</param>
    /// <returns>The expanded mapping, or the same mapping when no fan-out is found.</returns>
    public static InfPcMapping Expand(InfPcMapping mapping)
    {
        // Source type and port are compared case-insensitively, so "sequence"/"nextval" also
        // qualify.
        List<InfPcConnector> nextValConnectors = mapping.GetConnectors()
            .Where(connector =>
                InfPcExtensionUtils.GetName(connector.FromInstanceType).Equals("Sequence", StringComparison.OrdinalIgnoreCase)
                && InfPcExtensionUtils.GetName(connector.FromField).Equals("NEXTVAL", StringComparison.OrdinalIgnoreCase))
            .ToList();

        // A SEQ_GEN counts as fanned out only if FindFanOutInstances reports it. Only NEXTVAL
        // connectors are considered, not other ports.
        HashSet<string> fanOutInstanceNames = InfPcConnectorUtilities.FindFanOutInstances(nextValConnectors);
        List<KeyValuePair<string, List<InfPcConnector>>> fanOutGroups = InfPcConnectorUtilities.GroupBySourceInstance(nextValConnectors)
            .Where(kvp => fanOutInstanceNames.Contains(kvp.Key))
            .ToList();

        if (fanOutGroups.Count == 0)
        {
            // The same instance is returned uncopied when nothing fans out.
            return mapping;
        }

        // Builders collect all edits, so the mapping is rebuilt once at the end.
        var transformations = mapping.GetTransformations().ToBuilder();
        var instances = mapping.GetInstances().ToBuilder();
        var connectors = mapping.GetConnectors().ToBuilder();

        foreach (var (seqGenName, seqGenConnectors) in fanOutGroups)
        {
            // The lookup reads the original mapping, not the builder, so clones added for earlier
            // groups are never matched here.
            InfPcTransformation seqGen = mapping.GetTransformations().FirstOrDefault(transformation =>
                InfPcExtensionUtils.GetName(transformation.Name).Equals(seqGenName, StringComparison.OrdinalIgnoreCase));
            if (seqGen is null)
            {
                // Without a matching transformation the group is skipped, and the original
                // instance and connectors stay as they are.
                continue;
            }

            // This takes every port of the SEQ_GEN, not only NEXTVAL. The list supplies the extra
            // ports for each clone and, later, the full set of connectors to remove.
            List<InfPcConnector> outgoingConnectors = mapping.GetConnectors()
                .Where(connector => InfPcExtensionUtils.GetName(connector.FromInstance).Equals(seqGenName, StringComparison.OrdinalIgnoreCase))
                .ToList();

            // Downstream names are grouped case-insensitively, so "Exp_A" and "EXP_A" share one
            // clone named with the first spelling seen.
            foreach (IGrouping<string, InfPcConnector> downstreamGroup in outgoingConnectors.GroupBy(
                connector => InfPcExtensionUtils.GetName(connector.ToInstance),
                StringComparer.OrdinalIgnoreCase))
            {
                string downstreamName = downstreamGroup.Key;
                // For example, "SEQ_ID" feeding "EXP_A" gives the clone "SEQ_ID__EXP_A".
                string cloneName = seqGenName + FanOutSeparator + downstreamName;

                InfPcTransformation clone = seqGen.Copy(InfPcEmit.Instance.Literal(cloneName));
                transformations.Add(clone);

                InfPcInstanceElement cloneInstance = InfPcEmit.Instance.InstanceElement(
                    InfPcEmit.Instance.Literal(cloneName),
                    null,
                    InfPcEmit.Instance.Literal(TransformationInstanceType),
                    null,
                    InfPcEmit.Instance.Literal("Sequence"),
                    InfPcEmit.Instance.Literal(cloneName));
                instances.Add(cloneInstance);

                foreach (InfPcConnector connector in downstreamGroup.Where(groupConnector =>
                    InfPcExtensionUtils.GetName(groupConnector.FromField).Equals("NEXTVAL", StringComparison.OrdinalIgnoreCase)))
                {
                    // Each recreated connector uses the literal type "Sequence" whatever casing
                    // the original had. Field and target names are kept.
                    connectors.Add(InfPcAstBuilderUtility.CreateConnector(
                        cloneName,
                        "Sequence",
                        InfPcExtensionUtils.GetName(connector.FromField),
                        InfPcExtensionUtils.GetName(connector.ToInstance),
                        InfPcExtensionUtils.GetName(connector.ToInstanceType),
                        InfPcExtensionUtils.GetName(connector.ToField)));
                }

                // Other ports of the SEQ_GEN (e.g. CURRVAL) that reach the same downstream instance follow the clone.
                foreach (InfPcConnector connector in outgoingConnectors)
                {
                    // NEXTVAL links were already recreated from the downstream group, so skipping
                    // them here avoids duplicate connectors.
                    if (!InfPcExtensionUtils.GetName(connector.FromField).Equals("NEXTVAL", StringComparison.OrdinalIgnoreCase)
                        && InfPcExtensionUtils.GetName(connector.ToInstance).Equals(downstreamName, StringComparison.OrdinalIgnoreCase))
                    {
                        connectors.Add(InfPcAstBuilderUtility.CreateConnector(
                            cloneName,
                            "Sequence",
                            InfPcExtensionUtils.GetName(connector.FromField),
                            InfPcExtensionUtils.GetName(connector.ToInstance),
                            InfPcExtensionUtils.GetName(connector.ToInstanceType),
                            InfPcExtensionUtils.GetName(connector.ToField)));
                    }
                }
            }

            // The original is removed only after all its clones and connectors exist, because
            // every clone is copied from it.
            transformations.Remove(seqGen);

            InfPcInstanceElement seqGenInstance = mapping.GetInstances().FirstOrDefault(instance =>
                instance.GetName().Equals(seqGenName, StringComparison.OrdinalIgnoreCase));
            if (seqGenInstance is not null)
            {
                instances.Remove(seqGenInstance);
            }

            // This removes the original's connectors towards every downstream, each of which a
            // clone now replaces.
            foreach (InfPcConnector connector in outgoingConnectors)
            {
                connectors.Remove(connector);
            }
        }

        return mapping.Copy(
            null, null, null, null, null, null, null,
            transformations.Build(),
            instances.Build(),
            connectors.Build());
    }
}
