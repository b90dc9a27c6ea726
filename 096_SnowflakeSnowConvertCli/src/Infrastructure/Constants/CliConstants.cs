using Snowflake.SnowConvert.Core;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Constants;

/// <summary>
/// Constants shared by several CLI commands: the default data configuration paths, the update
/// channels, and the connection-command messages.
/// </summary>
public static class CliConstants
{
    /// <summary>Default output of 'data migrate generate-config' and input of 'data migrate start'.</summary>
    public const string DefaultDataMigrationConfigPath = ".scai/config/data-migration-config.yaml";

    /// <summary>Default output of 'data validate generate-config' and input of 'data validate start'.</summary>
    public const string DefaultDataValidationConfigPath = ".scai/config/data-validation-config.yaml";

    public static class Update
    {
        /// <summary>
        /// The channels an update can follow, in the order the help text lists them
        /// (stable | preview | dev).
        /// </summary>
        public static IReadOnlyList<Channel> KnownChannels { get; } = [Channel.Stable, Channel.Preview, Channel.Dev];
    }

    public static class ConnectionCommands
    {
        /// <summary>
        /// The success line printed after a connection was written; a connection that replaced one
        /// of the same name says so.
        /// </summary>
        public static string SavedMessage(string connectionName, bool replacedExisting) =>
            replacedExisting
                ? $"Connection '{connectionName}' replaced."
                : $"Connection '{connectionName}' saved.";
    }
}
