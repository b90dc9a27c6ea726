/*
 * Answers OS checks through default interface members calling OperatingSystem.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure;

public interface IOperatingSystemService
{
    bool IsMacOS => OperatingSystem.IsMacOS();
    bool IsWindows => OperatingSystem.IsWindows();
}
