/*
 * Defines the string tokens sent over a pipe between a parent process and a code processor:
 * request names in CodeProcessor, and replies and updates in CodeProcessorResponse. For 12 of the
 * 15 requests, the matching reply is the request value plus "Response". The other three requests,
 * and the update, acknowledgement and descriptor tokens in the response class, have no such
 * pairing.
 */
namespace Snowflake.SnowConvertDesktop.Common.Utils;

/// <summary>
/// Provides a set of static strings that represent all the communication messages between a parent process
/// and code processor.
/// </summary>
public static class PipeMessage
{
    public static class CodeProcessor
    {
        public const string GetName = "getName";
        public const string RequiresLicense = "requiresLicense";
        public const string MustValidateScope = "mustValidateScope";
        public const string IsAssessmentAutomaticallyUploaded = "isAssessmentAutomaticallyUploaded";
        public const string GetCodeDescriptor = "getCodeDescriptor";
        public const string ValidateParameters = "validateParameters";
        /// <summary>
        /// The value drops the "get" in the constant's name, so both sides must share this constant
        /// rather than derive the text from the name. The reply keeps the same stem:
        /// supportedExtensionsResponse.
        /// </summary>
        public const string GetSupportedExtensions = "supportedExtensions";
        public const string Execute = "execute";
        public const string ExecuteArrangeOnly = "executeArrangeOnly";
        public const string ExecuteEtlArrangeOnly = "executeEtlArrangeOnly";
        public const string ValidateScope = "validateScope";
        public const string Cancel = "cancel";
        public const string SetLogger = "setLogger";
        /// <summary>
        /// The reply token for this read is progressDescriptorResponse, without the "read" prefix,
        /// unlike the suffix pairing of the earlier requests.
        /// </summary>
        public const string ReadProgressDescriptor = "readProgressDescriptor";
        public const string ReadScopeValidationProgressDescriptor = "readScopeValidationProgressDescriptor";
    }

    public static class CodeProcessorResponse
    {
        public const string GetName = "getNameResponse";
        public const string RequiresLicense = "requiresLicenseResponse";
        public const string IsAssessmentAutomaticallyUploaded = "isAssessmentAutomaticallyUploadedResponse";
        public const string MustValidateScope = "mustValidateScopeResponse";
        public const string GetCodeDescriptor = "getCodeDescriptorResponse";
        public const string ValidateParameters = "validateParametersResponse";
        public const string GetSupportedExtensions = "supportedExtensionsResponse";
        /// <summary>
        /// Update tokens share the descriptor stem with ProgressDescriptorResponse but are separate
        /// values, so a receiver has to compare the whole string.
        /// </summary>
        public const string ProgressDescriptorUpdate = "progressDescriptorUpdate";
        public const string ScopeValidationProgressDescriptorUpdate = "scopeValidationProgressDescriptorUpdate";
        public const string Execute = "executeResponse";
        public const string ExecuteArrangeOnly = "executeArrangeOnlyResponse";
        public const string ExecuteEtlArrangeOnly = "executeEtlArrangeOnlyResponse";
        public const string ValidateScope = "validateScopeResponse";
        public const string Cancel = "cancelResponse";
        public const string Ok = "ok";
        public const string FinishWritingToOriginalLog = "finishWritingToOriginalLog";
        public const string ProgressDescriptorResponse = "progressDescriptorResponse";
        public const string ScopeValidationProgressDescriptorResponse = "scopeValidationProgressDescriptorResponse";
    }
}
