/*
 * Sets the production licensing values. Each service URL comes from ServiceAddress given its
 * matching variable-name member. Online validation is off, the environment tag is prod, and the
 * pipe name differs from the one DevConfiguration sets.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Controller.Configuration;

[ExcludeFromCodeCoverage]
public class ProdConfiguration : LicensingConfiguration {
    public ProdConfiguration() {
        LicensingApiUrl = ServiceAddress(LicensingApiUrlVariable);
        AssessmentApiUrl = ServiceAddress(AssessmentApiUrlVariable);
        TelemetryApiUrl = ServiceAddress(TelemetryApiUrlVariable);
        PythonLicensingName = "SnowConvertPython";
        ScalaLicensingName = "SnowConvertPython";
        IsOnlineValidation = false;
        Environment = EnvironmentNames.Prod;
        SerializedRsaPublicKey = "{serialized_rsa_public_key}";
        Base64AesKey = "{base_64_aes_key}";
        PipeName = "spk";
    }
}
