/*
 * Uses reflection on a Spectre settings type to map every option alias to one canonical name, then
 * scans the raw arguments for tokens that name those aliases. The result is sorted ordinally and
 * holds no duplicates, so a flag given twice, or under two aliases, counts once.
 */
using System.Reflection;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Telemetry;

/// <summary>Lists the sanitized names of the command options the caller set on the command line.</summary>
public static class CommandFlagExtractor
{
    public static IReadOnlyList<string> ExtractSetFlagNames(Type settingsType, IReadOnlyList<string>? args)
    {
        // Null or empty input, or a type with no option properties, yields an empty list.
        if (settingsType is null || args is null || args.Count == 0)
        {
            return Array.Empty<string>();
        }

        var aliasMap = BuildAliasMap(settingsType);
        if (aliasMap.Count == 0)
        {
            return Array.Empty<string>();
        }

        var set = new SortedSet<string>(StringComparer.Ordinal);
        foreach (var token in args)
        {
            // Everything after a bare -- is positional, so scanning stops there.
            if (token == "--")
            {
                break;
            }

            // A lone - is skipped. For --name=value only the part before '=' is looked up, so
            // --connection-id=abc matches --connection-id.
            if (token.Length >= 2 && token[0] == '-')
            {
                var name = token;
                var equalsIndex = name.IndexOf('=');
                if (equalsIndex >= 0)
                {
                    name = name[..equalsIndex];
                }

                if (aliasMap.TryGetValue(name, out var alias))
                {
                    set.Add(alias);
                }
            }
        }

        return [.. set];
    }

    private static Dictionary<string, string> BuildAliasMap(Type settingsType)
    {
        var map = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var property in settingsType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            var attr = property.GetCustomAttribute<CommandOptionAttribute>();
            if (attr is null)
            {
                continue;
            }

            // Dashes are stripped from the stored names. The first long name is canonical, or the
            // first short name when there is no long one, e.g. -c|--connection-id maps both -c and
            // --connection-id to connection-id.
            var longNames = attr.LongNames.Select(n => n.TrimStart('-')).Where(n => n.Length > 0).ToList();
            var shortNames = attr.ShortNames.Select(n => n.TrimStart('-')).Where(n => n.Length > 0).ToList();
            var canonical = longNames.FirstOrDefault() ?? shortNames.FirstOrDefault();
            if (canonical is null)
            {
                continue;
            }

            foreach (var ln in longNames)
            {
                map["--" + ln] = canonical;
            }

            foreach (var sn in shortNames)
            {
                map["-" + sn] = canonical;
            }
        }
        return map;
    }
}
