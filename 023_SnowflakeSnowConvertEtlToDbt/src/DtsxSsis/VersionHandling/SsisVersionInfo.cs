using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

/// <summary>
/// Detailed version information extracted from an SSIS package.
/// </summary>
public class SsisVersionInfo
{
    /// <summary>
    /// Gets or sets the PackageFormatVersion value.
    /// </summary>
    public int PackageFormatVersion { get; set; }

    /// <summary>
    /// Gets or sets the inferred SQL Server version based on analysis.
    /// </summary>
    public SqlServerVersion SqlServerVersion { get; set; }

    /// <summary>
    /// Gets or sets the minimum assembly version found referenced in the package.
    /// </summary>
    public Version? MinAssemblyVersion { get; set; }

    /// <summary>
    /// Gets or sets the maximum assembly version found referenced in the package.
    /// </summary>
    public Version? MaxAssemblyVersion { get; set; }

    /// <summary>
    /// Gets or sets the LastModifiedProductVersion string if present.
    /// </summary>
    public string? LastModifiedProductVersion { get; set; }

    /// <summary>
    /// Gets or sets the VersionBuild value if present.
    /// </summary>
    public string? VersionBuild { get; set; }

    /// <summary>
    /// Gets or sets the creation date of the package.
    /// </summary>
    public string? CreationDate { get; set; }

    /// <summary>
    /// Gets the list of outdated assembly references found.
    /// </summary>
    public List<string> OutdatedAssemblyReferences { get; set; } = new();

    /// <summary>
    /// Gets or sets a dictionary of additional version indicators found.
    /// Key is indicator name, Value is the indicator value.
    /// </summary>
    public Dictionary<string, string> AdditionalIndicators { get; set; } = new();

    /// <summary>
    /// Gets or sets whether this package needs upgrade.
    /// </summary>
    public bool NeedsUpgrade { get; set; }

    /// <summary>
    /// Gets the human-readable SQL Server version name.
    /// </summary>
    public string SqlServerVersionName =>
        SqlServerVersion switch
        {
            SqlServerVersion.Sql2005 => "SQL Server 2005",
            SqlServerVersion.Sql2008 => "SQL Server 2008",
            SqlServerVersion.Sql2008R2 => "SQL Server 2008 R2",
            SqlServerVersion.Sql2012 => "SQL Server 2012",
            SqlServerVersion.Sql2014 => "SQL Server 2014",
            SqlServerVersion.Sql2016 => "SQL Server 2016",
            SqlServerVersion.Sql2017 => "SQL Server 2017",
            SqlServerVersion.Sql2019 => "SQL Server 2019",
            SqlServerVersion.Sql2022 => "SQL Server 2022",
            _ => "Unknown",
        };

    /// <summary>
    /// Gets or sets whether this package has old component class IDs.
    /// </summary>
    public bool HasOldComponentClassIds { get; set; }

    /// <summary>
    /// Gets a summary string of version information.
    /// </summary>
    public string GetSummary()
    {
        // PackageFormatVersion and the SQL Server name always appear; the other parts are added
        // only when present.
        var parts = new List<string>
        {
            $"PackageFormatVersion={PackageFormatVersion}",
            $"SqlServerVersion={SqlServerVersionName}",
        };

        if (MinAssemblyVersion != null)
        {
            parts.Add($"MinAssemblyVersion={MinAssemblyVersion}");
        }

        if (!string.IsNullOrEmpty(LastModifiedProductVersion))
        {
            parts.Add($"ProductVersion={LastModifiedProductVersion}");
        }

        // The outdated reference count is shown only when an upgrade is needed, even if the list
        // is not empty.
        if (NeedsUpgrade)
        {
            parts.Add("NeedsUpgrade=true");
            parts.Add($"OutdatedRefs={OutdatedAssemblyReferences.Count}");
        }

        return string.Join(", ", parts);
    }
}
