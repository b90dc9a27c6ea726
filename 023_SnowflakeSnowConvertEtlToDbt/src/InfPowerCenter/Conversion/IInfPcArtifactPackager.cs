using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

/// <summary>
/// Routes DBT artifacts and mapplet-derived variables into SQL packages via a fixed app prefix.
/// Tracks repository → package bindings so mapping processing can target the right package,
/// then hands artifacts and variables to the package manager. Owns prefix computation for
/// user-defined SQL packages and the reserved name check for report output.
/// </summary>
public interface IInfPcArtifactPackager
{
    /// <summary>Identity registration with the shared <c>ISqlPackageManager</c> — registered in
    /// the constructor only, not duplicated post-construction.</summary>
    void RegisterPackage(string packageName, string packagePrefix);

    /// <summary>
    /// Artifacts keep their paths; only the package they are assigned to is decided here.
    /// </summary>
    void RouteMappletArtifacts(
        string repositoryName,
        IReadOnlyDictionary<string, List<IDbtArtifact>> mappletArtifactsByFolder);

    /// <summary>
    /// Routes a mapping's <c>MACROS</c> artifact to the repository's package (when one is
    /// bound) or to the unnamed package otherwise. Empty / null lists are a no-op.
    /// </summary>
    /// <remarks>
    /// The artifact's <see cref="DbtArtifact.Path"/> is preserved; only the package assignment
    /// changes, mirroring <see cref="RouteMappletArtifacts"/>.
    /// </remarks>
    void RouteMappingMacros(
        string repositoryName,
        string folderName,
        IReadOnlyList<IDbtArtifact> artifacts);

    /// <summary>
    /// Partitions <paramref name="definitions"/> by
    /// <see cref="EtlVariableDefinition.PackagePath"/>: entries carrying a package path are
    /// forwarded to the package manager under that package; entries with a null path stay
    /// with the caller so legacy DAG-derived routes (mapping + EtlInput scopes) take over.
    /// </summary>
    void AddMappletVariablesToPackage(
        string packageName,
        IReadOnlyList<EtlVariableDefinition> definitions);

    /// <summary>
    /// Computes the relative output prefix for a user-defined SQL package and registers the
    /// prefix↔package binding when one has already been established by an earlier call.
    /// </summary>
    string ComputePackageOutputPrefix(string sourceFilePath);

    /// <summary>
    /// Replaces any name that collides with
    /// <see cref="MacroOutputFiles.UnnamedPackagePrefix"/> with the reserved
    /// <see cref="MacroOutputFiles.ReportNamePrefix"/> so report output can be safely nested
    /// next to the unnamed package without overwriting it.
    /// </summary>
    string ReportFileNameFor(string fileName);
}
