/*
 * Keys external driver loaders by database type: a driver path is registered per type, then its
 * loader is retrieved.
 */
using Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Databases.Core.DriverLoading;

public interface IDriverLoaderCache
{
    void Register(DbType dbType, string driverPath);
    IExternalDriverLoader Get(DbType dbType);
    bool IsRegistered(DbType dbType);
}
