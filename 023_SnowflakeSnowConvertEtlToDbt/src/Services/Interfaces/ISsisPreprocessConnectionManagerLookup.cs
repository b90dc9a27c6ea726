namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Tracks per-package <c>DtsId → ObjectName</c> mapping for SSIS connection managers
/// declared via the modern <c>CONNECTION[...]</c>/<c>ADDRESS[...] {…; CONNECTION_REF[“guid”]}</c>
/// pattern inside the package's <c>DTS:ConnectionManager</c> elements.
/// </summary>
/// <remarks>
/// <para>
/// The preprocess task populates one entry per (packageFilePath, ConnectionRef-guid)
/// pair while transforming, so the package-level <c>AstProviderIdAugmentation</c>
/// can later stamp <c>RefId</c> attributes onto the matching
/// <c>DTS:ConnectionManager</c> elements. That matching is what lets the conversion
/// service discover the connection when an <c>Execute SQL Task</c> references it via
/// <c>CONNECTION_REF[“guid”]</c>.
/// </para>
/// <para>
/// Lookups are keyed by the original package file path — the same path the augmentation
/// receives via <c>IDtsxAugmentationContext.ParentFilePath</c>.
/// </para>
/// </remarks>
public interface ISsisPreprocessConnectionManagerLookup
{
    /// <summary>
    /// Records a (DtsId, ObjectName) pair scoped to a package file.
    /// </summary>
    /// <param name="parentFilePath">Original package file path (e.g., "Package.dtsx").</param>
    /// <param name="dtsId">Connection-manager GUID with no braces, matches the augmentation key.</param>
    /// <param name="objectName">Original object name from the modern <c>ObjectName=&quot;...&quot;</c> property.</param>
    void Register(string parentFilePath, string dtsId, string objectName);

    /// <summary>
    /// Looks up the ObjectName previously recorded for the given package + DtsId pair.
    /// Returns false when nothing was recorded for that pair.
    /// </summary>
    bool TryGetObjectName(string parentFilePath, string connectionGuid, out string objectName);
}
