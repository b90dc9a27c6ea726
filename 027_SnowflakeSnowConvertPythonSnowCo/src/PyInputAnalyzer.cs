/*
 * Input analyzer that uses the Python/Scala extension rules and keeps separate statistics for
 * Python, Scala and Java files, registered by extension in the base dictionary.
 */
using System.Collections.Immutable;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;

namespace Snowflake.SnowConvert.PythonSnow.Common;

public class PyInputAnalyzer : InputAnalyzerBase
{
    private readonly ExtensionStats pythonStats = new("Python", ".py");
    private readonly ExtensionStats scalaStats = new("Scala", ".scala");
    private readonly ExtensionStats javaStats = new("Java", ".java");

    public PyInputAnalyzer(ILogger logger, string inputPath) : base(logger, inputPath, new PySclFileNameExtensions())
    {
        // Add specific file type statistics
        ExtensionStatsDictionary.Add(".py", pythonStats);
        // Each key is the same extension passed to its ExtensionStats, so a lookup by file
        // extension finds the matching counter.
        ExtensionStatsDictionary.Add(".scala", scalaStats);
        ExtensionStatsDictionary.Add(".java", javaStats);
    }
}
