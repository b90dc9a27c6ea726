using System;
using System.Collections.Generic;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller;
using Miberia.Common.Controller.Utilities;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Product.Licensing.Manager.DTOs;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;

namespace Snowflake.SnowConvert.Jobs.Controller;

public partial class ControllerBuilder
{
    /// <summary>
    /// Settings of the isolation controller: the session and permissions come from the startup
    /// options; the service addresses, the pipe name and the keys the licences are checked with
    /// come from the environment's configuration. Every factory is a code processor the controller
    /// can switch to; the generic scanner runs as an additional worker next to it.
    /// </summary>
    private static IsolationControllerSettings BuildIsolationControllerSettings(
        LicensingConfiguration licensingConfiguration,
        StartupOptions startupOptions,
        ICodeProcessor product,
        List<IsolatedCodeProcessorFactory> codeProcessorFactories,
        bool useSessionIdAsExecutionId,
        ITelemetryUploader telemetryUploader)
    {
        var keySuite = new KeySuite
        {
            AesKey = DecodeAesKey(licensingConfiguration.Base64AesKey),
            SerializedRsaPublicKey = licensingConfiguration.SerializedRsaPublicKey,
        };

        var settings = new IsolationControllerSettings(
            Guid.Parse(startupOptions.SessionId),
            startupOptions.InstrumentationKey,
            product,
            codeProcessorFactories,
            licensingConfiguration.AssessmentApiUrl,
            licensingConfiguration.TelemetryApiUrl,
            licensingConfiguration.PipeName,
            startupOptions.HasPermissionToReportTelemetryData,
            startupOptions.HasPermissionToReportAssessmentData,
            keySuite,
            AdditionalCodeProcessorsFactory,
            useSessionIdAsExecutionId: useSessionIdAsExecutionId)
        {
            TelemetryUploader = telemetryUploader,
        };
        return settings;
    }

    /// <summary>
    /// A configuration whose key was not filled in at build time (it still holds its placeholder)
    /// yields an empty key: every licence then fails its check instead of the program failing to
    /// start.
    /// </summary>
    private static byte[] DecodeAesKey(string base64AesKey)
    {
        var buffer = new byte[base64AesKey?.Length ?? 0];
        return Convert.TryFromBase64String(base64AesKey ?? string.Empty, buffer, out var written)
            ? buffer[..written]
            : [];
    }
}
