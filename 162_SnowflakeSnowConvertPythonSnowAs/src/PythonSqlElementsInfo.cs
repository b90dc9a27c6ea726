/*
 * Points the shared SQL elements catalog loader at the SqlElementsInfo.csv resource embedded in
 * the assembly of this object's runtime type, using the same resource prefix as the conversion
 * status catalogs.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.SqlElementsInfo;

namespace Snowflake.SnowConvert.PythonSnow.Assessment;

public class PythonSqlElementsInfo(ILogger logger) : SqlElementsInfoBase(logger)
{
    protected override string GetResourceFileName() =>
        $"{nameof(Snowflake)}.{nameof(SnowConvert)}.{nameof(PythonSnow)}.{nameof(Assessment)}.Assets.ConversionCatalog.SqlElementsInfo.csv";

    protected override System.Reflection.Assembly GetAssembly()
    {
        return GetType().Assembly;
    }
}
