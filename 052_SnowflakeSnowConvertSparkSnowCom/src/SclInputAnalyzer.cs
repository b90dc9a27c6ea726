/*
 * Sets up input analysis for Scala sources. It passes the Scala extension rules to the base
 * analyzer and registers statistics buckets for .scala and .java files.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;
using Microsoft.Extensions.Logging;


namespace Snowflake.SnowConvert.SparkSnow.Common;

public class SclInputAnalyzer : InputAnalyzerBase
{
    private readonly ExtensionStats scalaStats = new ExtensionStats("Scala",".scala");
    private readonly ExtensionStats javaScala = new ExtensionStats("Java", ".java");

    public SclInputAnalyzer(ILogger logger, string inputPath) 
        :base(logger, inputPath, new SclFileNameExtensions())
    {
        // Each bucket is registered under the same extension it was created with.
        ExtensionStatsDictionary.Add(".scala", scalaStats); 
        ExtensionStatsDictionary.Add(".java", javaScala); 
    }
}
