/*
 * Builds a JSON localizer rooted under the application's base directory and installs it as the
 * localizer Result uses for error text.
 */
namespace Snowflake.SnowConvert.Results.Extensions;

public static class ErrorsLocalization
{
    public static void Configure(string localizationPath = "Resources/Localization/Errors")
    {
        var fullPath = Path.Combine(AppContext.BaseDirectory, localizationPath);
        var localizer = new NestedJsonStringLocalizer(fullPath);
        Result.ConfigureLocalization(localizer);
    }
}
