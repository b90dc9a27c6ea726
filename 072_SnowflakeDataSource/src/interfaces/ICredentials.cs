/*
 * Minimal credentials contract: the authentication type name that ConnectionStringBuilder uses to
 * choose its keys.
 */
namespace Snowflake.DataSource.interfaces
{
    public partial interface ICredentials
    {
        string? AuthenticationType { get; set; }
    }
}
