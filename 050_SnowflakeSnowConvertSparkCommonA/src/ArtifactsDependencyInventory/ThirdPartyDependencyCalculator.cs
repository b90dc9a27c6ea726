/*
 * Turns the import usages inventory into dependencies on user-code modules and third-party
 * libraries for one file at a time. The constructor keeps only imports whose origin is user code
 * or third party and groups them by element, with a match that also joins a dotted submodule to
 * its parent, such as "pandas.io" with "pandas". Compute narrows every group to the given file and
 * makes one dependency from each non-empty group. Any error while building a dependency is logged
 * and that dependency is skipped.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ArtifactDependencyInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.ArtifactsDependency;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

public class ThirdPartyDependencyCalculator
{
    private readonly ISmaLogger logger;
    private readonly IEnumerable<IEnumerable<ImportUsagesInventoryItem>> thirdPartyImports;

    public ThirdPartyDependencyCalculator(IEnumerable<ImportUsagesInventoryItem> importUsagesInventory, ISmaLogger logger = null)
    {
        this.logger = logger;
        thirdPartyImports = GetThirdPartyLibraries(importUsagesInventory);
    }

    public IEnumerable<ArtifactDependency> Compute(string file)
    {
        // Both sides are normalized before comparing, so differently written paths to the same
        // file still match. Groups with no import in this file become empty and are dropped as
        // null.
        return thirdPartyImports
                .Select(importItem => importItem.Where(a => PathUtils.NormalizePath(a.FileId) == PathUtils.NormalizePath(file)))
                .Select(GenerateArtifactDependency)
                .Where(artifact => artifact != null);
    }

    /// <summary>
    /// Generate the artifact dependency with the information about third party libraries
    /// </summary>
    private ArtifactDependency GenerateArtifactDependency(IEnumerable<ImportUsagesInventoryItem> imports)
    {
        try
        {
            // An empty sequence means the element is not imported in this file, which is not an
            // error.
            if (!imports.Any())
            {
                return null;
            }

            // Element, origin and Anaconda support are all taken from the first import of the
            // group; later imports only contribute locations.
            var importData = imports.First();
            var element = importData.Element;

            var type = importData.Origin == Origin.UserCode.ToString() ? DependencyType.UserCode : DependencyType.ThirdPartyLibrary;

            var properties = new Dictionary<string, string>();

            // bool.Parse accepts only "true" or "false" in any letter case, with surrounding
            // whitespace allowed; any other text throws, which the catch turns into a skipped
            // dependency.
            var anacondaSupport = bool.Parse(importData.IsSnowparkAnacondaSupported);
            var status = anacondaSupport ? DependencyStatus.FullSupport : DependencyStatus.PartialSupport;

            // Cell ids are sorted as strings, so "10" precedes "2".
            var locations = imports.Select(item => new Location()
                {
                    CellId = item.CellId.ToString(),
                    Line = item.Line
                }).OrderBy(a => a.CellId).ThenBy(a => a.Line);


            var outputDependency = new ArtifactDependency(
                element,
                type,
                properties,
                status,
                locations,
                anacondaSupport
            );

            return outputDependency;
        }
        catch (Exception ex)
        {
            var message = "Error generating artifact dependency: " + ex.Message;
            logger?.LogErrorInLevel(LogLevel.FileErrorMessage, message);
            return null;
        }
    }

    /// <summary>
    /// Get the collection of the third party library element dependencies from the import usages inventory
    /// </summary>
    /// <param name="importUsagesInventory">Import usages dependency</param>
    private IEnumerable<IEnumerable<ImportUsagesInventoryItem>> GetThirdPartyLibraries(IEnumerable<ImportUsagesInventoryItem> importUsagesInventory)
    {
        // The descending order puts longer dotted names ahead of their prefixes, for example
        // "numpy.linalg" before "numpy". The match predicate is true when the names are equal or
        // the first name starts with the second name followed by a dot.
        var groupedItems = importUsagesInventory
                .Where(b => b.Origin == Origin.UserCode.ToString() || b.Origin == Origin.ThirdParty.ToString())
                .OrderByDescending(importUsageItem => importUsageItem.Element)
                .GroupByMatch(
                    importUsageItem => importUsageItem.Element,
                    (importUsageItemA, importUsageItemB) => importUsageItemA.Element == importUsageItemB.Element || importUsageItemA.Element.StartsWith(importUsageItemB.Element + "."));
        return groupedItems;
    }
}
