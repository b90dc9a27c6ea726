namespace Snowflake.SnowConvert.Cli.Infrastructure;

/// <summary>
/// Reads the aliases held in a Spectre.Console.Cli option template, for example
/// <c>-c|--connection-id &lt;ID&gt;</c>.
/// </summary>
public static class CommandOptionTemplate
{
    /// <summary>
    /// Returns the last alias, e.g. <c>--connection-id</c> for <c>-c|--connection-id</c>.
    /// </summary>
    public static string FlagName(string template) => FlagAliases(template).Last();

    /// <summary>
    /// Returns the first alias, e.g. <c>-c</c> for <c>-c|--connection-id</c>.
    /// </summary>
    public static string ShortFlagName(string template) => FlagAliases(template).First();

    /// <summary>
    /// Returns every alias joined by '/', e.g. <c>-c/--connection-id</c>.
    /// </summary>
    public static string JoinedFlagNames(string template) =>
        string.Join('/', FlagAliases(template));

    // The aliases sit before the first space: anything after it is the value
    // placeholder. Only that leading part is split on '|'.
    private static string[] FlagAliases(string template) =>
        template.Split(' ')[0].Split('|');
}
