/*
 * Exposes localization setup as an IServiceCollection extension. It adds no services; it only
 * configures Result's static localizer and returns the collection for chaining.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.SnowConvert.Results.Extensions;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddErrorsLocalization(
        this IServiceCollection services,
        string localizationPath = "Resources/Localization/Errors")
    {
        ErrorsLocalization.Configure(localizationPath);
        return services;
    }
}
