using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

/// <summary>
/// The value type of a conversion setting in the settings schema ("kind"); it decides how the
/// setting is read and validated.
/// </summary>
[JsonConverter(typeof(StringEnumConverter), typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
public enum SettingKind
{
    Boolean,
    Choice,
    Int,
    Float,
    Text,
    List,
    File,
}
