/*
 * Authentication type names that the connection string builder's switch matches exactly,
 * case-sensitively.
 */
namespace Snowflake.SmaDataSource.constants;

public static class SfAuthenticationTypeConstants
{
    public const string KeyPair = "Key Pair";
    public const string Password = "Password";
    public const string OAuth = "OAuth";
    public const string SSO = "SSO";
    public const string Pat = "PAT";
    
}
