using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// The translated data flow and its models.
/// </summary>
/// <param name="PackageName">Name of the package that contains the data flow.</param>
/// <param name="DataFlowName">Name of the source data flow.</param>
/// <param name="Models">All models produced for the data flow.</param>
public sealed record WorkloadDataFlowModels(string PackageName, string DataFlowName, IReadOnlyList<IDbtModel> Models);

/// <summary>
/// Keeps every data flow model at a node name that is unique across the whole warehouse, and
/// rewrites the references that still point at a model that had to move.
/// </summary>
public static class WorkloadDbtModelNameResolver
{
    /// <summary>
    /// The suffix a renamed model starts from, so the first collision becomes <c>_2</c>.
    /// </summary>
    private const int FirstSuffix = 2;

    /// <summary>
    /// Renames every model whose node name collides with an earlier one in the warehouse,
    /// ignoring case, and returns the renames that were made.
    /// </summary>
    public static IReadOnlyList<WorkloadModelRename> Resolve(IReadOnlyList<WorkloadDataFlowModels> dataFlows)
    {
        ArgumentNullException.ThrowIfNull(dataFlows);

        HashSet<string> usedNames = new(StringComparer.OrdinalIgnoreCase);
        List<WorkloadModelRename> renames = [];
        List<Dictionary<string, string>> renamesByDataFlow = [];
        foreach (WorkloadDataFlowModels dataFlow in dataFlows)
        {
            Dictionary<string, string> dataFlowRenames = new(StringComparer.Ordinal);
            renamesByDataFlow.Add(dataFlowRenames);
            // Models that are not DbtModel are never renamed, but their names still block renames
            // in RewriteReferences.
            foreach (DbtModel model in dataFlow.Models.OfType<DbtModel>())
            {
                string originalName = model.Name;
                // Comparison ignores case, so "Orders" after "orders" counts as a collision; the
                // first model to claim a name keeps it, and data flow order decides which one
                // moves.
                if (!usedNames.Add(originalName))
                {
                    RenameToFirstFreeName(model, usedNames);
                    // Keys are compared by ordinal, unlike usedNames, because references are
                    // matched by their exact original spelling.
                    dataFlowRenames[originalName] = model.Name;
                    renames.Add(new WorkloadModelRename(dataFlow.PackageName, dataFlow.DataFlowName, originalName, model.Name));
                }
            }
        }

        // References are rewritten only after every data flow has been renamed, so a rename in a
        // later data flow still reaches references in earlier ones.
        RewriteReferences(dataFlows, renamesByDataFlow);
        return renames;
    }

    /// <summary>
    /// Gives the model a name that no other node in the warehouse uses yet.
    /// </summary>
    private static void RenameToFirstFreeName(DbtModel model, HashSet<string> usedNames)
    {
        string baseName = model.BaseName;
        for (int suffix = FirstSuffix;; suffix++)
        {
            // Suffixes build on BaseName rather than the current name, so a second collision gives
            // "x_3", not "x_2_2".
            model.RenameTo($"{baseName}_{suffix}");
            // The loop ends only when a suffixed name is free; each try renames the model, so the
            // name it keeps is the first free one.
            if (usedNames.Add(model.Name))
            {
                return;
            }
        }
    }

    /// <summary>
    /// Repoints the model references of each data flow at the renamed nodes of its package,
    /// leaving alone references to names the data flow holds itself unless it renamed them.
    /// </summary>
    private static void RewriteReferences(
        IReadOnlyList<WorkloadDataFlowModels> dataFlows,
        IReadOnlyList<Dictionary<string, string>> renamesByDataFlow)
    {
        Dictionary<string, Dictionary<string, string>> renamesByPackage = new(StringComparer.Ordinal);
        for (int index = 0; index < dataFlows.Count; index++)
        {
            if (!renamesByPackage.TryGetValue(dataFlows[index].PackageName, out Dictionary<string, string>? packageRenames))
            {
                packageRenames = new Dictionary<string, string>(StringComparer.Ordinal);
                renamesByPackage[dataFlows[index].PackageName] = packageRenames;
            }

            foreach (KeyValuePair<string, string> rename in renamesByDataFlow[index])
            {
                // TryAdd keeps the first data flow's rename when two data flows of one package
                // renamed the same name, so later ones never override it.
                packageRenames.TryAdd(rename.Key, rename.Value);
            }
        }

        for (int index = 0; index < dataFlows.Count; index++)
        {
            Dictionary<string, string> packageRenames = renamesByPackage[dataFlows[index].PackageName];
            // A package with no renames needs no rewrite.
            if (packageRenames.Count == 0)
            {
                continue;
            }

            Dictionary<string, string> dataFlowRenames = renamesByDataFlow[index];
            HashSet<string> modelNames = dataFlows[index].Models.Select(model => model.Name).ToHashSet(StringComparer.Ordinal);
            // Adding the original names of renamed models keeps another data flow's rename of the
            // same old name from redirecting references this data flow means for its own model.
            modelNames.UnionWith(dataFlowRenames.Keys);

            // Renames of other data flows apply only to names this data flow does not hold itself;
            // its own renames always apply.
            Dictionary<string, string> referencesToOtherModels = packageRenames
                .Where(rename => !modelNames.Contains(rename.Key))
                .ToDictionary(rename => rename.Key, rename => rename.Value, StringComparer.Ordinal);
            foreach (KeyValuePair<string, string> rename in dataFlowRenames)
            {
                referencesToOtherModels[rename.Key] = rename.Value;
            }

            if (referencesToOtherModels.Count == 0)
            {
                continue;
            }

            foreach (DbtModel model in dataFlows[index].Models.OfType<DbtModel>())
            {
                model.ReplaceModelReferences(referencesToOtherModels);
            }
        }
    }
}
