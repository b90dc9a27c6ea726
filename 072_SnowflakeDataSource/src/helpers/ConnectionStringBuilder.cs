/*
 * Builds a Snowflake connection string through a fluent chain. Add appends a key=value pair when
 * the value is not null, and AddAuthentication picks a helper from a table keyed by
 * AuthenticationType that appends that type's keys. Each helper wraps the same StringBuilder in a
 * new ConnectionStringBuilder, so later Add calls in the chain keep writing to one buffer and
 * ToString returns the whole string.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

using Snowflake.DataSource.models;
using Snowflake.DataSource.interfaces;

namespace Snowflake.DataSource.helpers
{
    internal class ConnectionStringBuilder
    {
        private readonly StringBuilder connectionStringBuilder;
        /// <summary>
        /// The lookup is exact and case-sensitive on "Password", "OAuth", "PAT", "SSO" and "Key
        /// Pair"; an unmatched type adds no authentication keys.
        /// </summary>
        private readonly Dictionary<string, Func<ICredentials, StringBuilder, ConnectionStringBuilder>> connectionStringBuilderKeys = new Dictionary<string, Func<ICredentials, StringBuilder, ConnectionStringBuilder>>
        {
            { "Password", AddPasswordAuthenticationToConnectionString },
            { "OAuth", AddOAuthAuthenticationToConnectionString },
            { "PAT", AddPatAuthenticationToConnectionString },
            { "SSO", AddSSOAuthenticationToConnectionString },
            { "Key Pair", AddKeyPairAuthenticationToConnectionString }
        };

        public ConnectionStringBuilder() : this(new StringBuilder())
        {
        }
        public ConnectionStringBuilder(StringBuilder conectionStringBuilder)
        {
            this.connectionStringBuilder = conectionStringBuilder;
        }

        /// <summary>
        /// When workingKey is given it is written instead of key, so Add("pat", "x", "token")
        /// appends token=x.
        /// </summary>
        public ConnectionStringBuilder Add(String key, object val, string? workingKey = null) {
            if (val is not null)
            {
                AddKeyValueToConnectionString(workingKey ?? key, val);
            }
            return this;
        }
        public ConnectionStringBuilder AddAuthentication(ICredentials credentials)
        {
            // A null AuthenticationType makes the dictionary lookup throw ArgumentNullException.
            // Connect and ConnectAsync build the string inside their try blocks and turn that into
            // an Error response.
            return connectionStringBuilderKeys.TryGetValue(credentials.AuthenticationType!, out var builder) ? builder(credentials, this.connectionStringBuilder) : this;
        }

        private static ConnectionStringBuilder AddPasswordAuthenticationToConnectionString(ICredentials credentials, StringBuilder cb)
        {
            Credentials sfCredentials = (Credentials)credentials;
            return new ConnectionStringBuilder(cb).Add("password", sfCredentials.Password);
        }
        private static ConnectionStringBuilder AddOAuthAuthenticationToConnectionString(ICredentials credentials, StringBuilder cb)
        {
            Credentials? sfCredentials = credentials as Credentials;
            return new ConnectionStringBuilder(cb).Add("pat", sfCredentials.Pat, "token");
        }
        private static ConnectionStringBuilder AddPatAuthenticationToConnectionString(ICredentials credentials, StringBuilder cb)
        {
            // The token is sent as the password.
            return new ConnectionStringBuilder(cb).Add("password", ((Credentials)credentials).Pat);
        }
        private static ConnectionStringBuilder AddSSOAuthenticationToConnectionString(ICredentials credentials, StringBuilder cb)
        {
            return new ConnectionStringBuilder(cb).Add("authenticator", "externalbrowser");
        }
        /// <summary>
        /// Adds no keys and only wraps the same buffer, so the string carries no credentials for
        /// this type.
        /// </summary>
        private static ConnectionStringBuilder AddKeyPairAuthenticationToConnectionString(ICredentials credentials, StringBuilder cb)
        {
            return new ConnectionStringBuilder(cb);
        }
        /// <summary>
        /// AppendKeyValuePair puts a semicolon between pairs and escapes values where the syntax
        /// requires.
        /// </summary>
        private void AddKeyValueToConnectionString(string key, object value)
        {
            DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, key, value.ToString());
        }

        public override string ToString()
        {
            return connectionStringBuilder.ToString();
        }
    }
}
