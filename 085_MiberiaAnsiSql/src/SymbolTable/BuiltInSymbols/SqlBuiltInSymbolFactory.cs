using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Linq;
using System;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

/// <summary>
/// Loads symbols from embedded resources, with IsBuiltIn set to true.
/// </summary>
[Export]
public class SqlBuiltInSymbolFactory : SymbolLoader
{
    public override bool IsBuiltIn => true;

    /// <summary>
    /// Loads all built-in symbols from the provided assembly's embedded resources.
    /// All errors encountered are gracefully handled and logged.
    /// </summary>
    /// <param name="assembly">The assembly containing embedded resource symbols.</param>
    public void LoadBuiltInSymbols(Assembly assembly)
    {
        ArgumentNullException.ThrowIfNull(assembly);

        try
        {
            // Resources are ordered by file name, so symbols created from earlier files are
            // already in place when later files load.
            foreach (var resourceName in assembly.GetManifestResourceNames().OrderBy(Path.GetFileName))
            {
                try
                {
                    // Errors are contained at three levels. A bad element skips only that element,
                    // and a bad resource skips only that resource. Only a failure while listing
                    // the resources escapes, wrapped in InvalidOperationException.
                    using var resourceStream = assembly.GetManifestResourceStream(resourceName);
                    if (resourceStream == null)
                    {
                        continue;
                    }

                    using var streamReader = new StreamReader(resourceStream);
                    var extension = Path.GetExtension(resourceName);
                    var reader = GetReader(extension);
                    // An extension with no registered reader is skipped silently.
                    if (reader == null)
                    {
                        continue;
                    }

                    var symbolsData = reader.Read(streamReader);
                    if (symbolsData == null)
                    {
                        continue;
                    }

                    foreach (var symbolData in symbolsData)
                    {
                        try
                        {
                            CreateSymbol(symbolData);
                        }
                        catch (Exception ex)
                        {
                            logger?.LogDebug(ex, $"Failed to create symbol from element in resource {resourceName}. Continuing with next element. Please check the details {ex.Message}, {ex.StackTrace}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger?.LogDebug(ex, $"Failed to process resource {resourceName}. Continuing with next resource. Please check the details {ex.Message}, {ex.StackTrace}");
                }
            }
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException("Failed to load built-in symbols", ex);
        }
    }
}
