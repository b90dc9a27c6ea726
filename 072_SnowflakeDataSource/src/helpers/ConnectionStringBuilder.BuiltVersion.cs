/*
 * Accumulates a connection string one key=value pair at a time, each followed by ';'. Add and
 * AddAuthentication return the same instance so calls can be chained, and ToString returns the
 * text built so far.
 */
using System.Data.Common;
using System.Text;
using Snowflake.DataSource.constants;
using Snowflake.DataSource.interfaces;
using Snowflake.DataSource.models;

namespace Snowflake.DataSource.helpers;

public class ConnectionStringBuilder
{
    private readonly StringBuilder stringBuilder = new();

    public ConnectionStringBuilder Add(string key, string value, string? overrideKey = null)
    {
        // A null value adds nothing, not even its key.
        if (value != null)
        {
            var pair = new StringBuilder();
            // The framework helper quotes a value where needed, so a ';' inside it stays within
            // its pair; overrideKey, when given, replaces key.
            DbConnectionStringBuilder.AppendKeyValuePair(pair, overrideKey ?? key, value);
            stringBuilder.Append(pair).Append(';');
        }
        return this;
    }

    public ConnectionStringBuilder AddAuthentication(ICredentials credentials)
    {
        // Other credential types, a null authentication type, or a type matching no case add no
        // entries.
        if (credentials is not Credentials sfCredentials || sfCredentials.AuthenticationType == null)
            return this;
        switch (sfCredentials.AuthenticationType)
        {
            case SfAuthenticationTypeConstants.Password:
                Add("password", sfCredentials.Password);
                break;
            case SfAuthenticationTypeConstants.OAuth:
                Add("pat", sfCredentials.Pat, "token");
                break;
            case SfAuthenticationTypeConstants.Pat:
                Add("password", sfCredentials.Pat);
                break;
            case SfAuthenticationTypeConstants.SSO:
                Add("authenticator", "externalbrowser");
                break;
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
