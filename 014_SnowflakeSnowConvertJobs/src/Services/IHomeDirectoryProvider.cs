/*
 * Hides home directory lookup behind a single resolve method.
 */
namespace Snowflake.SnowConvert.Jobs.Services;

public interface IHomeDirectoryProvider
{
    string ResolveHomeDirectory();
}
