/*
 * Wraps the fill function of the faker_dotnet_api Python module for .NET callers. One wrapper is
 * created lazily by the extension method and shared process-wide through a static field; it
 * imports the module under the interpreter lock and keeps a handle to fill. Fill hands its string
 * argument to that handle and returns a generator. Reloading swaps in a fresh module first and a
 * fresh handle second.
 */
using System;
using CSnakes.Runtime.Python;
using Microsoft.Extensions.Logging;
namespace CSnakes.Runtime;
public static class FakerDotnetApiExtensions
{
  /// <summary>
  /// Created on the first FakerDotnetApi call and kept from then on; later environments get this
  /// same object.
  /// </summary>
  private static IFakerDotnetApi? instance;

  private static ReadOnlySpan<byte> HotReloadHash => "f8041033bdfb7d69790737379f602a5e"u8;

  public static IFakerDotnetApi FakerDotnetApi( this IPythonEnvironment env )
  {
    if ( instance is null ) {
        instance = new FakerDotnetApiInternal( env.Logger );
    }
    return instance;
  }

  public static void UpdateApplication( Type[] updatedTypes )
  {
    // Reloads the one cached wrapper. updatedTypes plays no part, and a null instance makes this a
    // no-op.
    instance?.ReloadModule();
  }

  private class FakerDotnetApiInternal : IFakerDotnetApi
  {
    private PyObject module;
    private readonly Microsoft.Extensions.Logging.ILogger<IPythonEnvironment>? logger;
    private PyObject __func_fill;


    internal FakerDotnetApiInternal(Microsoft.Extensions.Logging.ILogger<IPythonEnvironment>? logger)
    {
        this.logger = logger;
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
        if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
            logger.LogDebug( "Importing module {ModuleName}", "faker_dotnet_api");
        }
        module = CSnakes.Runtime.FakerDotnetApiModule.Import();
        // Looked up once here and reused by every Fill call, so the attribute is not resolved
        // again on each call.
        __func_fill = module.GetAttr( "fill" );
    }

    void IReloadableModuleImport.ReloadModule()
    {
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Reloading module {ModuleName}", "faker_dotnet_api");
            }
            using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            // Swaps in the reloaded module before the old handle is disposed and re-read, so fill
            // resolves against the new module rather than the one it replaced.
            CSnakes.Runtime.Python.Import.ReloadModule( ref module );
        __func_fill.Dispose();
        __func_fill = module.GetAttr( "fill" );
    }

    public void Dispose()
    {
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Disposing module {ModuleName}", "faker_dotnet_api");
            }
        // Releases the function handle before the module it was taken from.
        __func_fill.Dispose();
        module.Dispose();
    }


    public CSnakes.Runtime.Python.IGeneratorIterator<System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IReadOnlyList<string>>, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject> Fill( string demandsJson)
    {
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Invoking Python function: {FunctionName}", "fill");
            }
        var method = __func_fill;
        using var arg0 = CSnakes.Runtime.Python.PyObject.From(demandsJson);
        using var pyResult = method.Call(arg0);
        // Each yielded item becomes a read-only dictionary from string keys to read-only lists of
        // strings. For example, a Python {'name': ['a', 'b']} arrives as one key mapped to a
        // two-element list. Sent and returned values stay raw Python objects.
        return pyResult.BareImportAs<CSnakes.Runtime.Python.IGeneratorIterator<System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IReadOnlyList<string>>, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject>, CSnakes.Runtime.Python.PyObjectImporters.Generator<System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IReadOnlyList<string>>, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObjectImporters.Dictionary<string, System.Collections.Generic.IReadOnlyList<string>, CSnakes.Runtime.Python.PyObjectImporters.String, CSnakes.Runtime.Python.PyObjectImporters.List<string, CSnakes.Runtime.Python.PyObjectImporters.String>>, CSnakes.Runtime.Python.PyObjectImporters.Runtime<CSnakes.Runtime.Python.PyObject>>>();
    }




  }



}

internal static class FakerDotnetApiModule
{
  public static PyObject Import()
  {
    return CSnakes.Runtime.Python.Import.ImportModule( "faker_dotnet_api" );
  }
}
