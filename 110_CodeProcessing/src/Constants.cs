// Written from the callers in this part (ExecutionPathValidator, PythonCodeProcessor): the first commit holds no file
// with these names. Keys are the ones the engine's tasks read (102 TaskManagerBase: "Root", "IsInputDirectory";
// 042 ConversionOptionsUtils: "SqlFlavor").
namespace CodeProcessing
{
    /// <summary>
    /// Folder names and a tool name, kept as const strings so every use compiles in the same exact
    /// text.
    /// </summary>
    internal static class ToolNames
    {
        public const string OUTPUT_FOLDER = "Output";
        public const string LOGS_FOLDER = "Logs";
        public const string REPORTS_FOLDER = "Reports";
        public const string REFERENCES_FOLDER = "References";
        public const string PYTHON_SNOW_REFERENCES_FOLDER = "PythonSnow";
        public const string SPARK_TOOL_NAME = "SnowConvert for Spark";
    }

    /// <summary>
    /// These are lookup keys, so a match depends on the exact string value: renaming a constant is
    /// harmless, but editing a value changes which entry it reads.
    /// </summary>
    internal static class AdditionalParametersNames
    {
        public const string INPUT_IS_DIRECTORY = "IsInputDirectory";
        /// <summary>
        /// The constant's name and its key text differ. Lookups match on "Root", so that value must
        /// stay as it is.
        /// </summary>
        public const string ORIGINAL_OUTPUT_PATH = "Root";
        public const string PYTHON_SNOW_REFERENCES_FOLDER = "PythonSnowReferencesFolder";
        public const string CONFIG_PATH = "ConfigPath";
        public const string SQL_FLAVOR = "SqlFlavor";
    }

    internal static class ErrorMessage
    {
        /// <summary>
        /// The first three messages end in ": " so that text appended after them reads as the value
        /// in question.
        /// </summary>
        public const string InvalidInputError = "The input path is not a folder or a supported file: ";
        public const string InvalidConfigError = "The configuration folder does not exist: ";
        public const string CannotCreateFolder = "The folder could not be created: ";
        /// <summary>
        /// This is only a period and a space, a separator placed between joined texts rather than a
        /// message of its own.
        /// </summary>
        public const string ExceptionError = ". ";
    }

    internal static class ProgressRangeDescriptions
    {
        public const string Conversion = "Conversion";
        public const string Metrics = "Metrics";
        public const string Validation = "Validation";
        public const string ScopeValidation = "Scope validation";
        public const string GeneralProgressDescriptor = "General";
    }
}
