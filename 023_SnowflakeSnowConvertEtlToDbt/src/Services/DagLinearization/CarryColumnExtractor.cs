using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

public static class CarryColumnExtractor
{
    /// <summary>
    /// Returns carry columns keyed by instance name, ignoring case; a name that appears in several
    /// chains keeps the mapping from the last chain that yields columns.
    /// </summary>
    public static IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>> ExtractCarryColumns(
        List<TransformationChain> transformationChains,
        Dictionary<string, List<InfPcConnector>> connectorsToRemoveByTransformation)
    {
        var carryColumnsByMapplet = new Dictionary<string, IReadOnlyList<CarryColumnMapping>>(StringComparer.OrdinalIgnoreCase);

        foreach (var chain in transformationChains)
        {
            // Build full chain sequence for positional index lookup
            var chainSequence = new List<InfPcInstanceElement> { chain.StartTransformation };
            chainSequence.AddRange(chain.ChainedTransformations);

            foreach (var chainedTransformation in chain.ChainedTransformations)
            {
                if (!IsCarryEligibleInstance(chainedTransformation))
                {
                    continue;
                }

                var carryColumns = ExtractCarryColumnsForInstance(
                    chainedTransformation,
                    connectorsToRemoveByTransformation,
                    chainSequence);

                if (carryColumns.Count > 0)
                {
                    // Instances with no carry columns get no entry at all, never an empty list.
                    carryColumnsByMapplet[chainedTransformation.GetName()] = carryColumns.AsReadOnly();
                }
            }
        }

        return carryColumnsByMapplet;
    }

    /// <summary>
    /// Checks if an instance is potentially a Mapplet (based on GetTransformationType).
    /// This is used for early filtering before checking if it's actually a Mapplet in the ETL data.
    /// </summary>
    public static bool IsMappletInstance(InfPcInstanceElement instance) =>
        "Mapplet".Equals(
            InfPcExtensionUtils.GetTransformationType(instance),
            StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Determines whether an instance is eligible for carry-column treatment.
    /// </summary>
    /// <remarks>
    /// Eligible instances:
    ///   - Mapplets (structural classification via GetTransformationType).
    ///   - Non-Mapplet elements marked <c>ISREUSABLE="YES"</c>
    ///     (e.g. <c>Transformation Type="Source Qualifier" REUSABLE="YES"</c>).
    /// Regular pipeline elements (<c>ISREUSABLE="NO"</c> or no flag) are not
    /// carry-eligible; their orphaned input connector columns are extracted via
    /// the connector-units fallback path in <c>FindUnconnectedInputColumns</c>.
    /// </remarks>
    private static bool IsCarryEligibleInstance(InfPcInstanceElement instance) =>
        IsMappletInstance(instance)
        || (instance.Reusable.Value?.Value.AsString()
            ?.Equals("YES", StringComparison.OrdinalIgnoreCase) ?? false);

    /// <summary>
    /// Extracts actual carry columns for a specific instance using positional indexing.
    /// </summary>
    /// <param name="instance">The instance to extract columns for.</param>
    /// <param name="connectorsToRemove">Fallback connector lookup (used when carry dict is empty).</param>
    /// <param name="chainSequence">Ordered sequence of all instances in the chain.</param>
    /// <returns>
    /// List of carry column mappings. Each column's pass-through depth is determined by its
    /// predecessor's position in the chain. If the predecessor is a terminal (last element),
    /// the column has depth 0 and keeps its original name. Otherwise depth >= 1 and the column
    /// gets a synthetic alias (consistent with ROW A behavior for connected carry columns).
    /// Example: SQ connected output port <c>SRC.T4_C5</c>
    /// → <c>CarryColumnMapping("T4_C5", "SRC__T4_C5")</c>.
    /// </returns>
    private static List<CarryColumnMapping> ExtractCarryColumnsForInstance(
        InfPcInstanceElement instance,
        Dictionary<string, List<InfPcConnector>> connectorsToRemove,
        List<InfPcInstanceElement> chainSequence)
    {
        var instanceName = instance.GetName();

        // Find this instance's index in the chain sequence
        var instanceIndexInChain = chainSequence.FindIndex(inst =>
            inst.GetName().Equals(instanceName, StringComparison.OrdinalIgnoreCase));

        // Cannot happen for instances taken from chain.ChainedTransformations, since the sequence
        // is built from them; it guards against a name mismatch.
        if (instanceIndexInChain < 0)
        {
            return []; // Instance not found in chain sequence
        }

        // Build transformation name → chain index lookup for predecessor resolution
        var chainIndexByName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        // Only instances before this one are indexed, so connectors coming from later elements in
        // the chain are ignored.
        for (var i = 0; i < instanceIndexInChain; i++)
        {
            chainIndexByName[chainSequence[i].GetName()] = i;
        }

        // Scan the connectors of the predecessors in the chain whose destinations lie outside the chain.
        // Include columns from any predecessor in the chain that consumes this instance —
        // not only the direct predecessor. This is correct because:
        //   - Direct predecessor columns: need renaming via render_columns_sql (non-terminal),
        //     or pass through unchanged via test mocks (terminal).
        //   - Indirect predecessor columns (e.g. SQ carry columns when EXP is the direct
        //     predecessor): also need renaming to avoid collision with oracle_load's load_ref.
        //     Without this, "SRC"."C1" (SQ) and "EXP"."C1" (direct pred) both render as "C1"
        //     in oracle_load, causing JOIN/WHERE ambiguity. Including SQ's columns with __ aliases
        //     produces "C1__SRC" after register_alias, so EXP.C1 and SRC.C1__SRC are uniquely named.
        //     EXP → ORALOAD.sql never includes SQ's carry columns, so no double-mock conflict.
        var connectorsToRemove_filtered = connectorsToRemove
            .Where(kvp => chainIndexByName.ContainsKey(kvp.Key))
            .SelectMany(kvp => kvp.Value);

        var carryColumns = connectorsToRemove_filtered
            .Where(c =>
                !InfPcExtensionUtils.GetName(c.ToInstance).Equals(instanceName, StringComparison.OrdinalIgnoreCase) &&
                !chainIndexByName.ContainsKey(InfPcExtensionUtils.GetName(c.ToInstance)))
            .Select(c =>
            {
                var fromInstanceName = InfPcExtensionUtils.GetName(c.FromInstance);
                var fromFieldName = InfPcExtensionUtils.GetName(c.FromField);
                // The alias uses the destination field name, while the depth-zero source name uses
                // the origin field; e.g. SRC.X→T.Y gives source "X" and alias "SRC__Y".
                var aliasName = $"{fromInstanceName}__{InfPcExtensionUtils.GetName(c.ToField)}";

                // Determine the pass-through alias for the sentinel model:
                //   depth 0 (direct predecessor is the terminal) → use the original column name
                //                                                   so it is delivered to the mocked output
                //   depth ≥ 1 (predecessor is an intermediate)   → use the synthetic alias so
                //                                                   the intermediate's for_writer step
                //                                                   exposes the carry column under that name
                var predecessorIndex = chainIndexByName[fromInstanceName];
                // Example: for an instance at index 3, a connector from index 2 is depth zero,
                // while one from index 0 or 1 uses the alias.
                var isDepthZero = predecessorIndex == instanceIndexInChain - 1;

                return new CarryColumnMapping(
                    SourceColumnName: isDepthZero ? fromFieldName : aliasName,
                    AliasName: aliasName);
            })
            .DistinctBy(mapping => (mapping.SourceColumnName.ToUpperInvariant(), mapping.AliasName.ToUpperInvariant()))
            .ToList();

        return carryColumns;
    }
}
