/*
 * Receives telemetry from the client over a CGI connection under the "telemetry" prefix and
 * forwards it to ITelemetryService. The constructor sets a Process tag of Main in the service's
 * common tags. SubscribeConnection then registers handlers for events, metrics, errors and account
 * metadata. Each handler answers with no error once its service call returns. Account metadata
 * writes to the same common tags.
 */
using Miberia.Common.ElectronCGIAdapter;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Jobs.Services.Telemetry.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Telemetry;

///<summary>
///Process telemetry server that listens for CGI.
///</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class TelemetryServer : ICgiServer
{
    private static class Messages
    {
        public const string TrackEvent = "trackEvent";
        public const string TrackMetric = "trackMetric";
        public const string TrackError = "trackError";
        public const string SetAccountMetadata = "setAccountMetadata";
    }

    private readonly ITelemetryService telemetryService;
    private const string Process = "Process";
    private const string Main = "Main";
    public string Prefix => "telemetry";

    private void InitializeTags()
    {
        telemetryService.CommonTags[Process] = Main;
    }

    public TelemetryServer(ITelemetryService telemetryService)
    {
        this.telemetryService = telemetryService;
        // Runs before any handler is registered, so the Process tag is already set when the first
        // report arrives.
        InitializeTags();
    }

    public void SubscribeConnection(IExecutionConnection connection)
    {
        SubscribeTrackEvent(connection);
        SubscribeSetAccountMetadata(connection);
    }

    private void SubscribeTrackEvent(IExecutionConnection connection)
    {
        connection.OnAsync<TelemetryMessage,MaybeError<string>>(Messages.TrackEvent, message => 
        {
            telemetryService.TrackEvent(message.EventName, message.Data, message.Tags);
            return Task.FromResult(MaybeError<string>.NoError());
        });

        connection.OnAsync<TelemetryMetric, MaybeError<string>>(Messages.TrackMetric, message => 
        {
            telemetryService.TrackMetric(message.MetricName, message.Value, message.Tags);
            return Task.FromResult(MaybeError<string>.NoError());
        });

        // The client's message becomes a new exception object, and its error JSON and tags are
        // passed along with it.
        connection.OnAsync<TelemetryErrorEvent, MaybeError<string>>(Messages.TrackError, error => 
        {
            telemetryService.TrackException(new Exception(error.Message), error.Error, error.Tags);
            return Task.FromResult(MaybeError<string>.NoError());
        });
    }

    private void SubscribeSetAccountMetadata(IExecutionConnection connection)
    {
        connection.OnAsync<SetAccountMetadataRequest, MaybeError<string>>(Messages.SetAccountMetadata, request => 
        {
            // Both account tags are written while holding a lock on the shared tag dictionary; an
            // empty value is skipped, so any tag already set for that key stays in place.
            lock (telemetryService.CommonTags)
            {
                if (!string.IsNullOrEmpty(request.SnowflakeAccountId))
                {
                    telemetryService.CommonTags["snowflakeAccountId"] = request.SnowflakeAccountId;
                }
                if (!string.IsNullOrEmpty(request.SnowflakeUser))
                {
                    telemetryService.CommonTags["snowflakeUser"] = request.SnowflakeUser;
                }
            }
            return Task.FromResult(MaybeError<string>.NoError());
        });
    }
}
