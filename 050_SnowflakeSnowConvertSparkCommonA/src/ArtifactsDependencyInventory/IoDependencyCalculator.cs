/*
 * Turns IO inventory records for one source file into artifact dependencies. Compute keeps records
 * whose normalized FileId matches the given path, groups them by Element and builds one dependency
 * per group. Mode, format and support come from one representative record, while the locations
 * cover every record in the group. A dependency counts as found only for a literal element that
 * matches an input file of the same format. A group that throws is logged and dropped.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.ArtifactsDependency;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ArtifactDependencyInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

public class IoDependencyCalculator
{
    private readonly IEnumerable<IOFilesInventoryItem> ioInventory;
    private readonly IEnumerable<FileInventoryItem> inputFileCollection;
    readonly ISmaLogger logger;

    public IoDependencyCalculator(
        IEnumerable<IOFilesInventoryItem> ioInventory,
        IEnumerable<FileInventoryItem> inputFilesInventory, 
        ISmaLogger logger = null)
    {
        this.logger = logger;
        this.ioInventory = ioInventory;
        inputFileCollection = inputFilesInventory;
    }

    public IEnumerable<ArtifactDependency> Compute(string file)
    {
        // Deferred LINQ, so filtering and existence checks rerun on each enumeration of the
        // result.
        return ioInventory
                .Where(ioItem => ioItem.FileId.NormalizePath() == file.NormalizePath())
                .GroupBy(io => io.Element)
                .Select(GenerateArtifactDependency)
                .Where(artifact => artifact != null);
    }

    private ArtifactDependency GenerateArtifactDependency(IGrouping<string, IOFilesInventoryItem> groupedElement)
    {
        try
        {
            // Representative record is the first after sorting by FileId, Element, then Format.
            var ioItem = groupedElement.OrderBy(groupItem => groupItem.FileId).ThenBy(groupItem => groupItem.Element).ThenBy(groupItem => groupItem.Format).First();
            // Every mode other than Write is reported as "input".
            var ioMode = ioItem.Mode == AccessMode.Write ? "output" : "input";
            var propertyValues = new Dictionary<string, string>
            {
                {"mode", ioMode},
                {"format", ioItem.Format.ToString() },
                {"supported", ioItem.Supported.ToString() }
            };
            
            // CellId is sorted as text, so cell "10" comes before cell "2".
            var locations = groupedElement.Select(
                item => new Location
                {
                    CellId = item.CellId.ToString(),
                    Line = item.Line
                }
                ).OrderBy(
                    a => a.CellId
                ).ThenBy(
                    a => a.Line
                );

            var exists = GetExists(ioItem);
            var status = exists ? DependencyStatus.Found : DependencyStatus.NotFound;
            return new ArtifactDependency(
                ioItem.Element,
                DependencyType.Io,
                propertyValues,
                status,
                locations,
                exists
            );
        }
        catch (Exception error)
        {
            var errorMessage = $"Error processing the IO dependency '{groupedElement.Key}' of the file '{groupedElement?.First().FileId}': {error.Message}";
            logger?.LogErrorInLevel(3, errorMessage);
            // Compute's final Where removes this null.
            return null;
        }
    }

    private bool GetExists(IOFilesInventoryItem ioItem)
    {
        // Non-literal elements always come out as NotFound, with exists false.
        if (!ioItem.IsLiteral)
        {
            // we dont have the enough information here
            return false;
        }


        // Example: format Csv gives ".Csv", which matches a ".csv" file extension because the
        // comparison ignores case; that file counts if its Element ends with the record's Element.
        var ioExtension = $".{ioItem.Format}";
        return inputFileCollection.Where(fileItem => fileItem.Extension.Equals(ioExtension, StringComparison.OrdinalIgnoreCase))
            .Any(fileItem => fileItem.Element.EndsWith(ioItem.Element));
    }
}
