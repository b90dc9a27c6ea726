/*
 * Holds a static, process-wide switch for pandas conversion, which can only be changed through
 * SetEnablePandasConversion.
 */
using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Configuration
{
    public static class EnablePandasConversionManager
    {
        public static bool IsActive { get; private set; } = true;
        public static void SetEnablePandasConversion(WorkerExecutionParameters workerExecutionParameters)
        {
            workerExecutionParameters.AdditionalParameters.TryGetValue("IsPandasEnabled", out string isPandasEnabled);
            // A missing, empty or unparseable IsPandasEnabled value sets the switch to true.
            // "False" in any case sets it to false.
            if (!string.IsNullOrEmpty(isPandasEnabled) && bool.TryParse(isPandasEnabled, out bool IsPandasEnabledValue))
            {
                IsActive = IsPandasEnabledValue;
            }
            else
            {
                IsActive = true;
            }
        }
    }
}
