namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// The result of listing settings: the source language plus its flattened entries.
/// </summary>
internal sealed record CodeSettingsResult(
    string SourceLanguage,
    IReadOnlyList<CodeSettingEntry> Settings);

/// <summary>
/// One setting (a <see cref="Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models.Setting"/>
/// from the conversion catalog) flattened for output.
/// </summary>
internal sealed record CodeSettingEntry(
    string LongName,
    string? ShortName,
    string Kind,
    string Group,
    string HelpText,
    IReadOnlyList<string> Options,
    object? Default,
    bool Optional,
    bool? AllowsMultiple,
    double? Min,
    double? Max,
    object? CurrentValue);
