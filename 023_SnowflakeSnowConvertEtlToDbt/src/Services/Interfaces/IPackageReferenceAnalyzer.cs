using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Package names come from scanning the folder's mappings for XML sources and seed tables.
/// </summary>
public interface IPackageReferenceAnalyzer
{
    /// <summary>
    /// Analyzes an Informatica folder to determine required dbt package references.
    /// Scans mappings for XML sources and seed table requirements.
    /// </summary>
    /// <param name="folder">The folder to analyze for package requirements</param>
    /// <returns>Set of package names based on the folder's mappings</returns>
    ISet<string> GetPackageReferences(InfPcFolder folder);
}
