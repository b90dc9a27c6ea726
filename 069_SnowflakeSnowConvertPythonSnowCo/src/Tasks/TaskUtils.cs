using Zenletia.Common.AST;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using System;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

/// <summary>
/// Utility class for common task operations.
/// </summary>
internal static class TaskUtils
{
    /// <summary>
    /// Create Python and Scala symbol resolvers
    /// </summary>
    /// <param name="source">The source to be transformed</param>
    /// <param name="pySymbolTable">The Python symbol table</param>
    /// <param name="sclSymbolTable">The Scala symbol table</param>
    /// <returns>A tuple with both PySymbolResolver and SclSymbolResolver</returns>
    public static (IPySymbolResolver PySymbolResolver, ISclSymbolResolver SclSymbolResolver) CreateResolvers(
        AstSource source,
        PySymbolTable pySymbolTable,
        SclSymbolTable sclSymbolTable)
    {
        // Both resolvers are always created and returned whatever the source type. Only the one
        // that matches the source gets its Source set.
        var pySymbolResolver = (IPySymbolResolver)pySymbolTable.CreateSymbolResolver();
        var sclSymbolResolver = (ISclSymbolResolver)sclSymbolTable.CreateSymbolResolver();

        switch (source)
        {
            // If the matching resolver is null, the guard fails and the source falls through to
            // the default arm, which throws.
            case SclSource sclSource when sclSymbolResolver is not null:
                sclSymbolResolver.Source = sclSource;
                break;
            case PySource pySource when pySymbolResolver is not null:
                pySymbolResolver.Source = pySource;
                break;
            // Notebook and JSON sources are accepted but bind neither resolver to a source.
            case DbxSource or JupyterSource or JsonSource:
                break;
            default:
                throw new NotSupportedException($"[SMA] The source {source.GetType()} is not supported for resolver.");
        }

        return (pySymbolResolver, sclSymbolResolver);
    }
}
