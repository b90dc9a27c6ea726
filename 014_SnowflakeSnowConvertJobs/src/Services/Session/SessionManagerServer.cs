/*
 * Connects the session manager to a CGI connection under the "session" prefix. SubscribeConnection
 * registers four message handlers, and each one turns an incoming payload into a call on
 * ISessionManagerService and sends back that call's result. The login and resolveSession handlers
 * bind typed request objects. loginWithNewCredentials reads the raw JSON and hands the credentials
 * part to DbCredentials.DeserializeSubclass. getCurrentSession ignores its payload and answers
 * synchronously.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.ElectronCGIAdapter;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Session;

[ExcludeFromCodeCoverage]
public class SessionManagerServer : ICgiServer
{
    private ISessionManagerService _sessionManager = null!;

    /// <summary>
    /// Message names the client sends; SubscribeConnection registers each one once per connection.
    /// </summary>
    private static class Messages
    {
        public const string Login = "login";
        public const string LoginWithNewCredentials = "loginWithNewCredentials";
        public const string ResolveSession = "resolveSession";
        public const string GetCurrentSession = "getCurrentSession";
    }

    public SessionManagerServer(ISessionManagerService sessionManager)
    {
        _sessionManager = sessionManager;
    }

    public string Prefix => "session";

    public void SubscribeConnection(IExecutionConnection connection)
    {
        SubscribeLogin(connection);
        SubscribeLoginWithNewCredentials(connection);
        SubscribeResolveSession(connection);
        SubscribeGetCurrentSession(connection);
    }

    private void SubscribeLogin(IExecutionConnection connection)
    {
        // The database type and the stored id are combined into one qualified id, so the same id
        // under two database types names different credentials; Passcode may be null.
        connection.OnAsync<LoginRequest, Result<SessionState>>(Messages.Login, request =>
            _sessionManager.LoginAsync(
                new QualifiedCredentialsId(request.DbType, request.Id),
                request.Passcode));
    }

    private void SubscribeLoginWithNewCredentials(IExecutionConnection connection)
    {
        connection.OnAsync<Newtonsoft.Json.Linq.JObject, Result<SessionState>>(Messages.LoginWithNewCredentials, rawPayload =>
        {
            var credentialsJson = rawPayload.Value<Newtonsoft.Json.Linq.JObject>("credentials");
            // A missing "id" field becomes an empty string before the credentials are paired with
            // it in the save request.
            var id = rawPayload.Value<string>("id") ?? string.Empty;
            var credentials = DbCredentials.DeserializeSubclass(credentialsJson!);
            var credentialsToSave = new DbCredentialsToSave
            {
                Id = id,
                Credentials = credentials
            };
            return _sessionManager.LoginWithNewCredentialsAsync(credentialsToSave);
        });
    }

    private void SubscribeResolveSession(IExecutionConnection connection)
    {
        // LastUsedCredentialId may be null; the session manager decides which session applies.
        connection.OnAsync<ResolveSessionRequest, SessionState>(Messages.ResolveSession, request =>
            _sessionManager.ResolveSessionAsync(request.DbType, request.LastUsedCredentialId));
    }

    private void SubscribeGetCurrentSession(IExecutionConnection connection)
    {
        // Uses the synchronous On handler, so the string payload is discarded and the current
        // state is returned directly.
        connection.On<string, SessionState>(Messages.GetCurrentSession, _ =>
            _sessionManager.GetCurrentSession());
    }
}

/// <summary>
/// Login payload bound from the client's JSON; Id defaults to an empty string when the client omits
/// it.
/// </summary>
public class LoginRequest
{
    public string Id { get; set; } = string.Empty;
    public DbType DbType { get; set; }
    public string? Passcode { get; set; }
}

public class ResolveSessionRequest
{
    public DbType DbType { get; set; }
    public string? LastUsedCredentialId { get; set; }
}
