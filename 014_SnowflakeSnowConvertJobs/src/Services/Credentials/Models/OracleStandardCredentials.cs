/*
 * Oracle password credentials: the base class builds the connection string and most of the TOML
 * table, and this class supplies the password through GetPassword and adds auth_method and
 * password. For data validation it maps the profile into a SourceConnection, requiring a parsable
 * port only in host and service-name mode; TNS alias and connect-descriptor modes pass port 0 and
 * carry the alias, descriptor and wallet settings instead.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Credentials for connecting to Oracle Database using an explicit network mode:
/// host/service-name, external TNS alias, or inline full connect descriptor.
/// </summary>
public class OracleStandardCredentials : BaseOracleCredentials, IDataValidationSourceConnection
{
    /// <inheritdoc />
    public override OracleAuthMethod AuthMethod => OracleAuthMethod.Standard;

    /// <summary>
    /// Oracle user password.
    /// </summary>
    [Secret]
    public required string Password { get; set; }

    /// <inheritdoc />
    protected override string GetPassword() => Password;

    /// <inheritdoc />
    public override Task<string> ToConnectionString() => BuildConnectionString();

    /// <inheritdoc />
    public Task<Result<SourceConnection>> ToDataValidationSourceAsync()
    {
        // Stays 0 outside host and service-name mode, where the alias or descriptor supplies the
        // address.
        int port = 0;
        if (NetServiceMode == OracleNetServiceMode.HostAndService)
        {
            // No 1521 default here, unlike EffectivePort: Port "1521" gives 1521, a blank port
            // fails with CNX0028 and "15x1" fails with CNX0029.
            var portResult = ParseRequiredPort(Port);
            if (!portResult.Ok)
            {
                return Task.FromResult(Result<SourceConnection>.Failure(portResult.Error!));
            }
            port = portResult.Data;
        }

        // Blank optional text becomes null; TnsAdmin uses EffectiveTnsAdmin, so in TNS alias mode
        // a blank TnsAdmin falls back to the wallet directory. WalletPassword is not trimmed.
        var connection = new SourceConnection
        {
            Platform = "oracle",
            Host = Host,
            Port = port,
            Database = string.Empty,
            ServiceName = ServiceName,
            Username = Username,
            Password = Password,
            Protocol = Protocol.HasValue ? Protocol.Value.GetEnumMemberValue() : null,
            TnsAlias = NullIfBlank(TnsAlias),
            TnsAdmin = EffectiveTnsAdmin,
            ConnectDescriptor = NullIfBlank(ConnectDescriptor),
            WalletDirectory = NullIfBlank(WalletDirectory),
            WalletPassword = string.IsNullOrEmpty(WalletPassword) ? null : WalletPassword
        };
        return Task.FromResult(Result<SourceConnection>.Success(connection));
    }

    /// <summary>
    /// Failures carry a CNX error code, which the caller passes on unchanged.
    /// </summary>
    private static Result<int> ParseRequiredPort(string? port)
    {
        if (string.IsNullOrWhiteSpace(port))
        {
            return Result<int>.Failure("CNX0028", "Oracle data validation requires an explicit port.");
        }

        if (!int.TryParse(port, out var parsedPort))
        {
            return Result<int>.Failure("CNX0029", $"Oracle port '{port}' is not a valid integer.");
        }

        return Result<int>.Success(parsedPort);
    }

    /// <inheritdoc />
    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        // Set after the base table so that FromToml can parse it back and route the profile to
        // Standard.
        table["auth_method"] = OracleAuthMethod.Standard.GetEnumMemberValue();
        table["password"] = Password;
        return table;
    }
}
