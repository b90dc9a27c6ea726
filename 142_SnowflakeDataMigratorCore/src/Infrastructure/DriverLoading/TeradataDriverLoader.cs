/*
 * Names the Teradata factory type and DLL for the base loader; column values pass through
 * ProcessColumnValue unchanged.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;

public class TeradataDriverLoader(string driverPath)
    : ExternalDriverLoader(driverPath, TeradataProviderFactoryTypeName)
{
    private const string TeradataProviderFactoryTypeName = "Teradata.Client.Provider.TdFactory";

    protected override string DriverFileName => "Teradata.Client.Provider.dll";
}
