/*
 * Supplies conversion-status rows read through a given assembly. CanHandle accepts any file name
 * that is not null, empty or whitespace. GetData requires a non-null assembly, logs the load when
 * a logger is present, and hands the read to CsvFilesHelper.ReadAllLinesCSV, one string array per
 * row.
 */
using System.Reflection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public class AssemblyResourceProvider: IConversionStatusDataProvider
{
    private readonly ILogger logger;

    public AssemblyResourceProvider(ILogger logger = null)
    {
        this.logger = logger;
    }

    public bool CanHandle(string fileName)
    {
        return !string.IsNullOrWhiteSpace(fileName);
    }

    public IEnumerable<string[]> GetData(string fileName, Assembly assembly = null)
    {
        if (assembly is null)
        {
            throw new ArgumentNullException(nameof(assembly), "Assembly cannot be null.");
        }
        logger?.LogInformation("Loading {FileName} from the assembly", fileName);
        return CsvFilesHelper.ReadAllLinesCSV(fileName, assembly);
    }
}
