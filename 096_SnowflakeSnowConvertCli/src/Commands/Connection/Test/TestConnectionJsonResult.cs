using System.Text.Json;

namespace Snowflake.SnowConvert.Cli.Commands.Connection.Test;

/// <summary>
/// JSON shape returned by 'scai connection test --json'.
/// CredentialsMaskedJson is a pre-serialized JSON string with masked credential values.
/// </summary>
public sealed record TestConnectionJsonResult(
    string ConnectionName,
    string DbType,
    string CredentialsMaskedJson,
    bool Success = true
);
