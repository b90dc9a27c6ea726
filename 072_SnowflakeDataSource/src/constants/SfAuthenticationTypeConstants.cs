namespace Snowflake.DataSource.constants;

/// <summary>
///     Contains authentication type constants used to identify how data source authentication should be handled
/// </summary>
public static class SfAuthenticationTypeConstants
{
    /// <summary>
    ///     Indicates authentication is performed using a key pair
    /// </summary>
    public const string KeyPair = @"Key Pair";

    /// <summary>
    ///     Indicates authentication requires a password
    /// </summary>
    public const string Password = @"Password";

    /// <summary>
    ///     Indicates authentication is performed using OAuth protocol
    /// </summary>
    public const string OAuth = @"OAuth";

    /// <summary>
    ///     Indicates authentication is performed using single sign-on through an external browser
    /// </summary>
    public const string SSO = @"SSO";

    /// <summary>
    ///     Indicates authentication is performed using a personal access token
    /// </summary>
    public const string Pat = @"PAT";
}
