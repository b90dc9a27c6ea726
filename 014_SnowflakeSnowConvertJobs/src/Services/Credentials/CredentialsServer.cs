/*
 * Exposes credential operations to a message-based connection, with each named message routed to
 * the injected credentials manager. SubscribeConnection registers every handler on one connection,
 * and all of them share the manager passed to the constructor. Most handlers hand the typed
 * payload straight to a manager method. The create/edit and test handlers first turn raw JSON into
 * a concrete DbCredentials subtype, and the list handler reshapes the manager's key/value result
 * into a payload object.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.ElectronCGIAdapter;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials;

[ExcludeFromCodeCoverage]
public class CredentialsServer : ICgiServer
{
    /// <summary>
    /// Wire names of the messages; a handler is reachable only under the exact string registered
    /// here.
    /// </summary>
    private static class Messages
    {
        public const string GetConfigPathForDbType = "getConfigPathForDbType";
        public const string CreateOrEditCredentials = "createOrEditCredentials";
        public const string LoadCredentials = "loadCredentials";
        public const string LoadConnectionString = "loadConnectionString";
        public const string ListCredentials = "listCredentials";
        public const string TestCredentials = "testCredentials";
        public const string TestCredentialsById = "testCredentialsById";
    }

    private ICredentialsManager _credentialsManager;

    public string Prefix { get => "credentials"; }

    public CredentialsServer(ICredentialsManager credentialsManager)
    {
        _credentialsManager = credentialsManager;
    }

    /// <summary>
    /// Registers all seven handlers; the order of registration does not matter, as each handler
    /// uses a distinct message name.
    /// </summary>
    public void SubscribeConnection(IExecutionConnection connection)
    {
        SubscribeCreateOrEditCredentials(connection);
        SubscribeLoadCredentials(connection);
        SubscribeLoadConnectionString(connection);
        SubscribeListCredentials(connection);
        SubscribeTestCredentials(connection);
        SubscribeTestCredentialsById(connection);
        SubscribeGetConfigPathForDbType(connection);
    }

    private void SubscribeGetConfigPathForDbType(IExecutionConnection connection)
    {
        connection.On<DbType, string>(Messages.GetConfigPathForDbType, _credentialsManager.GetConfigPathForDbType);
    }

    private void SubscribeCreateOrEditCredentials(IExecutionConnection connection)
    {
        connection.OnAsync<JObject, MaybeError<string>>(
            Messages.CreateOrEditCredentials,
            async rawPayload =>
            {
                // The payload carries "existingId" beside the credentials object; it is passed on
                // so the manager can tell an edit from a create.
                var existingId = rawPayload.Value<string>("existingId");
                var rawCredentials = rawPayload.Value<JObject>("credentials");
                // If the "credentials" object or its "id" is absent, the id falls back to an empty
                // string rather than null.
                var credentialId = rawCredentials?.Value<string>("id") ?? string.Empty;

                var savePayload = new DbCredentialsToSave
                {
                    Id = credentialId,
                    Credentials = DbCredentials.DeserializeSubclass(rawCredentials),
                };
                return await _credentialsManager.CreateOrEditCredentials(
                    savePayload,
                    existingId
                );
            }
        );
    }

    private void SubscribeLoadCredentials(IExecutionConnection connection)
    {
        connection.OnAsync<QualifiedCredentialsId, DbCredentials>(
            Messages.LoadCredentials,
            _credentialsManager.LoadCredentialsAsync
        );
    }

    private void SubscribeLoadConnectionString(IExecutionConnection connection)
    {
        connection.OnAsync<QualifiedCredentialsId, string>(
            Messages.LoadConnectionString,
            _credentialsManager.LoadConnectionStringAsync
        );
    }

    private void SubscribeListCredentials(IExecutionConnection connection)
    {
        connection.OnAsync<DbType, CredentialsListPayload>(
            Messages.ListCredentials,
            async dbType =>
            {
                // Each key/value pair from the manager becomes one CredentialsEntry, so two stored
                // credentials yield a list of two entries.
                var entries = (await _credentialsManager.ListCredentialsAsync(dbType))
                    .Select(kv => new CredentialsEntry { Key = kv.Key, Value = kv.Value })
                    .ToList();
                return new CredentialsListPayload { Entries = entries };
            }
        );
    }

    private void SubscribeTestCredentials(IExecutionConnection connection)
    {
        connection.OnAsync<JObject, MaybeError<string>>(
            Messages.TestCredentials,
            rawCredentials =>
            {
                // The raw JSON is deserialized before the test call, so the caller sends the
                // credential fields themselves rather than an id.
                var credentials = DbCredentials.DeserializeSubclass(rawCredentials);
                return _credentialsManager.TestCredentialsAsync(credentials);
            }
        );
    }

    private void SubscribeTestCredentialsById(IExecutionConnection connection)
    {
        connection.OnAsync<QualifiedCredentialsId, MaybeError<string>>(
            Messages.TestCredentialsById,
            _credentialsManager.TestCredentialsByIdAsync
        );
    }
}
