/*
 * Exposes the settings-schema lookup of ConversionSettingsService over a CGI connection.
 * SubscribeConnection registers a single handler, and each request carrying a dialect string is
 * passed straight to the service, whose result, possibly null, goes back to the caller.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.ElectronCGIAdapter;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionSettings;

/// <summary>
/// CGI server for conversion settings operations.
/// Provides methods to retrieve settings schemas for different source dialects.
/// </summary>
[ExcludeFromCodeCoverage]
public class ConversionSettingsServer : ICgiServer
{
    private static class Messages
    {
        public const string GetSettingsSchema = "getSettingsSchema";
    }

    private ConversionSettingsService _conversionSettingsService;

    public ConversionSettingsServer(ConversionSettingsService conversionSettingsService)
    {
        _conversionSettingsService = conversionSettingsService;
    }

    public string Prefix => "conversionSettings";

    public void SubscribeConnection(IExecutionConnection connection)
    {
        SubscribeGetSettingsSchema(connection);
    }

    private void SubscribeGetSettingsSchema(IExecutionConnection connection)
    {
        // The handler adds no checks or error handling of its own. Unsupported dialects, missing
        // schema files and load failures all arrive here as a null schema from the service, which
        // catches its own exceptions.
        connection.On<string, SettingsSchema?>(Messages.GetSettingsSchema, (string sourceDialect) =>
        {
            return _conversionSettingsService.GetSettingsSchema(sourceDialect);
        });
    }
}
