/*
 * Local cache of dev-channel image tarballs under one root directory; every tarball member keys on
 * the same sha, image name and architecture triple, so callers pass identical arguments to locate,
 * test, save and hash one file.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

public interface IDevChannelImageStore
{
    string GetCacheRootDirectory();

    string GetTarballPath(string sha, string imageName, string arch);

    bool TarballExists(string sha, string imageName, string arch);

    Task<string> SaveTarballAsync(string sha, string imageName, string arch, Stream content, CancellationToken cancellationToken = default);

    Task<string> ComputeTarballSha256Async(string sha, string imageName, string arch, CancellationToken cancellationToken = default);
}
