/*
 * Accepts the latest artifacts from one path into the Snowflake path, given the set of report file
 * names.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.FileManagement;

public interface ICodeAcceptService
{
    Result<CodeAcceptResult> AcceptLatestArtifacts(
        string artifactsPath,
        string snowflakePath,
        IReadOnlySet<string> reportFileNames);
}
