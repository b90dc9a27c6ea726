namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Single source of truth for package stage naming in ETL conversion.
/// Converts between full package paths and stage names (sanitized file names without extension).
/// </summary>
/// <remarks>
/// This interface centralizes all package name resolution logic.
/// Components should use only this interface - never Path.GetFileNameWithoutExtension
/// or other ad-hoc string manipulation for package names.
/// </remarks>
public interface ISsisPackageStageNames
{
    /// <summary>
    /// Computes a unique registry key for a package based on its full path.
    /// For root-level packages (no subfolder), returns sanitized name.
    /// For packages in subfolders, includes the first subfolder name to ensure uniqueness.
    /// </summary>
    /// <param name="packagePath">Full path to the package (e.g., "Project/Param/Package.dtsx" or "Project/Package.dtsx")</param>
    /// <returns>Sanitized stage name unique within the input folder tree</returns>
    /// <remarks>
    /// Example for subfolder packages:
    /// <code>
    /// // Returns "param_package" (includes first subfolder for uniqueness)
    /// ScopedNameOf("Project/Param/Package.dtsx")
    /// 
    /// // Returns "other_package" (includes different subfolder)
    /// ScopedNameOf("Project/Other/Package.dtsx")
    /// 
    /// // Returns "param_nestedpackage" (first subfolder only, not full nested path)
    /// ScopedNameOf("Project/Param/SubFolder/NestedPackage.dtsx")
    /// 
    /// // Returns "package" (no subfolder - root level, no prefix)
    /// ScopedNameOf("Project/Package.dtsx")
    /// </code>
    /// </remarks>
    string ScopedNameOf(string packagePath);

    /// <summary>
    /// Computes the stage name from a full package path (path-based used in pipeline).
    /// Returns sanitized, lowercase file name without extension (e.g., "package").
    /// </summary>
    /// <param name="packagePath">Full path to the package (e.g., "Project/Param/Package.dtsx")</param>
    /// <returns>Sanitized stage name (e.g., "param_package")</returns>
    /// <remarks>
    /// Example:
    /// <code>
    /// // Returns "param_package"
    /// NameOf("Project/Param/Package.dtsx")
    /// 
    /// // Returns "other_package"
    /// NameOf("Project/Other/Package.dtsx")
    /// </code>
    /// </remarks>
    string NameOf(string packagePath);
}
