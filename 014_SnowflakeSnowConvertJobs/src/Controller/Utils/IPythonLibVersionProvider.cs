using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Python;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Controller.Utils;

/// <summary>
/// Reports the versions of the Python libraries the jobs run (for the version command and telemetry).
/// </summary>
public interface IPythonLibVersionProvider
{
    PythonLibVersionInfo GetPythonLibVersions();
}
