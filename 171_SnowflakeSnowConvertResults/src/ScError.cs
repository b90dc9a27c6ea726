/*
 * Defines the category attached to each error, which JSON writes by name, and the context that
 * selects which suggestion Error.GetSuggestion returns.
 */
namespace Snowflake.SnowConvert.Results;

public enum ErrorCategory
{
    Project,
    Connection,
    Configuration,
    Settings,
    Profile,
    YamlReader,
    YamlWriter,
    Git,
    SnowflakeAuthentication,
    Licensing,
    Reports,
    ObjectSelector,
    Query,
    Assessment,
    FeatureFlags,
    Cli,
    Job,
    Add,
    Extraction,
    Conversion,
    Deployment,
    CodeAccept,
    CodeRegistry,
    DataMigration,
    DataValidation,
    DataDoctor,
    CloudDataValidation,
    CloudDataWorkflow,
    Testing,
    Testbed,
    FileSystem,
    Infrastructure,
    Update,
    Internal,
}

public enum SuggestionContext
{
    /// <summary>
    /// Selects the general suggestion; any value other than Cli or Ui also falls back to it.
    /// </summary>
    Default,
    Cli,
    Ui,
}
