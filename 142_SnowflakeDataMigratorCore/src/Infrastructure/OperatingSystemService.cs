/*
 * Relies entirely on the interface's default OS-check members.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure;

public class OperatingSystemService : IOperatingSystemService
{
}
