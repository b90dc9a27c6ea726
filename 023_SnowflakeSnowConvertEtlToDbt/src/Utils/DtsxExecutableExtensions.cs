using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

// ReSharper disable once CheckNamespace
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Extension methods for DtsxExecutable.
/// </summary>
public static class DtsxExecutableExtensions
{
    /// <summary>
    /// Gets the executable name for this DTSX file: the file name without the .dtsx extension.
    /// </summary>
    /// <param name="mainExecutable">The main executable.</param>
    /// <param name="conversionContext">The conversion context holding the file name.</param>
    /// <returns>The executable name (DTSX filename without the extension).</returns>
    public static string GetMainExecutableName(
        this DtsxExecutable mainExecutable,
        IOrchestrationConversionContext conversionContext)
    {
        // The executable itself is not used; the name always comes from the context file name.
        return SsisNameUtilities.RemoveDtsxSuffix(conversionContext.FileName);
    }

    public static string ConnectionStringOf(this DtsxExecutableConnectionManager manager)
    {
        // Every link in the chain is null-tolerant except ConnectionManager, so a null manager or
        // missing data yields null.
        return manager?.ObjectData?.ConnectionManager.Value?.ConnectionString.Value?.Value.AsString();
    }

    /// <summary>
    /// Returns the root task name: the scoped package name when the context has one, otherwise the
    /// file name without the .dtsx extension.
    /// </summary>
    public static string GetRootTaskName(this IOrchestrationConversionContext conversionContext)
    {
        // Only the SSIS context carries a scoped package name. Other contexts, or a null package
        // name, fall back to the file name.
        if (conversionContext is SsisOrchestrationConversionContext ssisContext &&
            ssisContext.ScopedPackageName is { } packageName)
        {
            return SsisNameUtilities.ObjectPackageName(packageName);
        }

        return SsisNameUtilities.RemoveDtsxSuffix(conversionContext.FileName);
    }
}
