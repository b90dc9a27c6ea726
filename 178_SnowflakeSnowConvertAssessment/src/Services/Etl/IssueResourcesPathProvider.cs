using System;
using System.IO;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Default <see cref="IIssueResourcesPathProvider"/>. Resolves the path to
/// IssueResources.json in the application base directory at construction time.
///
/// <para>The <em>file content</em> is loaded lazily by the index service,
/// not at construction.</para>
/// </summary>
public sealed class IssueResourcesPathProvider : IIssueResourcesPathProvider
{
    public IssueResourcesPathProvider()
    {
        // Based on AppContext.BaseDirectory rather than the working directory, so the catalog is
        // found beside the binaries wherever the process is launched.
        Path = System.IO.Path.Combine(AppContext.BaseDirectory, "IssueResources.json");
    }

    public string Path { get; }
}
