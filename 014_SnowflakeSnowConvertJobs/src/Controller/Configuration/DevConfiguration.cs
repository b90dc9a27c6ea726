using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Controller.Configuration;

/// <summary>
/// Settings for the dev environment. The braced values are placeholders meant to be replaced before
/// the app runs.
/// </summary>
[ExcludeFromCodeCoverage]
public class DevConfiguration : LicensingConfiguration {
    public DevConfiguration() {
        LicensingApiUrl = ServiceAddress(LicensingApiUrlVariable);
        AssessmentApiUrl = ServiceAddress(AssessmentApiUrlVariable);
        TelemetryApiUrl = ServiceAddress(TelemetryApiUrlVariable);
        PythonLicensingName = "SnowConvertPython";
        // Reuses the Python licensing name.
        ScalaLicensingName = "SnowConvertPython";
        IsOnlineValidation = false;
        Environment = EnvironmentNames.Dev;
        SerializedRsaPublicKey = "{serialized_rsa_public_key}";
        Base64AesKey = "{base_64_aes_key}";
        // The release build fills the "{pipe_name}" placeholder; unfilled, every run cut it to the one name
        // "{pipe_" and concurrent runs met on one pipe. "scd" is IsolatedCodeProcessor's own default.
        PipeName = "scd";
    }
}
