/*
 * Loads the three ConversionStatus CSV catalogs that are embedded as resources in the assembly of
 * this object's runtime type.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.Assessment;

public class PythonConversionStatus(ILogger? logger = null) : ConversionStatusBase(logger)
{
    private static readonly string[] ConversionStatusFileNames =
    [
        "ConversionStatusPySpark.csv",
        "ConversionStatusPyPandas.csv",
        "ConversionStatusSclSpark.csv"
    ];

    private readonly ILogger? logger = logger;

    public override string[] GetResourceFileNames()
    {
        // Builds manifest resource names by adding the prefix
        // "Snowflake.SnowConvert.PythonSnow.Assessment.Assets.ConversionCatalog." to each file
        // name. Each nameof yields only its last identifier.
        return ConversionStatusFileNames
            .Select(fileName => $"{nameof(Snowflake)}.{nameof(SnowConvert)}.{nameof(PythonSnow)}.{nameof(Assessment)}.Assets.ConversionCatalog." + fileName)
            .ToArray();
    }

    public ConversionStatusData Load(string? baseDirectory = null)
    {
        var assembly = GetAssembly();
        // Passes the bare file names, not the prefixed resource names, to ConversionStatusLoader,
        // together with the assembly, the logger and the optional base directory.
        return ConversionStatusLoader.Load(ConversionStatusFileNames, assembly, logger, baseDirectory);
    }

    protected override System.Reflection.Assembly GetAssembly()
    {
        return GetType().Assembly;
    }
}
