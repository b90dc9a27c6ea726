using System;
using Newtonsoft.Json;
using Snowflake.SnowConvertDesktop.Utils;

namespace Snowflake.SnowConvertDesktop;

[Serializable]
public class StartupOptions {
    public string Environment { get; set; } = EnvironmentNames.Dev;
    public string SessionId { get; set; } = Guid.NewGuid().ToString();
    public string InstrumentationKey { get; set; } = String.Empty;
    public bool HasPermissionToReportTelemetryData { get; set; } = false;
    public bool HasPermissionToReportAssessmentData { get; set; } = false;
    /// <summary>
    /// Expects the whole options object as JSON in the first argument. Empty args throw
    /// IndexOutOfRangeException. Any property missing from the JSON keeps its default, such as a
    /// fresh SessionId.
    /// </summary>
    public static StartupOptions ParseStartupOptions(string[] args) => JsonConvert.DeserializeObject<StartupOptions>(args[0]);
}
