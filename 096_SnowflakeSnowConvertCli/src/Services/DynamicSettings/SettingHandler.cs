using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

namespace Snowflake.SnowConvert.Cli.Services.DynamicSettings;

public abstract class SettingHandler
{
    public Setting Schema { get; }

    protected SettingHandler(Setting schema)
    {
        // Handlers always have a schema, so subclasses read Schema without null checks.
        Schema = schema ?? throw new ArgumentNullException(nameof(schema));
    }

    /// <summary>
    /// Validates the provided values for this setting
    /// </summary>
    public abstract bool Validate(List<string> values, [NotNullWhen(false)] out string? error);

    /// <summary>
    /// Applies the setting to the parameters dictionary with the provided values.
    /// Called when the user explicitly provides this argument.
    /// </summary>
    public abstract void Apply(List<string> values, Dictionary<string, string> parameters);

    /// <summary>
    /// Applies the default value to the parameters dictionary.
    /// Called when the user does NOT provide this argument.
    /// </summary>
    public abstract void ApplyDefault(Dictionary<string, string> parameters);

    /// <summary>
    /// Applies the default value only if the parameter has not been set already.
    /// Used when user provides arguments via config file.
    /// </summary>
    public void ApplyDefaultIfMissing(Dictionary<string, string> parameters)
    {
        // A key that is present is kept even when its value is empty.
        if (!parameters.ContainsKey(Schema.EngineName))
        {
            ApplyDefault(parameters);
        }
    }

    /// <summary>
    /// Factory method to create the appropriate handler based on setting kind
    /// </summary>
    public static SettingHandler Create(Setting setting)
    {
        // An unknown kind throws while the schema loads, so the interpreter cannot be built.
        return setting.Kind switch
        {
            SettingKind.Boolean => new BooleanSettingHandler(setting),
            SettingKind.Choice => new ChoiceSettingHandler(setting),
            SettingKind.Int => new IntSettingHandler(setting),
            SettingKind.Float => new FloatSettingHandler(setting),
            SettingKind.Text => new TextSettingHandler(setting),
            SettingKind.List => new ListSettingHandler(setting),
            SettingKind.File => new FileSettingHandler(setting),
            _ => throw new NotSupportedException($"Unknown setting kind: {setting.Kind}")
        };
    }
}
