using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Packages partitioned components by package and computes the graph
/// partitions (Control Flow / ETL dataflow / Script tasks) with the
/// V1 dependency_graph edges and stats.
/// </summary>
public interface ISsisComponentOrganizer
{
    /// <summary>
    /// Organizes components into <see cref="OrganizedSsisPackage"/> keyed by package
    /// id. The package entries connection_managers come out empty here;
    /// <see cref="ISsisJsonAssembler"/> fills them.
    /// </summary>
    IReadOnlyDictionary<string, OrganizedSsisPackage> Organize(
        IReadOnlyDictionary<(string FileName, string FullName), Models.Ssis.SsisComponent> components);
}
