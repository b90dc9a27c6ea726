/*
 * Handles a setting whose value is one filesystem path. When the schema's TextKind is 'file' or
 * 'directory', compared without case, it checks that the path exists. The path string is stored
 * unchanged under the engine name.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

namespace Snowflake.SnowConvert.Cli.Services.DynamicSettings;

public class FileSettingHandler : SettingHandler
{
    private const string FileTextKind = "file";
    private const string DirectoryTextKind = "directory";
    public FileSettingHandler(Setting schema) : base(schema)
    {
    }

    public override bool Validate(List<string> values, [NotNullWhen(false)] out string? error)
    {
        if (values.Count != 1)
        {
            error = $"Option '--{Schema.CliLongName}' requires exactly one path value.";
            return false;
        }

        var path = values[0];
        // A missing or different TextKind skips the existence check, so any single string passes.
        // Existence is checked only at validation time.
        switch (Schema.TextKind?.ToLower())
        {
            case FileTextKind:
                if (!File.Exists(path))
                {
                    error = $"File not found for '--{Schema.CliLongName}': '{path}'";
                    return false;
                }
                break;
            case DirectoryTextKind:
                if (!Directory.Exists(path))
                {
                    error = $"Directory not found for '--{Schema.CliLongName}': '{path}'";
                    return false;
                }
                break;
        }

        error = null;
        return true;
    }

    public override void Apply(List<string> values, Dictionary<string, string> parameters)
    {
        // Relies on Validate having accepted exactly one value.
        parameters[Schema.EngineName] = values[0];
    }

    public override void ApplyDefault(Dictionary<string, string> parameters)
    {
        if (Schema.DefaultValue != null)
        {
            // The default is stored through ToString without the existence check.
            parameters[Schema.EngineName] = Schema.DefaultValue.ToString();
        }
    }
}
