namespace Snowflake.SnowConvertDesktop.Common.Utils;

/// <summary>
/// Message tags as the pipe host names them; the values are the wire names of
/// <see cref="PipeMessage"/>, which the clients send and wait for.
/// </summary>
public static class Codes
{
    public const string RetrieveProductNameRequest = PipeMessage.CodeProcessor.GetName;
    public const string RetrieveProductNameResponse = PipeMessage.CodeProcessorResponse.GetName;
    public const string RetrieveIsGenerationSummaryReportUploadedRequest = PipeMessage.CodeProcessor.IsAssessmentAutomaticallyUploaded;
    public const string RetrieveIsGenerationSummaryReportUploadedResponse = PipeMessage.CodeProcessorResponse.IsAssessmentAutomaticallyUploaded;
    public const string RetrieveRequiresScopeValidationRequest = PipeMessage.CodeProcessor.MustValidateScope;
    public const string RetrieveRequiresScopeValidationResponse = PipeMessage.CodeProcessorResponse.MustValidateScope;
    public const string RetrieveRequiresLicenseRequest = PipeMessage.CodeProcessor.RequiresLicense;
    public const string RetrieveRequiresLicenseResponse = PipeMessage.CodeProcessorResponse.RequiresLicense;
    public const string RetrieveSupportedExtensionsRequest = PipeMessage.CodeProcessor.GetSupportedExtensions;
    public const string RetrieveSupportedExtensionsResponse = PipeMessage.CodeProcessorResponse.GetSupportedExtensions;
    public const string RetrieveCodeDescriptorViaExtensionRequest = PipeMessage.CodeProcessor.GetCodeDescriptor;
    public const string RetrieveCodeDescriptorViaExtensionResponse = PipeMessage.CodeProcessorResponse.GetCodeDescriptor;
    public const string ValidateParametersRequest = PipeMessage.CodeProcessor.ValidateParameters;
    public const string ValidateParametersResponse = PipeMessage.CodeProcessorResponse.ValidateParameters;
    public const string ValidateScopeRequest = PipeMessage.CodeProcessor.ValidateScope;
    public const string ValidateScopeResponse = PipeMessage.CodeProcessorResponse.ValidateScope;
    public const string ExecuteRequest = PipeMessage.CodeProcessor.Execute;
    public const string ExecuteResponse = PipeMessage.CodeProcessorResponse.Execute;
    public const string ExecuteArrangeOnlyRequest = PipeMessage.CodeProcessor.ExecuteArrangeOnly;
    public const string ExecuteArrangeOnlyResponse = PipeMessage.CodeProcessorResponse.ExecuteArrangeOnly;
    public const string ExecuteEtlArrangeOnlyRequest = PipeMessage.CodeProcessor.ExecuteEtlArrangeOnly;
    public const string ExecuteEtlArrangeOnlyResponse = PipeMessage.CodeProcessorResponse.ExecuteEtlArrangeOnly;
    public const string RetrieveProgressRequest = PipeMessage.CodeProcessor.ReadProgressDescriptor;
    public const string RetrieveScopeValidationProgressRequest = PipeMessage.CodeProcessor.ReadScopeValidationProgressDescriptor;
    public const string SetLoggerRequest = PipeMessage.CodeProcessor.SetLogger;

    /// <summary>
    /// The clients wait for "ok" after setting the logger.
    /// </summary>
    public const string UnsetLoggerResponse = PipeMessage.CodeProcessorResponse.Ok;

    /// <summary>
    /// Liveness check, answered with <see cref="OkResponse"/>.
    /// </summary>
    public const string PingRequest = "ping";
    public const string OkResponse = PipeMessage.CodeProcessorResponse.Ok;

    /// <summary>
    /// Tells the client that the engine takes over the log file, so the client closes its own
    /// writer on it.
    /// </summary>
    public const string FlushLogRequest = PipeMessage.CodeProcessorResponse.FinishWritingToOriginalLog;
}
