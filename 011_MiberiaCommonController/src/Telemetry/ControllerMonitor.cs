/*
 * Reports the lifecycle of a code processing run as named telemetry events: request, start and
 * finish, license validation, activation and data, parameter checks, code metrics, fingerprints,
 * uploads and errors. Most report methods build a string property map, pass it to the event
 * descriptor's UpdateState, and then send it with TrackEvent under the same event name; the error
 * reports only call TrackException. The first constructor builds the telemetry service from
 * configuration, while the second takes it injected, and Dispose disposes it in both cases. Once a
 * finish event has been sent, later finish reports are ignored, and sending one also starts a
 * flush.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.Extensions;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.TelemetryMonitor;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Common.Utils.LoggerUtils;
using Snowflake.SnowConvert.Contracts.Telemetry;
using Miberia.Product.Licensing.LicenseModel;
using Environment = System.Environment;

namespace Miberia.Common.Controller.Telemetry;

public class ControllerMonitor : Interfaces.IControllerMonitor, IDisposable
{
    /// <summary>
    /// Sends the events and is owned by this instance, since Dispose always disposes it, even when
    /// it was injected.
    /// </summary>
    private readonly ITelemetryService telemetryService;
    private readonly ExecutionDataEnvironment environmentData;
    /// <summary>
    /// Set once the finish event has been sent; later finish reports return without sending
    /// anything.
    /// </summary>
    private bool executionFinished;
    /// <summary>
    /// Receives each tracked event's name and properties through UpdateState just before the event
    /// is sent.
    /// </summary>
    private ITelemetryEventDescriptor telemetryEventDescriptor;

    /// <summary>
    /// Gets or sets whether telemetry should report events to the backend.
    /// </summary>
    public bool IsTelemetryEnabled
    {
        get => telemetryService.IsTelemetryEnabled;
        set => telemetryService.IsTelemetryEnabled = value;
    }

    /// <summary>
    /// Builds the telemetry stack itself: a configuration named after the code processor, a
    /// TelemetryClient keyed by the session id, and a TelemetryService given Product, OS and
    /// OSVersion as common properties. The descriptor argument is optional here, unlike in the
    /// other constructor.
    /// </summary>
    public ControllerMonitor(
        string instrumentationKey,
        string telemetryApiUrl,
        ExecutionDataEnvironment environmentData,
        CodeProcessorDescriptor codeProcessor,
        bool isTelemetryEnabled,
        ILogger? logger = null,
        ITelemetryEventDescriptor? telemetryEventDescriptor = null,
        ITelemetryUploader? telemetryUploader = null)
    {
        this.environmentData = environmentData;
        string appName = codeProcessor.Name;
        // Only storagePath is used; a null path means the Support folder could not be used for
        // local storage, and the warning about falling back to memory is logged only when a logger
        // was passed.
        ControllerSettings.TryGetTelemetryLocalStoragePath(out string? storagePath);
        if (storagePath == null && logger != null)
        {
            logger.LogWarning(
                "Telemetry will use in-memory storage; could not access Support folder '" +
                ControllerSettings.GetSupportFolderPath() + "'.",
                null);
        }
        // The initializer sets the storage path, which may be null, the enabled flag and the
        // optional uploader on top of the positional arguments.
        ITelemetryConfiguration telemetryConfiguration = new TelemetryConfiguration(
                                                               appName,
                                                               instrumentationKey,
                                                               telemetryApiUrl,
                                                               null,
                                                               null,
                                                               logger,
                                                               true,
                                                               true)
                                                         {
                                                             PathForLocalStorage = storagePath,
                                                             IsTelemetryEnabled = isTelemetryEnabled,
                                                             Uploader = telemetryUploader
                                                         };

        // The same session id identifies both the TelemetryService and the TelemetryClient, so
        // both share the environment's session.
        var sessionId = this.environmentData.SessionId.ToString();
        Dictionary<string, string> commonProperties = new()
                   {
                       { "Product", appName },
                       { "OS", environmentData.OS },
                       { "OSVersion", environmentData.OSVersion }
                   };
        telemetryService = new TelemetryService(
            sessionId,
            new TelemetryClient(sessionId, telemetryConfiguration, logger),
            commonProperties
        );
        this.telemetryEventDescriptor = telemetryEventDescriptor;
    }

    /// <summary>
    /// Uses a ready telemetry service and only overwrites its enabled flag; environmentData is kept
    /// for CollectSessionData.
    /// </summary>
    public ControllerMonitor(
        ExecutionDataEnvironment environmentData,
        ITelemetryService telemetryService,
        CodeProcessorDescriptor codeProcessor,
        bool isTelemetryEnabled,
        ITelemetryEventDescriptor telemetryEventDescriptor)
    {
        this.environmentData = environmentData;

        this.telemetryService = telemetryService;
        this.telemetryService.IsTelemetryEnabled = isTelemetryEnabled;

        this.telemetryEventDescriptor = telemetryEventDescriptor;
    }

    /// <summary>
    /// Unlike the other reports, failures here are caught. The map gets the exception message and
    /// is sent as "Request Execution Failed" together with the exception itself.
    /// </summary>
    public void ReportRequestExecutionEvent(
        string codeProcessorExecutionId,
        CodeProcessorDescriptor codeProcessorProductDescriptor)
    {
        Dictionary<string, string> properties = new();
        try
        {
            properties.Add("Execution id", codeProcessorExecutionId);
            properties.Add("Code processor name", codeProcessorProductDescriptor.Name);
            properties.Add("Code processor version", codeProcessorProductDescriptor.Version);

            telemetryEventDescriptor.UpdateState("Request Execution", properties);
            telemetryService.TrackEvent("Request Execution", properties);
        }
        catch (Exception ex)
        {
            // The catch reuses the same map, so whichever entries were added before the failure go
            // out with the error event.
            properties.Add("Error Message", ex.Message);

            telemetryEventDescriptor.UpdateState("Request Execution Failed", properties);
            telemetryService.TrackEvent("Request Execution Failed", properties);
            telemetryService.TrackException(ex, properties);
        }
    }

    /// <summary>
    /// Reports the worker's identity when it starts; exceptions from the descriptor or the service
    /// reach the caller.
    /// </summary>
    public void ReportExecutionStartedEvent(
        string codeProcessorExecutionId,
        CodeProcessorDescriptor codeProcessorWorkerDescriptor)
    {
        Dictionary<string, string> properties = new()
                               {
                                   { "Execution id", codeProcessorExecutionId },
                                   { "Code processor worker name", codeProcessorWorkerDescriptor.Name },
                                   { "Code processor worker version", codeProcessorWorkerDescriptor.Version }
                               };

        telemetryEventDescriptor.UpdateState("Execution started", properties);
        telemetryService.TrackEvent("Execution started", properties);
    }

    /// <summary>
    /// State holds the final result's name, and an exception message is added only when an
    /// exception report exists. The elapsed time is appended last.
    /// </summary>
    public void ReportExecutionFinishedEvent(
        string codeProcessorExecutionId,
        CodeProcessorDescriptor codeProcessorWorkerDescriptor,
        float totalExecutionTime,
        ExecutionStatus executionStatus)
    {
        if (executionFinished)
        {
            return;
        }

        Dictionary<string, string> properties = new()
                               {
                                   { "Execution id", codeProcessorExecutionId },
                                   { "State", executionStatus.FinalResult.ToString() }
                               };

        if (executionStatus.exceptionReport != null)
        {
            properties.Add("Execution exception", executionStatus.exceptionReport.Message);
        }
        // totalExecutionTime is divided by 1000 and written with invariant culture, so 2500
        // becomes "2.5" with a dot under any system locale.
        properties.Add(
            "Elapsed time",
            Convert.ToString(
                totalExecutionTime / 1000,
                CultureInfo.InvariantCulture));

        telemetryEventDescriptor.UpdateState("Execution finalized", properties);
        telemetryService.TrackEvent("Execution finalized", properties);

        // The flag is set only after tracking returns, so if UpdateState or TrackEvent throws, a
        // later call can still report the finish.
        executionFinished = true;

        // Immediately flush telemetry events to avoid reporting misalignment in the backend
        // Task.Run is used to avoid blocking the main thread in the CLI
        _ = Task.Run(() => telemetryService.Flush());
    }

    /// <summary>
    /// Convert.ToString on the bool yields "True" or "False", and the message is added only when it
    /// is non-empty.
    /// </summary>
    public void ReportLicenseValidationEvent(
        string codeProcessorExecutionId,
        string licenseKey,
        bool wasSuccessful,
        string? errorMessage = null)
    {
        Dictionary<string, string> properties = new()
                               {
                                   { "Execution id", codeProcessorExecutionId },
                                   { "License key", licenseKey },
                                   { "License validation result", Convert.ToString(wasSuccessful) }
                               };
        if (!string.IsNullOrEmpty(errorMessage))
        {
            properties.Add("License message", errorMessage);
        }

        telemetryEventDescriptor.UpdateState("License validation", properties);
        telemetryService.TrackEvent("License validation", properties);
    }

    /// <summary>
    /// Both public activation reports share the private overload below. They differ only in the
    /// property key for the license data: "License Key" here and "License File Path" in the path
    /// variant.
    /// </summary>
    public void ReportLicenseActivationEvent(
        string codeProcessorExecutionId,
        string licenseKey,
        bool wasSuccessful,
        string? errorMessage = null)
    {
        ReportLicenseActivationEvent(codeProcessorExecutionId, "License Key", licenseKey, wasSuccessful, errorMessage);
    }

    public void ReportLicenseActivationFromPathEvent(
        string codeProcessorExecutionId,
        string licensePath,
        bool wasSuccessful,
        string? errorMessage = null)
    {
        ReportLicenseActivationEvent(codeProcessorExecutionId, "License File Path", licensePath, wasSuccessful, errorMessage);
    }

    private void ReportLicenseActivationEvent(
        string codeProcessorExecutionId,
        string licenseDataType,
        string licenseData,
        bool wasSuccessful,
        string? errorMessage = null)
    {
        // licenseDataType becomes the key itself, so the event carries the key or the path under
        // the label chosen by the public wrapper.
        Dictionary<string, string> properties = new()
                               {
                                   { "Execution id", codeProcessorExecutionId },
                                   { licenseDataType, licenseData },
                                   { "License change result", Convert.ToString(wasSuccessful) }
                               };
        if (!string.IsNullOrEmpty(errorMessage))
        {
            properties.Add("License message", errorMessage);
        }

        telemetryEventDescriptor.UpdateState("License activation", properties);
        telemetryService.TrackEvent("License activation", properties);
    }

    /// <summary>
    /// Sends the license model's friendly restrictions map as the property set; the map is obtained
    /// separately for the descriptor and for the tracked event.
    /// </summary>
    public void ReportLicenseDataEvent(string codeProcessorExecutionId, ILicenseModel data)
    {
        telemetryEventDescriptor.UpdateState("License data", data.GetFriendlyRestrictions());
        telemetryService.TrackEvent("License data", data.GetFriendlyRestrictions());
    }

    public void ReportParametersValidationEvent(
        string codeProcessorExecutionId,
        bool wasSuccessful,
        string requestedExecutionMode,
        Dictionary<string, string> additionalParameters,
        string? errorMessage = null)
    {
        Dictionary<string, string> properties = new()
                               {
                                   { "Execution id", codeProcessorExecutionId },
                                   { "Execution mode", requestedExecutionMode },
                                   { "Parameters validation result", wasSuccessful.ToString() }
                               };

        if (!string.IsNullOrEmpty(errorMessage))
        {
            properties.Add("Error message", errorMessage);
        }

        // The indexer lets extra parameters override the base keys, so an additional "Execution
        // mode" entry replaces the requested mode in the sent event.
        foreach (KeyValuePair<string, string> kvpParam in additionalParameters)
        {
            properties[kvpParam.Key] = kvpParam.Value;
        }

        telemetryEventDescriptor.UpdateState("Parameters validation", properties);
        telemetryService.TrackEvent("Parameters validation", properties);
    }

    public void ReportCodeMetricsEvent(string codeProcessorExecutionId, CodeDescriptor codeDescriptor)
    {
        // The project count enumerates ProjectDescriptors with LINQ Count() on each report.
        Dictionary<string, string> properties = new()
                               {
                                   { "Execution id", codeProcessorExecutionId },
                                   { "Total units", codeDescriptor.Units.ToString() },
                                   { "Total file bytes", codeDescriptor.AllFileBytes.ToString() },
                                   { "Unit type", codeDescriptor.UnitsType },
                                   {
                                       "Projects count",
                                       codeDescriptor.ProjectDescriptors.Count().ToString()
                                   }
                               };

        telemetryEventDescriptor.UpdateState("Code metrics", properties);
        telemetryService.TrackEvent("Code metrics", properties);
    }

    /// <summary>
    /// Sends only an exception event, with no UpdateState call; the execution id and details are
    /// included only when non-empty.
    /// </summary>
    public void ReportErrorEvent(string codeProcessorExecutionId, Exception exception, string? details = null)
    {
        Dictionary<string, string> errorProperties = new();
        if (!string.IsNullOrEmpty(codeProcessorExecutionId))
        {
            errorProperties.Add("Execution id", codeProcessorExecutionId);
        }

        if (!string.IsNullOrEmpty(details))
        {
            errorProperties.Add("Error details", details);
        }

        telemetryService.TrackException(exception, errorProperties);
    }

    /// <summary>
    /// Passes an empty execution id, so the sent properties never contain "Execution id".
    /// </summary>
    public void ReportErrorEvent(Exception exception, string? details = null)
    {
        ReportErrorEvent(string.Empty, exception, details);
    }

    /// <summary>
    /// An assessment upload start carries no properties; each of the two calls gets its own fresh
    /// empty map.
    /// </summary>
    public void ReportAssessmentUploadBeginning()
    {
        telemetryEventDescriptor.UpdateState("Starting assessment upload", new Dictionary<string, string>());
        telemetryService.TrackEvent("Starting assessment upload", new Dictionary<string, string>());
    }

    public void ReportAssessmentUploadResults(UploaderResult result, string? error = null)
    {
        Dictionary<string, string> properties = new()
                                            {
                                                { "Result", result.ToString() }
                                            };
        // Checked against null only, so an empty error string is still sent as "Error".
        if (error != null)
        {
            properties["Error"] = error;
        }

        telemetryEventDescriptor.UpdateState("Finished assessment upload", properties);
        telemetryService.TrackEvent("Finished assessment upload", properties);
    }

    /// <summary>
    /// Gathers environment, host and memory data and returns it without sending anything. Memory
    /// values are the megabyte figures from GetMemoryMetrics, or zeros if collection failed,
    /// written with invariant culture.
    /// </summary>
    public Dictionary<string, string> CollectSessionData(CodeProcessorDescriptor codeProcessor)
    {
        var memoryMetrics = GetMemoryMetrics();

        var properties = new Dictionary<string, string>
                         {
                             { "Entry assembly", environmentData.EntryAssemblyName },
                             { "Entry assembly version", environmentData.EntryAssemblyVersion },
                             { "Controller version", environmentData.ControllerVersion },
                             { "Operating system", environmentData.OS },
                             { "Operating system version", environmentData.OSVersion },
                             { "Code Processor version", codeProcessor.Version },
                             { "Code processor name", codeProcessor.Name },
                             { "Computer name", Environment.MachineName },
                             {
                                 "System CPU",
                                 System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture
                                        .ToString()
                             },
                             { "Run as admin", IsAdmin().ToString() },
                             {
                                 "Total memory",
                                 memoryMetrics.Total.ToString(CultureInfo.InvariantCulture)
                             },
                             {
                                 "Memory used",
                                 memoryMetrics.Used.ToString(CultureInfo.InvariantCulture)
                             },
                             {
                                 "Memory free",
                                 memoryMetrics.Free.ToString(CultureInfo.InvariantCulture)
                             }
                         };
        return properties;
    }

    /// <summary>
    /// The fingerprint is lowercased before sending, so "AB12" and "ab12" produce the same property
    /// value.
    /// </summary>
    public void ReportFingerprintEvent(string codeProcessorExecutionId, string fingerprint)
    {
        var properties = new Dictionary<string, string>
                         {
                             { "Execution id", codeProcessorExecutionId },
                             { "Fingerprint", fingerprint.ToLower() }
                         };
        telemetryEventDescriptor.UpdateState("Fingerprint of the input code", properties);
        telemetryService.TrackEvent("Fingerprint of the input code", properties);
    }

    /// <summary>
    /// Records a switch of the active code processor; no execution id is attached.
    /// </summary>
    public void ReportChangeActiveCodeProcessor(string codeProcessorName)
    {
        Dictionary<string, string> properties = new();
        properties.Add("CodeProcessorName", codeProcessorName);

        telemetryEventDescriptor.UpdateState("Set Code Processor", properties);
        telemetryService.TrackEvent("Set Code Processor", properties);
    }

    #region Destructors
    /// <summary>
    /// Ends the telemetry session, then tells the GC that no finalization is needed for this
    /// instance.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Calls the functions to end the session and dispose.
    /// </summary>    
    protected virtual void Dispose(bool disposing)
    {
        // The disposing flag is not consulted: the session ends on every call.
        EndSession();
    }

    /// <summary>
    /// Performs tasks associated with freeing, releasing or resetting unmanaged resources.
    /// </summary>    
    private void EndSession()
    {
        // Disposes the telemetry service even when it came from the caller through the second
        // constructor, so the caller must not use it after this monitor is disposed.
        telemetryService.Dispose();
    }
    #endregion Destructors

    #region TryGetMemoryMetrics
    
    /// <summary>
    /// Any exception from the platform commands, such as a parse failure on unexpected output,
    /// yields an all-zero MemoryMetrics instead of failing CollectSessionData.
    /// </summary>
    private static Model.MemoryMetrics GetMemoryMetrics()
    {
        var memoryMetricsClient = new MemoryMetricClient();
        try
        {
            return memoryMetricsClient.GetMetrics();
        }
        catch
        {
            // Return empty metrics if memory collection fails
            return new Model.MemoryMetrics();
        }
    }
    #endregion TryGetMemoryMetrics

    /// <summary>
    /// Outside Windows this always returns false; on Windows it checks whether the current identity
    /// is in the built-in Administrators role.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool IsAdmin()
    {
        // Since macOS must not require administrator privileges to accomplish its functions, we don't check for elevated privileges on it.
        if (!System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
        {
          return false;
        }

        var identity = System.Security.Principal.WindowsIdentity.GetCurrent();
        var principal = new System.Security.Principal.WindowsPrincipal(identity);
        return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
    }

}
