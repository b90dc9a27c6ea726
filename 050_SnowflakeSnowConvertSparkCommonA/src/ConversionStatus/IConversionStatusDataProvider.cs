/*
 * Provider contract: CanHandle checks a file name; GetData returns its rows as string arrays.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public interface IConversionStatusDataProvider
{
    bool CanHandle(string fileName);

    IEnumerable<string[]> GetData(string fileName, Assembly assembly = null);
}
