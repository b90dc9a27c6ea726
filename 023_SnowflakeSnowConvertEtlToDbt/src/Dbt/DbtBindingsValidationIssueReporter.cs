/*
 * Raises the bindings-validation fallback issue and a warning at most once per instance. A null
 * error returns early without setting the flag, so a later non-null error still registers.
 */
using Microsoft.Extensions.Logging;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Registers the bindings-validation EWI exactly once per reporter instance.
/// </summary>
public sealed class DbtBindingsValidationIssueReporter
{
    private bool registered;

    public void RegisterOnce(DbtOutputBindingsValidationError? validationError, IEtlEwiService etlEwiService, ILogger logger)
    {
        if (validationError == null || registered)
        {
            return;
        }

        // The flag is set before the issue and log calls, so if either call throws, the issue is
        // not attempted again on this instance.
        registered = true;
        // The file path is passed for both of the first two arguments.
        etlEwiService.RegisterConversionLevelIssue(IssueName.DbtBindingsValidationFallback,
            validationError.FilePath,
            validationError.FilePath,
            validationError.Message);
        logger.LogWarning(
            "dbt-output-bindings.json at {FilePath} was rejected by strict validation: {Message}. Falling back to placeholder behavior.",
            validationError.FilePath,
            validationError.Message);
    }
}
