namespace Snowflake.SnowConvert.Jobs.Controller.Configuration;

/// <summary>
/// Settings of one environment (see <see cref="ProdConfiguration"/> and <see cref="DevConfiguration"/>):
/// the service addresses, the licence product name of every code processor, the keys the licences
/// are checked with, and the base name of the pipe the child engines listen on.
/// </summary>
public abstract class LicensingConfiguration {
    /// <summary>
    /// Settings (environment variables) that give the service addresses of every environment. An
    /// unset variable leaves the address empty, and nothing is sent to that service.
    /// </summary>
    public const string LicensingApiUrlVariable = "SCAI_LICENSING_API_URL";
    public const string AssessmentApiUrlVariable = "SCAI_ASSESSMENT_API_URL";
    public const string TelemetryApiUrlVariable = "SCAI_TELEMETRY_API_URL";

    protected static string ServiceAddress(string variable) =>
        System.Environment.GetEnvironmentVariable(variable)?.Trim() ?? string.Empty;

    public string Environment { get; set; } = EnvironmentNames.Dev;
    public string LicensingApiUrl { get; set; } = string.Empty;
    public string AssessmentApiUrl { get; set; } = string.Empty;
    public string TelemetryApiUrl { get; set; } = string.Empty;
    public bool IsOnlineValidation { get; set; }

    /// <summary>
    /// Whether an assessment run needs a licence too ("true", case ignored); any other value lets
    /// assessments run without one.
    /// </summary>
    public string RequestAssessmentLicense { get; set; } = "true";

    public string SerializedRsaPublicKey { get; set; } = string.Empty;
    public string Base64AesKey { get; set; } = string.Empty;

    /// <summary>
    /// Base name of the pipe; <c>ControllerBuilder.BuildController</c> completes it with a random
    /// suffix.
    /// </summary>
    public string PipeName { get; set; } = string.Empty;

    // Licence product names, one per code processor. The SQL products follow the names the licence
    // validator knows ("SnowConvert" for Teradata, "SnowConvert-Oracle", "SnowConvert-SQLServer",
    // "SnowConvert-GoogleBigQuery", "SnowConvert-AmazonRedshift"); the others are formed the same way
    // from their product names.
    public string TeradataLicensingName { get; set; } = "SnowConvert";
    public string OracleLicensingName { get; set; } = "SnowConvert-Oracle";
    public string SqlServerLicensingName { get; set; } = "SnowConvert-SQLServer";
    public string RedshiftLicensingName { get; set; } = "SnowConvert-AmazonRedshift";
    public string BigQueryLicensingName { get; set; } = "SnowConvert-GoogleBigQuery";
    public string SynapseLicensingName { get; set; } = "SnowConvert-AzureSynapse";
    public string SybaseLicensingName { get; set; } = "SnowConvert-Sybase";
    public string GreenplumLicensingName { get; set; } = "SnowConvert-Greenplum";
    public string DatabricksLicensingName { get; set; } = "SnowConvert-Databricks";
    public string PostgresqlLicensingName { get; set; } = "SnowConvert-Postgresql";
    public string NetezzaLicensingName { get; set; } = "SnowConvert-Netezza";
    public string VerticaLicensingName { get; set; } = "SnowConvert-Vertica";
    public string HiveLicensingName { get; set; } = "SnowConvert-Hive";
    public string Db2LicensingName { get; set; } = "SnowConvert-IBMDB2";
    public string DruidLicensingName { get; set; } = "SnowConvert-ApacheDruid";
    public string PythonLicensingName { get; set; } = string.Empty;
    public string ScalaLicensingName { get; set; } = string.Empty;
}
