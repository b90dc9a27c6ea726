using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Interfaces;

namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// A helper class for working with files in the assembly.
/// </summary>
public static class FilesHelper
{
    /// <summary>
    /// An array containing Python code file extensions, including the Python file extension (.py).
    /// </summary>
    private static readonly string[] PythonCodeExtensions =
    [
        ".py"
    ];

    /// <summary>
    /// An array containing Python interface file extensions, including the Python 
    /// interface file extension (.pyi), used to determine if a file is of the correct
    /// type for a certain operation.
    /// </summary>
    private static readonly string[]
        PythonInterfaceExtensions =
        [
            ".pyi"
        ];

    /// <summary>
    /// Gets the Python library files that contain the specified resource folder.
    /// </summary>
    /// <param name="resourceFolder">The name of the resource folder to search for.</param>
    /// <returns>An enumerable collection of all the Python library files found.</returns>
    public static IEnumerable<IFile> GetPythonLibFiles(string resourceFolder)
    {
        // Example: resourceFolder "stdlib" strips "Assets.stdlib." from names such as
        // "Assets.stdlib.os.path.pyi", leaving "os.path".
        var assemblyResourcePrefix = "Assets." + resourceFolder + ".";
        // Only interface (.pyi) resources are returned here, not .py code files.
        return GetResourcePythonInterfaceFiles(searchPattern: resourceFolder, prefixToRemove: assemblyResourcePrefix);
    }

    /// <summary>
    /// Get the python files contained in the  assembly resources that match the given search pattern,
    /// optionally specifying the assembly name.
    /// </summary>
    /// <param name="searchPattern">The search pattern to match files against.</param>
    /// <param name="assemblyName">The name of the assembly to search in (optional).</param>
    /// <returns>A collection of IFile representing the matching files.</returns>
    public static IEnumerable<IFile> GetResourcePythonCodeFiles(string searchPattern,
        string assemblyName = null, string prefixToRemove = null)
    {
        var files = AssembliesHelper.GetResourceFiles(
            searchPattern, PythonCodeExtensions, assemblyName).ToList();
        // The extension is removed before the prefix is stripped, so the stored name has neither.
        files.ForEach(f => f.FullName = Path.ChangeExtension(f.FullName, null));
        if (!string.IsNullOrEmpty(prefixToRemove))
        {
            // Replace removes every occurrence of the prefix, not only a leading one.
            files.ForEach(f => f.FullName = f.FullName.Replace(prefixToRemove, string.Empty));
        }

        return files;
    }

    /// <summary>
    /// Get the python interface files contained in the assembly resources that match the given search pattern,
    /// optionally specifying the assembly name.
    /// </summary>
    /// <param name="searchPattern">The search pattern to match files against.</param>
    /// <param name="assemblyName">The name of the assembly to search in (optional).</param>
    /// <returns>A collection of IFile representing the matching files.</returns>
    public static IEnumerable<IFile> GetResourcePythonInterfaceFiles(string searchPattern,
        string assemblyName = null, string prefixToRemove = null)
    {
        var files = AssembliesHelper.GetResourceFiles(
            searchPattern, PythonInterfaceExtensions, assemblyName).ToList();
        // Same order as for code files: extension first, then prefix, so names match across both
        // kinds.
        files.ForEach(f => f.FullName = Path.ChangeExtension(f.FullName, null));
        if (!string.IsNullOrEmpty(prefixToRemove))
        {
            files.ForEach(f => f.FullName = f.FullName.Replace(prefixToRemove, string.Empty));
        }

        return files;
    }
}
