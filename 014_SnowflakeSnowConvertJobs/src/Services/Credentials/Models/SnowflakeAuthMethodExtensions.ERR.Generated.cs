namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using System.Diagnostics.CodeAnalysis;
/// <summary>Extensions on the <see cref="SnowflakeAuthMethod"/> enum.</summary>
public static class SnowflakeAuthMethodExtensions
{
    /// <summary>
    /// C# extension block: these members read as instance methods on SnowflakeAuthMethod values.
    /// </summary>
    extension(SnowflakeAuthMethod authMethod)
    {
        /// <summary>True for any OAuth-based flow (browser, token, or client credentials).</summary>
        public bool IsOAuthFlow() => authMethod switch
        {
                SnowflakeAuthMethod.OAuth or SnowflakeAuthMethod.OAuthAuthorizationCode or SnowflakeAuthMethod.OAuthClientCredentials => true,
                _ => false,
        };
        /// <summary>True when a user is required (every flow except OAuth token and OAuth client credentials).</summary>
        public bool RequiresUser() => authMethod != SnowflakeAuthMethod.OAuth && authMethod != SnowflakeAuthMethod.OAuthClientCredentials;
        /// <summary>True only for the classic password flow.</summary>
        public bool PromptsForMfaOnEveryLogin() => authMethod == SnowflakeAuthMethod.Standard;
        /// <summary>True for flows that sign the user in through a browser (federated SSO or OAuth authorization code).</summary>
        public bool SignsInThroughBrowser() => authMethod == SnowflakeAuthMethod.SingleSignOn || authMethod == SnowflakeAuthMethod.OAuthAuthorizationCode;
    }
}
