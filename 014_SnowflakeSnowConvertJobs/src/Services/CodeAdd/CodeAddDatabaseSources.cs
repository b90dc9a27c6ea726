/*
 * Labels for where a code-add database came from: option, map, file, or unknown.
 */
namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

public static class CodeAddDatabaseSources
{
    public const string Option = "option";
    public const string Map = "map";
    public const string File = "file";
    public const string Unknown = "unknown";
}
