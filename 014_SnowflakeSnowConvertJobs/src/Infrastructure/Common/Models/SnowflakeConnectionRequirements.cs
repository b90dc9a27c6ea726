using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using ScErrors = Snowflake.SnowConvert.Results.ScErrors;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

/// <summary>
/// Defines which Snowflake credentials are required for a specific job type.
/// </summary>
public class SnowflakeConnectionRequirements
{
    /// <summary>
    /// Gets the required fields organized by authentication method.
    /// Each key is an authentication method, and the value is the set of fields required for that method.
    /// </summary>
    public Dictionary<SnowflakeAuthMethod, HashSet<SnowflakeCredentialField>> RequiredFieldsByAuthMethod { get; init; } = new();

    /// <summary>
    /// Gets whether the Snowflake connection is required.
    /// Default: true
    /// </summary>
    public bool IsRequired { get; init; } = true;

    /// <summary>
    /// If true and IsRequired == false and some metadata loader is configured, load locally saved Snowflake config.
    /// Default: false.
    /// </summary>
    public bool LoadMetadataFromLocalConfigWhenOptional { get; init; } = false;

    /// <summary>
    /// Standard requirements: account, username, auth-method-specific fields.
    /// </summary>
    public static SnowflakeConnectionRequirements Default => RequiredWithDefaultFields(new[]
    {
        SnowflakeAuthMethod.Standard,
        SnowflakeAuthMethod.ProgrammaticAccessToken,
        SnowflakeAuthMethod.KeyPair
    });

    /// <summary>
    /// Standard requirements with non-interactive OAuth methods added.
    /// </summary>
    public static SnowflakeConnectionRequirements DefaultWithNonInteractiveOAuth => RequiredWithDefaultFields(new[]
    {
        SnowflakeAuthMethod.Standard,
        SnowflakeAuthMethod.ProgrammaticAccessToken,
        SnowflakeAuthMethod.KeyPair,
        SnowflakeAuthMethod.OAuth,
        SnowflakeAuthMethod.OAuthClientCredentials
    });

    /// <summary>
    /// Standard requirements plus single sign-on and the non-interactive OAuth methods;
    /// the OAuth authorization-code flow is not supported.
    /// </summary>
    public static SnowflakeConnectionRequirements DefaultWithSsoExceptAuthorizationCode => RequiredWithDefaultFields(new[]
    {
        SnowflakeAuthMethod.Standard,
        SnowflakeAuthMethod.ProgrammaticAccessToken,
        SnowflakeAuthMethod.KeyPair,
        SnowflakeAuthMethod.SingleSignOn,
        SnowflakeAuthMethod.OAuth,
        SnowflakeAuthMethod.OAuthClientCredentials
    });

    /// <summary>
    /// Creates requirements with the default fields for the given supported auth methods.
    /// </summary>
    public static SnowflakeConnectionRequirements RequiredWithDefaultFields(IEnumerable<SnowflakeAuthMethod> supportedAuthMethods)
    {
        // Every preset built here requires Account, plus Username except for OAuth flows other
        // than the authorization-code flow, plus the method's own fields from
        // DefaultAuthMethodFields. For example, KeyPair requires account, user and
        // private_key_file, while OAuth requires account and token.
        return new SnowflakeConnectionRequirements
        {
            IsRequired = true,
            RequiredFieldsByAuthMethod = BuildRequiredFieldsByAuthMethod(
                supportedAuthMethods,
                baseFields: new[] { SnowflakeCredentialField.Account, SnowflakeCredentialField.Username },
                authMethodFields: DefaultAuthMethodFields())
        };
    }

    /// <summary>
    /// No requirements: credentials are not required.
    /// </summary>
    public static SnowflakeConnectionRequirements None => new() { IsRequired = false };

    /// <summary>
    /// Optional Snowflake login: credentials are not validated, and locally saved Snowflake
    /// profile metadata may be loaded instead.
    /// </summary>
    public static SnowflakeConnectionRequirements OptionalWithLocalMetadata =>
        new()
        {
            IsRequired = false,
            LoadMetadataFromLocalConfigWhenOptional = true
        };

