using System;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Controller.Configuration;

[Serializable]
public class StartupOptions {
    public string Environment { get; set; } = EnvironmentNames.Dev;
    public string SessionId { get; set; } = Guid.NewGuid().ToString();
    public string InstrumentationKey { get; set; } = String.Empty;
    public bool HasPermissionToReportTelemetryData { get; set; } = false;
    public bool HasPermissionToReportAssessmentData { get; set; } = false;
    /// <summary>
    /// Directory for the log files; empty means the default location under the scai config directory.
    /// </summary>
    public string LogFilesDirectory { get; set; } = String.Empty;
    /// <summary>
    /// Expects the whole options object as JSON in the first argument. Empty args throw
    /// IndexOutOfRangeException. Any property missing from the JSON keeps its default, such as a
    /// fresh SessionId.
    /// </summary>
    public static StartupOptions ParseStartupOptions(string[] args) => JsonConvert.DeserializeObject<StartupOptions>(args[0]);
}
