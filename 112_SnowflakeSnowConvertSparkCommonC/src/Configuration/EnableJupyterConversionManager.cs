/*
 * Keeps process-wide static switches for Jupyter conversion. IsActive is reset from the worker
 * parameters on every call to SetEnableJupyterConversion.
 */
using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Configuration
{
    public class EnableJupyterConversionManager
    {
        public static bool IsActive { get; set; } = true;
        public static bool CreateSfutils { get; set; } = false;
        public static void SetEnableJupyterConversion(WorkerExecutionParameters workerExecutionParameters)
        {
            workerExecutionParameters.AdditionalParameters.TryGetValue("IsEnableJupyterConversion", out string enableJupyterConversion);
            // Only a non-empty value that bool.TryParse accepts (True or False in any case)
            // changes the switch. A missing key, or text such as "no", sets it back to true.
            if (!string.IsNullOrEmpty(enableJupyterConversion) && bool.TryParse(enableJupyterConversion, out bool isEnableJupyterConversion))
            {
                IsActive = isEnableJupyterConversion;
            }
            else
            {
                IsActive = true;
            }
        }
    }
}
