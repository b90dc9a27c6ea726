// Written from their callers (SparkSnowCodeProcessor, SnowflakeProductRunner): the first commit holds none of
// these resource strings. The folder names are the ones 110's Python processor lays out (Output, Logs, Reports).
namespace App.Conversion
{
    public static class CodeProcessorConstants
    {
        public const string LogsOutputFolder = "Logs";
    }
}

namespace App.Conversion.Resources
{
    public static class PathParameters
    {
        public const string MainOutputFolder = "Output";
        public const string MainReportsFolder = "Reports";
        public const string MainSettingsFolder = "Settings";
        public const string EncryptionVectorFilename = "EncryptionVector";
    }

    public static class ParameterValidator
    {
        public const string InputPathNonExistent = "The input path is not a folder or a supported file: ";
        public const string ExtensionsPathNonExistent = "The folder does not exist: ";
    }

    public static class CodeProcessor
    {
        public const string LocatingCodeEntryPoints = "Locating code entry points";
        public const string ConvertingSparkCode = "Converting Spark code";
        public const string CreatingOutputSolution = "Creating output solution";
        public const string AnalyzingFiles = "Analyzing files";
        public const string SparkCustomCode = "Spark code";
    }
}
