using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.TermsConditions;

/// <summary>
/// Service for managing terms and conditions acceptance.
/// </summary>
public interface ITermsConditionsService
{
    /// <summary>
    /// Checks if the user has accepted the current version of the terms and conditions.
    /// </summary>
    bool IsAccepted();

    /// <summary>
    /// Records the user's acceptance of the current version of the terms and conditions.
    /// </summary>
    Result RecordAcceptance();

    /// <summary>
    /// Gets the terms and conditions content with the current version number.
    /// </summary>
    string GetTermsContent();
}
