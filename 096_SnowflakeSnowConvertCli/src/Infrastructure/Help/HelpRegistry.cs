/*
 * Holds process-wide static registries of CLI help metadata: command and branch entries keyed by
 * path strings, global entries, feature-protected settings types, and a deprecated-alias map.
 * Register methods fill these registries and lookup methods read them. Registering a branch also
 * copies its deprecated aliases into the alias map. The alias keys are branch-qualified paths
 * built by BuildCommandPath. Re-registering a command or branch key overwrites its entry, while
 * global entries accumulate in insertion order.
 */
using Snowflake.SnowConvert.Cli.Display;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Help;

public static class HelpRegistry
{
    #region Fields

    private static readonly Dictionary<string, CommandHelpInfo> CommandRegistry = [];
    private static readonly Dictionary<string, BranchHelpInfo> BranchRegistry = [];
    private static readonly List<GlobalHelpEntry> GlobalEntries = [];
    private static readonly HashSet<Type> FeatureProtectedSettingsTypes = [];
    private static readonly Dictionary<string, string> DeprecatedAliasRegistry = [];

    public record CommandHelpInfo(
        string Description,
        string BriefDescription,
        string Usage,
        IEnumerable<(string, string)> Examples,
        Type SettingsType,
        IReadOnlySet<SourceDialect>? SupportedDialects = null
    );

    public record BranchHelpInfo(
        string Description,
        string[] LocalCommands,
        string[]? BranchChildren = null,
        (string OldCommand, string NewPath, bool IsBranch)[]? DeprecatedAliases = null
    );

    public record GlobalHelpEntry(
        string Name,
        string Description,
        IReadOnlySet<SourceDialect>? SupportedDialects = null
    );

    #endregion

    #region Registration

    public static void RegisterCommand(string commandPath, CommandHelpInfo help)
    {
        // Indexer assignment replaces any existing entry for the same path instead of throwing as
        // Dictionary.Add would.
        CommandRegistry[commandPath] = help;
    }

    #endregion

    #region Lookup

    public static CommandHelpInfo? GetCommand(string commandPath)
    {
        return CommandRegistry.TryGetValue(commandPath, out CommandHelpInfo? help) ? help : null;
    }

    public static bool ContainsCommand(string commandPath)
    {
        return CommandRegistry.ContainsKey(commandPath);
    }

    public static IReadOnlyCollection<CommandHelpInfo> GetAllCommands()
    {
        // Copies the values into a new list, so later registrations do not change a collection
        // already returned.
        return CommandRegistry.Values.ToList().AsReadOnly();
    }

    #region Branches

    public static void RegisterBranch(string branchName, BranchHelpInfo help)
    {
        BranchRegistry[branchName] = help;

        // Sync DeprecatedAliases from BranchHelpInfo into DeprecatedAliasRegistry.
        // The single source of truth for deprecated aliases is now BranchHelpInfo.
        if (help.DeprecatedAliases != null)
        {
            // The IsBranch flag is discarded here; the alias map only records the old-path to
            // new-path mapping.
            foreach (var (oldCommand, newPath, _) in help.DeprecatedAliases)
            {
                // Example: branch "db" and old command "old" give key "db/old"; if the old command
                // is a help flag, the key collapses to just "db".
                var fullOldCommand = BuildCommandPath(branchName, oldCommand);
                // Aliases from an earlier registration of the same branch stay in the map; only
                // keys that are registered again are overwritten.
                DeprecatedAliasRegistry[fullOldCommand] = newPath;
            }
        }
    }

    public static string? GetDeprecatedAliasNewPath(string commandPath)
    {
        return
            DeprecatedAliasRegistry.TryGetValue(commandPath, out var newPath)
                ? newPath
                : null;
    }

    public static BranchHelpInfo? GetBranch(string branchName)
    {
        return BranchRegistry.TryGetValue(branchName, out BranchHelpInfo? help) ? help : null;
    }

    public static bool ContainsBranch(string branchName)
    {
        return BranchRegistry.ContainsKey(branchName);
    }

    public static IReadOnlyCollection<string> GetAllBranches()
    {
        return BranchRegistry.Keys.ToList().AsReadOnly();
    }

    #endregion

    #region Global entries

    public static void RegisterGlobalEntry(
        string name,
        string description,
        IReadOnlySet<SourceDialect>? supportedDialects = null)
    {
        // Appends without checking names, so registering the same name twice makes it appear
        // twice.
        GlobalEntries.Add(new GlobalHelpEntry(name, description, supportedDialects));
    }

    public static IReadOnlyList<GlobalHelpEntry> GetGlobalEntries()
    {
        // Wraps the live list rather than copying it, so entries registered later show through the
        // returned view, unlike GetAllCommands.
        return GlobalEntries.AsReadOnly();
    }

    #endregion

    #region Feature protection integration

    public static void RegisterFeatureProtectedSettings(Type settingsType)
    {
        FeatureProtectedSettingsTypes.Add(settingsType);
    }

    public static IReadOnlyCollection<Type> GetFeatureProtectedSettingsTypes()
    {
        // Returns a fresh copy of the set, so changes made through the result never reach the
        // registry.
        return FeatureProtectedSettingsTypes.ToHashSet();
    }

    #endregion

    /// <summary>
    /// Resets every registry, including the alias map derived from branch registrations, so lookups
    /// start empty again.
    /// </summary>
    internal static void Clear()
    {
        CommandRegistry.Clear();
        BranchRegistry.Clear();
        GlobalEntries.Clear();
        FeatureProtectedSettingsTypes.Clear();
        DeprecatedAliasRegistry.Clear();
    }

    /// <summary>
    /// Joins branch and command with a slash, dropping whichever part is a help flag; if both are
    /// help flags the result is the empty string.
    /// </summary>
    public static string BuildCommandPath(string branch, string command)
    {
        var branchIsHelp = HelpDetector.IsHelpFlag(branch);
        var commandIsHelp = HelpDetector.IsHelpFlag(command);

        if (commandIsHelp && branchIsHelp)
        {
            return string.Empty;
        }

        if (commandIsHelp)
        {
            return branch;
        }

        if (branchIsHelp)
        {
            return command;
        }

        return $"{branch}/{command}";
    }

    #endregion
}
