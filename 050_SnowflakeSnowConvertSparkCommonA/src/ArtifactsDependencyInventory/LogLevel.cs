namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

/// <summary>
/// The indentation levels the dependency calculators log at: the inventory's own steps, and the messages
/// about one file beneath them.
/// </summary>
internal static class LogLevel
{
    public const int Output = Contracts.Constants.Logging.Indentation.ArtifactDependencyInventoryGeneration;
    public const int FileErrorMessage = Contracts.Constants.Logging.Indentation.ArtifactDependencyInventoryGenerationSubLevel;
}

internal static class SnowConvertLevelInformation
{
    internal static class Level
    {
        public const int FUNCTIONAL = LogLevel.FileErrorMessage;
    }
}
