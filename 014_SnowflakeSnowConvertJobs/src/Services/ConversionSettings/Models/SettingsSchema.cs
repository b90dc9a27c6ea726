using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

/// <summary>
/// Represents the complete settings schema from a JSON settings file.
/// This is a type alias for a list of Setting items.
/// </summary>
public class SettingsSchema : List<Setting>
{
}
