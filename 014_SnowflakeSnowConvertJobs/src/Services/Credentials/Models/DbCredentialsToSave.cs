/*
 * Pairs credentials with an optional id for saving, and names stored credentials by database type
 * plus an optional id.
 */
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class DbCredentialsToSave
{
    public DbCredentials? Credentials { get; set; }
    public string? Id {get;set;}
}

public class QualifiedCredentialsId
{
    public DbType DbType { get; set; }
    public string? Id { get; set; }

    public QualifiedCredentialsId()
    {
    }

    public QualifiedCredentialsId(DbType dbType, string? id)
    {
        DbType = dbType;
        Id = id;
    }
}
