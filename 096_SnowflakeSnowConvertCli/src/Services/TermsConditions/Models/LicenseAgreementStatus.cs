namespace Snowflake.SnowConvert.Cli.Services.TermsConditions.Models;

/// <summary>
/// Represents the status of the license agreement stored in the JSON file.
/// </summary>
public class LicenseAgreementStatus
{
    /// <summary>
    /// Gets or sets whether the license agreement has been accepted.
    /// </summary>
    public bool Accepted { get; set; }

    /// <summary>
    /// Gets or sets the version of the terms and conditions that was accepted.
    /// </summary>
    public string Version { get; set; } = string.Empty;
}

/// <summary>
/// Represents the complete license agreement file structure.
/// </summary>
public class LicenseAgreementFile
{
    /// <summary>
    /// Gets or sets the license agreement status.
    /// </summary>
    public LicenseAgreementStatus? Status { get; set; }
}
