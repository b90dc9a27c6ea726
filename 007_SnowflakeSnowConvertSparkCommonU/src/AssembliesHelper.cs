/*
 * Finds an assembly and reads its embedded manifest resources. With no name, GetAssembly picks the
 * nearest other assembly on the call stack; with a name, it loads that file from this library's
 * own directory. GetResourceFiles filters resource names by substring, while the other readers
 * resolve a short name to one full name through GetResourceFullName, which needs a unique suffix
 * match. Most failures are logged through LoggerHelper.Logger when it is set and come back as
 * null, empty or false results.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Utils.Classes;
using Snowflake.SnowConvert.SparkCommon.Utils.Interfaces;
using System.Diagnostics;
using System.Reflection;

namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class AssembliesHelper
{
    /// <summary>
    /// Returns null only when a named file is missing; the no-name path yields some assembly every
    /// time.
    /// </summary>
    public static Assembly GetAssembly(string assemblyName = null)
    {
        Assembly assembly = null;
        if (string.IsNullOrWhiteSpace(assemblyName))
        {
            // Stack frames run from innermost outward, so the first distinct assembly is this
            // helper's own; Skip(1) gives the nearest different one, e.g. the application that
            // called ReadResourceFile, even through this class's own overloads.
            assembly = new StackTrace().GetFrames()
                .Select(f => f.GetMethod().ReflectedType.Assembly)
                .Distinct()
                .Skip(1)
                .FirstOrDefault();
            if (assembly == null)
            {
                // Reached when no other assembly is on the stack, so this library's own assembly
                // is used.
                assembly = Assembly.GetExecutingAssembly();
            }
        }
        else
        {
            assembly = Assembly.GetExecutingAssembly();
            // The name is resolved against the directory of this library's assembly, e.g.
            // "Plugin.dll" next to it; Path.Combine returns a rooted assemblyName unchanged.
            var absoluteAssemblyPath = Path.Combine(Path.GetDirectoryName(assembly.Location), assemblyName);
            if (System.IO.File.Exists(absoluteAssemblyPath))
            {
                assembly = Assembly.LoadFrom(absoluteAssemblyPath) ?? assembly;
            }
            else
            {
                var message = $"The assembly path '{absoluteAssemblyPath}' could not be found.";
                LoggerHelper.Logger?.LogError(message);
                // Callers below turn this null into an empty string, an empty sequence or false.
                return null;
            }
        }
        return assembly;
    }

    public static string GetAssemblyLocation(string assemblyName = null)
    {
        var assembly = GetAssembly(assemblyName);
        if (assembly == null)
        {
            return string.Empty;
        }
        try
        {
            // Any exception from the location lookup is logged and becomes an empty string, the
            // same result as a missing assembly.
            return Path.GetDirectoryName(assembly.Location);
        }
        catch (Exception ex)
        {
            var message =
                $"Invalid directory path. The path '{assembly.Location}' could not be return: {ex.Message}";
            LoggerHelper.Logger?.LogError(ex, message);
            return string.Empty;
        }
    }

    public static IEnumerable<IFile> GetResourceFiles(string searchPattern, string[] extensions = null, string assemblyName = null)
    {
        // This overload is not an iterator, so the assembly is resolved at once; the Assembly
        // overload below runs lazily.
        var assembly = GetAssembly(assemblyName);
        if (assembly == null)
        {
            return Enumerable.Empty<IFile>();
        }
        return GetResourceFiles(searchPattern, extensions, assembly);
    }

    public static IEnumerable<IFile> GetResourceFiles(string searchPattern, string[] extensions, Assembly assembly)
    {
        // Names are matched by substring and sorted, so the output order is stable.
        var resources = assembly.GetManifestResourceNames()
            .Where(str => str.Contains(searchPattern))
            .OrderBy(str => str)
            .ToArray();

        foreach (var resource in resources)
        {
            var extension = Path.GetExtension(resource);
            // Extensions keep their leading dot and must match exactly, e.g. ".sql" but not "sql";
            // a null array accepts every resource.
            if (extensions == null || extensions.Contains(extension))
            {
                using var reader = new StreamReader(assembly.GetManifestResourceStream(resource));
                var assemblyNamePrefix = $"{assembly.GetName().Name}.";
                // Removes the assembly-name prefix: resource "My.Lib.scripts.a.sql" in assembly
                // "My.Lib" yields "scripts.a.sql".
                var fileName = resource[assemblyNamePrefix.Length..];

                // Content is read in full before yielding, and the reader is disposed when
                // enumeration moves on.
                yield return new Classes.File(fileName.ToString(), reader.ReadToEnd());
            }
        }
    }

    public static bool CopyResourceFile(string resourceName, string destination, string assemblyName = null)
    {
        var assembly = GetAssembly(assemblyName);
        return CopyResourceFile(resourceName, destination, assembly);
    }

    public static bool CopyResourceFile(string resourceName, string destination, Assembly assembly)
    {
        // An unknown or ambiguous name returns false before anything is written.
        var resourceFullName = GetResourceFullName(resourceName, assembly);
        if (string.IsNullOrWhiteSpace(resourceFullName))
        {
            return false;
        }
        try
        {
            using var stream = assembly.GetManifestResourceStream(resourceFullName);
            // The destination's parent directory is created first; FileMode.Create then overwrites
            // any existing file.
            DirectoriesHelper.CreateDirectory(Path.GetDirectoryName(destination));

            using var fs = new FileStream(destination, FileMode.Create, FileAccess.Write) { };
            stream.CopyTo(fs);
        }
        catch (Exception ex)
        {
            var message = $"An error occurred while copying the file to the path {destination}.";
            LoggerHelper.Logger?.LogError(ex, message);
            return false;
        }
        return true;
    }

    public static string ReadResourceFile(string resourceName, string assemblyName = null)
    {
        var assembly = AssembliesHelper.GetAssembly(assemblyName);
        return ReadResourceFile(resourceName, assembly);
    }

    public static string ReadResourceFile(string resourceName, Assembly assembly)
    {
        // An empty string means the name did not resolve, but an empty resource reads the same.
        var resourceFullName = GetResourceFullName(resourceName, assembly);
        if (string.IsNullOrWhiteSpace(resourceFullName))
        {
            return string.Empty;
        }
        using var resource = assembly.GetManifestResourceStream(resourceFullName);
        using var reader = new StreamReader(resource);
        return reader.ReadToEnd();
    }

    public static IEnumerable<string> ReadAllLines(string resourceName, Assembly assembly)
    {
        // Nothing runs until enumeration starts; an unresolved name then ends the sequence at
        // once, and the stream closes when iteration finishes or the enumerator is disposed.
        var resourceFullName = GetResourceFullName(resourceName, assembly);
        if (string.IsNullOrWhiteSpace(resourceFullName))
        {
            yield break;
        }

        using var reader = new StreamReader(assembly.GetManifestResourceStream(resourceFullName));
        var line = string.Empty;
        while ((line = reader.ReadLine()) != null)
        {
            yield return line;
        }
    }

    public static string GetResourceFullName(string resourceName, string assemblyName = null)
    {
        var assembly = GetAssembly(assemblyName);

        return GetResourceFullName(resourceName, assembly);
    }

    public static string GetResourceFullName(string resourceName, Assembly assembly)
    {
        if (assembly == null)
        {
            return string.Empty;
        }
        // This is a plain suffix match, so "a.sql" also matches "X.data.sql"; passing more of the
        // name, e.g. "scripts.a.sql", keeps it unique.
        var resources = assembly.GetManifestResourceNames()
            .Where(str => str.EndsWith(resourceName));

        // Two or more matches are logged and give an empty string instead of picking one.
        if (resources.Count() > 1)
        {
            var message = $"More than one resource was found with the name {resourceName}.";
            LoggerHelper.Logger?.LogError(message);
            return string.Empty;
        }

        var resourceFullName = resources.FirstOrDefault();

        if (string.IsNullOrWhiteSpace(resourceFullName))
        {
            var message = $"The resource name {resourceName} does not exist.";
            LoggerHelper.Logger?.LogError(message);
            return string.Empty;
        }

        return resourceFullName;
    }

    /// <summary>
    /// Gets the version of the assembly that defines the given type.
    /// </summary>
    public static string GetAssemblyVersion(Type type)
    {
        return Assembly.GetAssembly(type)?.GetName()?.Version.ToString() ?? string.Empty;
    }
}
