namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

/// <summary>
/// Static constants used for the Execution Info File
/// </summary>
public static class ExecutionInfoFileConstants
{
    /// <summary>
    /// The execution id
    /// </summary>
    public const string ExecutionID = "EXECUTION_ID";

    /// <summary>
    /// The execution timestamp
    /// </summary>
    public const string ExecutionTimestamp = "EXECUTION_TIMESTAMP";

    /// <summary>
    /// The customer's license key
    /// </summary>
    public const string CustomerLicense = "CUSTOMER_LICENSE";

    /// <summary>
    /// The client's email
    /// </summary>
    public const string ClientEmail = "CLIENT_EMAIL";

    /// <summary>
    /// The current SMA version
    /// </summary>
    public const string ToolVersion = "TOOL_VERSION";

    /// <summary>
    /// Tool name
    /// </summary>
    public const string ToolName = "TOOL_NAME";

    /// <summary>
    /// The generated readiness score
    /// </summary>
    public const string ReadinessScore = "READINESS_SCORE";

    /// <summary>
    /// The readiness score's margin of error
    /// </summary>
    public const string MarginError = "MARGIN_ERROR";

    /// <summary>
    /// The project's fingerprint
    /// </summary>
    public const string ProjectFingerprint = "PROJECT_FINGERPRINT";

    /// <summary>
    /// The mapping version applied
    /// </summary>
    public const string MappingVersion = "MAPPING_VERSION";

    /// <summary>
    /// The conversion score
    /// </summary>
    public const string ConversionScore = "CONVERSION_SCORE";
    
    /// <summary>
    /// The value for unsupported or null entries
    /// </summary>
    public const string Na = "N/A";
}
