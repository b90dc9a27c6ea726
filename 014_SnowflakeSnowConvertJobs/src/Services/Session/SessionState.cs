/*
 * Holds the session state the client sees: the mode, the credential id in use, and an error
 * message, all set once at creation.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Miberia.Common.ElectronCGIAdapter;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Services.Session;

public class SessionState
{
    public SessionMode Mode { get; init; }
    public string? ActiveCredentialId { get; init; }
    public string? ErrorMessage { get; init; }
}
