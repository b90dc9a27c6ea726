using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Settings;

/// <summary>
/// One tunable user setting: its key, its <c>SCAI_*</c> override, how a value is parsed and stored
/// in <see cref="ScaiSettings"/>, and how its effective value is resolved.
/// </summary>
public abstract class SettingDescriptor
{
    /// <summary>Canonical key in the settings file and on the command line.</summary>
    public abstract string Key { get; }

    /// <summary>The environment variable that overrides the file, or null when there is none.</summary>
    public abstract string? EnvironmentVariableName { get; }

    public abstract string Description { get; }

    /// <summary>Accepted values as shown to the user (e.g. <c>true | false</c>).</summary>
    public abstract string ValueSyntax { get; }

    /// <summary>The value stored in the file, null when the key is absent.</summary>
    public abstract object? GetValue(ScaiSettings settings);

    /// <summary>Parses command-line text into the value to store.</summary>
    public abstract Result<object> Parse(string valueText);

    /// <summary>Stores <paramref name="value"/> in <paramref name="settings"/>.</summary>
    public abstract void Apply(object? value, ScaiSettings settings);

    /// <summary>Removes the key from <paramref name="settings"/>.</summary>
    public abstract void Reset(ScaiSettings settings);

    /// <summary>The effective value and the source that supplied it (environment, file, built-in or default).</summary>
    public abstract ResolvedSetting Resolve(ScaiSettings settings);
}