    /// <summary>
    /// Validates the provider's output against these requirements.
    /// </summary>
    /// <param name="credentials">The credentials returned by the provider</param>
    /// <param name="jobType">Job type for error messages</param>
    /// <returns>Result indicating success or missing fields</returns>
    public Result Validate(BaseSnowflakeCredentials? credentials, string jobType)
    {
        // An optional connection skips every check, so null credentials or an unknown auth method
        // still succeed.
        if (!IsRequired)
            return Result.Success();

        // A required connection with no provider output fails with JOB0003, which only carries the
        // job type.
        if (credentials == null)
        {
            return Result.Failure("JOB0003", ("JobType", jobType));
        }

        // Check auth method is supported
        if (!RequiredFieldsByAuthMethod.ContainsKey(credentials.AuthMethod))
        {
            // The supported-method list follows the dictionary's key order, which is the order the
            // presets passed their methods in, and each method is shown by its enum member value.
            var supportedMethods = string.Join(", ", RequiredFieldsByAuthMethod.Keys.Select(m => m.GetEnumMemberValue()));
            return Result.Failure(ScErrors.Jobs.UnsupportedAuthMethod(jobType, credentials.AuthMethod.GetEnumMemberValue(), supportedMethods));

        }

        // Check required fields for the auth method
        var requiredFields = RequiredFieldsByAuthMethod[credentials.AuthMethod];
        // Only the first missing field is reported, and the set has no defined order, so which
        // field is named can change. Null, empty or whitespace-only values all count as missing. A
        // field whose selector casts to a different credentials type yields null, so it also
        // counts as missing.
        var missingField = requiredFields.FirstOrDefault(f => string.IsNullOrWhiteSpace(f.GetValue(credentials)));

        // SnowflakeCredentialField is a class, so this null check detects the default that
        // FirstOrDefault returns when no field is missing.
        if (missingField != null)
        {
            return Result.Failure(ScErrors.Jobs.MissingRequiredField(jobType, missingField.Name));
        }

        return Result.Success();
    }

    /// <summary>
    /// Default set of fields required for each auth method.
    /// </summary>
    public static Dictionary<SnowflakeAuthMethod, HashSet<SnowflakeCredentialField>> DefaultAuthMethodFields()
    {
        // A new dictionary is built on every call, so callers can change the returned sets without
        // affecting other presets. SingleSignOn maps to an empty set and adds no fields beyond the
        // base fields.
        return new Dictionary<SnowflakeAuthMethod, HashSet<SnowflakeCredentialField>>
        {
            [SnowflakeAuthMethod.Standard] =
                new HashSet<SnowflakeCredentialField> { SnowflakeCredentialField.Password },

            [SnowflakeAuthMethod.ProgrammaticAccessToken] =
                new HashSet<SnowflakeCredentialField> { SnowflakeCredentialField.Pat },

            [SnowflakeAuthMethod.KeyPair] =
                new HashSet<SnowflakeCredentialField> { SnowflakeCredentialField.PrivateKeyPath },

            [SnowflakeAuthMethod.SingleSignOn] = [],

            [SnowflakeAuthMethod.OAuth] =
                new HashSet<SnowflakeCredentialField> { SnowflakeCredentialField.OAuthToken },

            [SnowflakeAuthMethod.OAuthAuthorizationCode] =
                new HashSet<SnowflakeCredentialField> { SnowflakeCredentialField.OAuthAuthorizationCodeClientId, SnowflakeCredentialField.OAuthAuthorizationCodeClientSecret },

            [SnowflakeAuthMethod.OAuthClientCredentials] =
                new HashSet<SnowflakeCredentialField> { SnowflakeCredentialField.OAuthClientId, SnowflakeCredentialField.OAuthClientSecret }
        };
    }

    /// <summary>
    /// Builds a RequiredFieldsByAuthMethod dictionary with the specified base fields for all auth methods.
    /// </summary>
    /// <param name="supportedAuthMethods">The auth methods to include</param>
    /// <param name="baseFields">Fields that should be included for all auth methods</param>
    /// <param name="authMethodFields">Optional: additional fields specific to certain auth methods</param>
    /// <returns>Dictionary mapping auth methods to their required fields</returns>
    public static Dictionary<SnowflakeAuthMethod, HashSet<SnowflakeCredentialField>> BuildRequiredFieldsByAuthMethod(
        IEnumerable<SnowflakeAuthMethod> supportedAuthMethods,
        IEnumerable<SnowflakeCredentialField> baseFields,
        Dictionary<SnowflakeAuthMethod, HashSet<SnowflakeCredentialField>>? authMethodFields = null)
    {
        // Both the base set and each per-method set are copied, so removing Username or merging in
        // specific fields never changes the caller's collections or the shared sets.
        var baseFieldsSet = new HashSet<SnowflakeCredentialField>(baseFields);
        var result = new Dictionary<SnowflakeAuthMethod, HashSet<SnowflakeCredentialField>>();

        // If a method appears more than once, the last pass overwrites the earlier entry, and both
        // passes produce the same set.
        foreach (var authMethod in supportedAuthMethods)
        {
            var fields = new HashSet<SnowflakeCredentialField>(baseFieldsSet);

            // The OAuth flows, except the authorization-code flow, drop Username even if the
            // caller listed it among the base fields. The authorization-code flow keeps the base
            // fields unchanged.
            if (authMethod.IsOAuthFlow() && authMethod != SnowflakeAuthMethod.OAuthAuthorizationCode)
            {
                fields.Remove(SnowflakeCredentialField.Username);
            }

            // Add auth-method-specific fields
            if (authMethodFields != null && authMethodFields.TryGetValue(authMethod, out var specificFields))
            {
                // A method with no entry in authMethodFields, or any method when authMethodFields
                // is null, requires only the base fields.
                fields.UnionWith(specificFields);
            }

            // The set for each method is a separate copy, so changing one method's fields later
            // does not affect any other method.
            result[authMethod] = fields;
        }

        return result;
    }
}
