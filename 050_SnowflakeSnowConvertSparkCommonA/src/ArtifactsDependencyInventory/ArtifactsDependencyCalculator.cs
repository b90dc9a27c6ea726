/*
 * Combines four dependency sources for a single file: file-to-file links, IO, third-party imports
 * and SQL objects. Each source has its own calculator, and all four are built once from the full
 * inventories in the constructor. Only the file calculator is given the shared DependencyGraph;
 * the other three look up dependencies by file id alone. The merged result is sorted by dependency
 * name and then by type.
 */
using System.Linq;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ArtifactDependencyInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using System.Collections.Generic;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

public class ArtifactsDependencyCalculator
{
    private readonly IoDependencyCalculator ioCalculator;
    private readonly ThirdPartyDependencyCalculator thirdPartyCalculator;
    private readonly SqlObjectDependencyCalculator sqlObjectCalculator;
    private readonly FileDependencyCalculator fileDependencyCalculator;


    public ArtifactsDependencyCalculator(IEnumerable<ImportUsagesInventoryItem> importUsagesInventory,
                                        IEnumerable<FileInventoryItem> inputFilesInventory,
                                        IEnumerable<IOFilesInventoryItem> ioInventory,
                                        IEnumerable<Reference> missingObjectReferences,
                                        IEnumerable<Reference> objectReferences,
                                        string sqlFlavor, IFileSystem fileSystem = null,
                                        ISmaLogger logger = null)
    {
        // When no file system is supplied, it falls back to the real disk-backed FileSystem, so
        // only the file dependency calculator touches disk by default.
        if (fileSystem == null)
        {
            fileSystem = new FileSystem();
        }
        this.ioCalculator = new IoDependencyCalculator(ioInventory, inputFilesInventory, logger);
        this.thirdPartyCalculator = new ThirdPartyDependencyCalculator(importUsagesInventory, logger);
        this.sqlObjectCalculator = new SqlObjectDependencyCalculator(missingObjectReferences, objectReferences, sqlFlavor, logger);
        this.fileDependencyCalculator = new FileDependencyCalculator(inputFilesInventory, importUsagesInventory, fileSystem, logger);
    }

    /// <summary>
    /// The four collections are concatenated and then ordered by name, with type as the
    /// tie-breaker. For example, a file and a SQL object that share the same name stay adjacent,
    /// ordered by their type. The returned OrderBy is lazy, so the sort runs when the caller
    /// enumerates.
    /// </summary>
    public IEnumerable<ArtifactDependency> ComputeArtifactsDependencies(string file, DependencyGraph dependencyGraph)
    {
        var fileDependencyCollection = fileDependencyCalculator.Compute(file, dependencyGraph);
        var ioDependencyCollection = this.ioCalculator.Compute(file);
        var thirdPartyDependencyCollection = this.thirdPartyCalculator.Compute(file);
        var sqlObjectDependencyCollection = this.sqlObjectCalculator.Compute(file);
        var allDependencies = fileDependencyCollection.Concat(ioDependencyCollection).Concat(thirdPartyDependencyCollection).Concat(sqlObjectDependencyCollection).OrderBy(a => a.Dependency).ThenBy(a => a.Type);
        return allDependencies;
    }
}
