/*
 * Wraps the custom-image resolution of DevChannelSpcsSetupHelper in a console spinner. The
 * operator sees the spinner message while the helper runs, and the caller gets the helper's
 * Result<string> unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Services.DevChannel;

internal static class DevChannelSpcsSetupConsoleExtensions
{
    public static async Task<Result<string>> ResolveCustomImageForSetupWithSpinnerAsync(
        this IAnsiConsole console,
        DevChannelSpcsSetupHelper helper,
        string spinnerMessage,
        string? customImage,
        string? devImageName,
        string? snowConnectionName,
        BaseSnowflakeCredentials? credentials,
        CancellationToken cancellationToken)
    {
        // The lambda's own argument is discarded. The helper gets every setup input plus the
        // caller's cancellationToken directly.
        return await console.RunWithSpinnerAsync(
            spinnerMessage,
            _ => helper.ResolveCustomImageForSetupAsync(
                customImage, devImageName, snowConnectionName, credentials, cancellationToken));
    }
}
