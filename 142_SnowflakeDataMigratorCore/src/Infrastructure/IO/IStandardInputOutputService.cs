/*
 * Abstracts writing one line of text. Progress reporters send their serialized output through it.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure.IO;

public interface IStandardInputOutputService
{
    void WriteLine(string value);
}
