using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure;

/// <summary>
/// Diffs and diff-tool launches for the project's files (see <see cref="Snowflake.SnowConvert.Jobs.Services.Git.GitService"/>).
/// </summary>
public interface IGitService
{
    Task<Result<string>> GetUnifiedDiffAsync(string sourcePath, string targetPath);

    Task<Result> OpenDiffToolAsync(string sourcePath, string targetPath);
}
