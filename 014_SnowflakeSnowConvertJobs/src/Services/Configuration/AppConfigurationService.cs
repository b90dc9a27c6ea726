/*
 * Lists the relative folders where settings schemas are searched by default.
 */
using System.Collections.Generic;
using System.IO;

namespace Snowflake.SnowConvert.Jobs.Services.Configuration;

public class AppConfigurationService
{
    public virtual List<string> GetDefaultSettingsSchemaPaths()
    {
        return ["SettingsSchemas", Path.Combine("..", "SettingsSchemas")];
    }
}
