/*
 * Finds the issues recorded in a single file.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.CodeSync;

public interface IIssuesService
{
    IEnumerable<Issue> FindIssuesInFile(string filePath);
}
