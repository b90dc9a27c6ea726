/*
 * Builds a connection string step by step. Each call appends a key=value pair followed by ';' and
 * returns the same builder, so calls chain. ToString returns everything appended so far.
 */
using System.Data.Common;
using System.Text;
using Snowflake.SmaDataSource.constants;
using Snowflake.SmaDataSource.interfaces;
using Snowflake.SmaDataSource.models;

namespace Snowflake.SmaDataSource.helpers;

public class ConnectionStringBuilder
{
    /// <summary>
    /// Accumulated text, e.g. "account=a;user=u;", which always ends with ';' once a pair is added.
    /// </summary>
    private readonly StringBuilder stringBuilder = new();
    
    /// <summary>
    /// A null value adds nothing. When overrideKey is non-null, it is written in place of key.
    /// </summary>
    public ConnectionStringBuilder Add(string key, string? value, string? overrideKey = null)
    {
        if (value != null) 
        {
            // Values are quoted as needed, so a value holding ';' or '=' stays within its pair.
            var pair = new StringBuilder();
            DbConnectionStringBuilder.AppendKeyValuePair(pair, overrideKey ?? key, value);
            stringBuilder.Append(pair).Append(';');
        }
        return this;
    }
    
    public ConnectionStringBuilder AddAuthentication(ICredentials credentials)
    {
        // Anything that is not Credentials, or has no authentication type, leaves the string
        // unchanged.
        if (credentials is not Credentials snowflakeCredentials || snowflakeCredentials.AuthenticationType is null) return this;
        switch (snowflakeCredentials.AuthenticationType)
        {
            case SfAuthenticationTypeConstants.Password:
                // If Password is null, Add skips it, so no password pair appears.
                Add("password",snowflakeCredentials.Password!);
                break;
            case SfAuthenticationTypeConstants.OAuth:
                // The override wins, so the Pat value is written as "token=...".
                Add("pat",snowflakeCredentials.Pat!,"token");
                break;
            case SfAuthenticationTypeConstants.Pat:
                // For PAT, the token is sent under the password key.
                Add("password",snowflakeCredentials.Pat!);
                break;
            case SfAuthenticationTypeConstants.SSO:
                Add("authenticator","externalbrowser");
                break;
            // Key Pair adds nothing here. Unmatched type names also add nothing.
            case SfAuthenticationTypeConstants.KeyPair:
                break;
        }
        return this;
    }

    public override string ToString()
    {
        return stringBuilder.ToString();
    }
}
