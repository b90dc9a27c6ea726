using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

/// <summary>
/// Represents a conversion setting configuration schema from a JSON file.
/// </summary>
public class Setting
{
    /// <summary>
    /// The API kind identifier (e.g., "unitTestCreation", "dataMovement").
    /// </summary>
    [JsonProperty("kind")]
    public required SettingKind Kind { get; set; }

    /// <summary>
    /// The display title for the UI.
    /// </summary>
    [JsonProperty("title")]
    public required string Title { get; set; }

    /// <summary>
    /// Logical grouping for UI layout. This value is UI-only and is not used by the backend.
    /// </summary>
    [JsonProperty("group")]
    public string? Group { get; set; }

    /// <summary>
    /// Default subtab to open when the setting is displayed. This value is UI-only.
    /// May only be used on top-level settings.
    /// </summary>
    [JsonProperty("defaultSubTab")]
    public string? DefaultSubTab { get; set; }

    /// <summary>
    /// Logical subgroup label for UI layout. This value is UI-only and is not used by the backend.
    /// </summary>
    [JsonProperty("subgroup")]
    public string? Subgroup { get; set; }

    /// <summary>
    /// CLI long name (e.g., "--issues-as-errors").
    /// </summary>
    [JsonProperty("cliLongName")]
    public required string CliLongName { get; set; }

    /// <summary>
    /// CLI short name (e.g., "-e").
    /// </summary>
    [JsonProperty("cliShortName")]
    public string? CliShortName { get; set; }

    /// <summary>
    /// Engine configuration property name (e.g., "issueSettings.issuesAsErrors").
    /// </summary>
    [JsonProperty("engineName")]
    public required string EngineName { get; set; }

    /// <summary>
    /// Help text shown in CLI.
    /// </summary>
    [JsonProperty("helpText")]
    public required string HelpText { get; set; }

    /// <summary>
    /// Extended description shown in UI tooltips.
    /// </summary>
    [JsonProperty("description")]
    public string? Description { get; set; }

    /// <summary>
    /// Documentation page URL key (e.g., "unit-tests-generation").
    /// </summary>
    [JsonProperty("documentationLinkKey")]
    public string? DocumentationLinkKey { get; set; }

    /// <summary>
    /// Whether this setting is hidden from the UI.
    /// </summary>
    [JsonProperty("hidden")]
    public bool Hidden { get; set; }

    /// <summary>
    /// Child settings if this is a parent setting (e.g., dataValidation has score/rowCount/checksum children).
    /// </summary>
    [JsonProperty("subSettings")]
    public List<Setting>? SubSettings { get; set; }

    /// <summary>
    /// If true, this setting is CLI-only and cannot be set through the UI.
    /// </summary>
    [JsonProperty("isOnlyCLI")]
    public bool IsOnlyCLI { get; set; }

    /// <summary>
    /// If true, this is a custom command (e.g., dataMovement output type) that cannot be set via --setting.
    /// Custom settings will not appear in error messages when users try to use --setting incorrectly.
    /// </summary>
    [JsonProperty("isCustom")]
    public bool IsCustom { get; set; }

    /// <summary>
    /// If set, this is a flag/option without an associated choice value (e.g., --verbose).
    /// Option flags will not appear in error messages when users try to use --setting incorrectly.
    /// </summary>
    [JsonProperty("option")]
    public string? Option { get; set; }

    /// <summary>
    /// If set, this setting must be passed via CLI as its main CLI setting + the CLI setting represent the engine name.
    /// This indicates which engine definition name should be validated or assigned to this setting.
    /// </summary>
    [JsonProperty("mainSettingEngineName")]
    public string? MainSettingEngineName { get; set; }

    /// <summary>
    /// Whether this setting can be null (not set). Defaults to false.
    /// </summary>
    [JsonProperty("optional")]
    public bool Optional { get; set; }

    /// <summary>
    /// Default value when setting is not specified. Also used to infer type (checkbox, text, number).
    /// </summary>
    [JsonProperty("defaultValue")]
    public object? DefaultValue { get; set; }

    /// <summary>
    /// Available options for dropdown fields.
    /// </summary>
    [JsonProperty("options")]
    public List<string>? Options { get; set; }

    /// <summary>
    /// Whether multiple choices can be selected for this setting.
    /// </summary>
    [JsonProperty("allowsMultipleChoices")]
    public bool? AllowsMultipleChoices { get; set; }

    /// <summary>
    /// Whether this is a text field or a single char.
    /// </summary>
    [JsonProperty("textKind")]
    public string? TextKind { get; set; }

    /// <summary>
    /// Regex pattern for validation.
    /// </summary>
    [JsonProperty("regex")]
    public string? Regex { get; set; }

    /// <summary>
    /// Placeholder text for empty input fields.
    /// </summary>
    [JsonProperty("placeholder")]
    public string? Placeholder { get; set; }

    /// <summary>
    /// Minimum numeric value.
    /// </summary>
    [JsonProperty("minValue")]
    public double? MinValue { get; set; }

    /// <summary>
    /// Maximum numeric value.
    /// </summary>
    [JsonProperty("maxValue")]
    public double? MaxValue { get; set; }

    /// <summary>
    /// JSON Schema type: "boolean", "string", or "number".
    /// This is the canonical type — prefer it over TextKind or MinValue/MaxValue heuristics.
    /// </summary>
    [JsonProperty("type")]
    public string? Type { get; set; }

    /// <summary>
    /// JSON Schema format hint: "identifier", "file-path", or other specialized string formats.
    /// Null for regular strings and all non-string types.
    /// </summary>
    [JsonProperty("format")]
    public object? Format { get; set; }

    /// <summary>
    /// If true, this setting should be ignored when applying options.
    /// Used for deprecated or internal settings.
    /// </summary>
    [JsonProperty("ignore")]
    public bool Ignore { get; set; }
}
