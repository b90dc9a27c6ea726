/*
 * Builds the artifact dependency inventory and writes it to CSV. CalculateInventory runs
 * ArtifactsDependencyCalculator once per input file, tags each dependency with the execution id
 * and file id, and returns the rows together with the DependencyGraph that those calls receive.
 * WriteInventory then sorts the rows, fills the graph-derived parent and indirect-dependency
 * columns on file dependencies, and streams them to the writer. The graph passed to WriteInventory
 * must be the one returned by CalculateInventory, and the rows must be enumerated before the graph
 * is read.
 */
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Assessment.CsvManager;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ArtifactDependencyInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using System.Collections.Generic;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

public static class ArtifactDependencyInventory
{
    public static IEnumerable<ArtifactDependencyRow> CalculateInventory(IEnumerable<ImportUsagesInventoryItem> importUsagesInventory,
                                                            IEnumerable<FileInventoryItem> inputFilesInventory,
                                                            IEnumerable<IOFilesInventoryItem> ioInventory,
                                                            IEnumerable<Reference> missingObjectReferences,
                                                            IEnumerable<Reference> objectReferences,
                                                            string sqlFlavor, string executionId,
                                                            out DependencyGraph dependencyGraph,
                                                            IFileSystem fileSystem = null,
                                                            ISmaLogger logger = null)
    {
        logger?.LogInfoInLevel(LogLevel.Output, "Start compute the artifact dependency.");
        // The file inventory is materialized once because it is both handed to the calculator and
        // enumerated below to drive the per-file computation.
        var inputFilesInventoryList = inputFilesInventory.ToList();
        var artifactDependencyCalculator = new ArtifactsDependencyCalculator(importUsagesInventory, inputFilesInventoryList, ioInventory, missingObjectReferences, objectReferences, sqlFlavor, fileSystem, logger);
        var graph = new DependencyGraph(logger);
        // The query is deferred. No ComputeArtifactsDependencies call runs, and nothing reaches
        // the graph, until the caller enumerates the result. So the graph handed out below has
        // been given to no calculator yet, and the "Done" message is logged before the work
        // happens.
        var result = inputFilesInventoryList
            .SelectMany(fileItem =>
                artifactDependencyCalculator.ComputeArtifactsDependencies(fileItem.FileId, graph)
                .Select(dependencyItem =>
                    new ArtifactDependencyRow(executionId, fileItem.FileId, dependencyItem)));
        dependencyGraph = graph;
        logger?.LogInfoInLevel(LogLevel.Output, "Done compute the artifact dependency.");
        return result;
    }

    public static void WriteInventory(string path, IEnumerable<ArtifactDependencyRow> rowCollection, DependencyGraph graph)
    {
        // ToList forces the parallel sort (file id, then dependency type) to finish before
        // anything else runs. The Select after it is lazy, so FillDependencyColumns runs row by
        // row while the CSV writer consumes the sequence.
        IEnumerable<ArtifactDependencyRow> orderedRowCollection = rowCollection
            .AsParallel()
            .OrderBy(x => x.FileId)
            .ThenBy(x => x.Dependency.Type)
            .ToList()
            .Select(g => FillDependencyColumns(g, graph));
        using var csvFileWriter = new CsvManagerWriter<ArtifactDependencyRow>(path);
        csvFileWriter.WriteRows(orderedRowCollection);
    }

    /// <summary>
    /// Only rows whose dependency type is File are enriched; all other rows are returned unchanged.
    /// The row's dependency object is changed in place. Indirect dependencies come from the node of
    /// the dependency target, and parents come from the node of the row's own file. Names absent
    /// from the graph yield empty strings and zero counts.
    /// </summary>
    private static ArtifactDependencyRow FillDependencyColumns(ArtifactDependencyRow row, DependencyGraph graph)
    {
        var dependency = row.Dependency;
        if (dependency.Type == DependencyType.File)
        {
            graph.GetAllChildDependenciesForNode(dependency.Dependency, out var indirectDependencies, out var totalIndirectDependencies);
            dependency.IndirectDependencies = indirectDependencies;
            dependency.TotalIndirectDependencies = totalIndirectDependencies;

            graph.GetAllParentsForNode(row.FileId, out var directParents, out var indirectParents, out var totalDirectParents, out var totalIndirectParents);
            dependency.DirectParents = directParents;
            dependency.IndirectParents = indirectParents;
            dependency.TotalIndirectParents = totalIndirectParents;
            dependency.TotalDirectParents = totalDirectParents;
        }
        return row;
    }
}
