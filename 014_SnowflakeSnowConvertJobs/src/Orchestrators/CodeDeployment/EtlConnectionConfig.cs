namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// The settings of one Snowflake CLI connection (<c>snow connection list</c>), as the ETL deploy
/// uses them: the account and host for the deployment location, and the login, role, warehouse,
/// authenticator and key file a headless dbt profile needs. No password is read.
/// </summary>
public sealed record EtlConnectionConfig(
    string Name,
    string? Account,
    string? Host,
    string? User,
    string? Role,
    string? Warehouse,
    string? Database,
    string? Schema,
    string? Authenticator,
    string? PrivateKeyFile);
