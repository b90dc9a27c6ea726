using System.Runtime.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

// How each kind of connection signs in. The EnumMember value is the text stored in the connection
// files ("auth_method", or "authenticator" for Snowflake) and read back through EnumMemberParser;
// the source-database values are the auth-method names the CLI accepts.

/// <summary>
/// Snowflake sign-in styles; the values are the driver's authenticator names.
/// </summary>
public enum SnowflakeAuthMethod
{
    /// <summary>User and password (with MFA).</summary>
    [EnumMember(Value = "username_password_mfa")]
    Standard,

    /// <summary>User and password, written with the driver's default authenticator name.</summary>
    [EnumMember(Value = "snowflake")]
    Snowflake,

    [EnumMember(Value = "externalbrowser")]
    SingleSignOn,

    [EnumMember(Value = "snowflake_jwt")]
    KeyPair,

    [EnumMember(Value = "oauth")]
    OAuth,

    [EnumMember(Value = "oauth_authorization_code")]
    OAuthAuthorizationCode,

    [EnumMember(Value = "oauth_client_credentials")]
    OAuthClientCredentials,

    [EnumMember(Value = "programmatic_access_token")]
    ProgrammaticAccessToken,
}

public enum SqlServerAuthMethod
{
    [EnumMember(Value = "standard")]
    Standard,

    [EnumMember(Value = "windows")]
    Windows,

    [EnumMember(Value = "service-principal")]
    ServicePrincipal,
}

public enum AzureSynapseAuthMethod
{
    [EnumMember(Value = "standard")]
    Standard,

    [EnumMember(Value = "service-principal")]
    ServicePrincipal,

    [EnumMember(Value = "interactive")]
    Interactive,
}

public enum RedshiftAuthMethod
{
    [EnumMember(Value = "standard")]
    Standard,

    [EnumMember(Value = "iam-provisioned-cluster")]
    IamProvisionedCluster,

    [EnumMember(Value = "iam-serverless")]
    IamServerless,
}

public enum BigQueryAuthMethod
{
    [EnumMember(Value = "service-account")]
    ServiceAccount,

    [EnumMember(Value = "adc")]
    Adc,
}

public enum TeradataAuthMethod
{
    [EnumMember(Value = "standard")]
    Standard,

    [EnumMember(Value = "ldap")]
    Ldap,
}

public enum OracleAuthMethod
{
    [EnumMember(Value = "standard")]
    Standard,
}

public enum PostgresqlAuthMethod
{
    [EnumMember(Value = "standard")]
    Standard,
}

public enum Db2AuthMethod
{
    [EnumMember(Value = "standard")]
    Standard,
}

/// <summary>
/// The compute pool an Azure Synapse connection targets; None when it was not given.
/// </summary>
public enum AzureSynapsePoolType
{
    [EnumMember(Value = "none")]
    None,

    [EnumMember(Value = "dedicated")]
    Dedicated,

    [EnumMember(Value = "serverless")]
    Serverless,
}

/// <summary>
/// Oracle listener protocol.
/// </summary>
public enum OracleProtocol
{
    [EnumMember(Value = "tcp")]
    Tcp,

    [EnumMember(Value = "tcps")]
    Tcps,
}

/// <summary>
/// How an Oracle connection names its service: host, port and service name; a TNS alias resolved
/// through tnsnames.ora; or a full connect descriptor. The CLI's names for the same modes are
/// aliases of these values.
/// </summary>
public enum OracleNetServiceMode
{
    HostAndService,
    TnsAlias,
    ConnectDescriptor,

    Basic = HostAndService,
    Alias = TnsAlias,
    TnsaliasInTnsnames = TnsAlias,
}
