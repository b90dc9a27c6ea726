/*
 * Bridges three functions of the testbed_load_dotnet_api Python module into .NET: load, source_now
 * and check_source. The extension method creates one shared wrapper that imports the module under
 * the interpreter lock and caches a handle for each function. Each public method takes the lock,
 * passes its single string argument unchanged and converts the result. Load returns a generator of
 * strings for the caller to consume, while SourceNow and CheckSource each return one string.
 * Reloading re-imports the module and refreshes all three handles.
 */
using System;
using CSnakes.Runtime.Python;
using Microsoft.Extensions.Logging;
namespace CSnakes.Runtime;
public static class TestbedLoadDotnetApiExtensions
{
  /// <summary>
  /// There is one instance for the process, and the logger comes from whichever environment asked
  /// first.
  /// </summary>
  private static ITestbedLoadDotnetApi? instance;

  private static ReadOnlySpan<byte> HotReloadHash => "f72740ade97b6ceb91952d6042699d14"u8;

  public static ITestbedLoadDotnetApi TestbedLoadDotnetApi( this IPythonEnvironment env )
  {
    if ( instance is null ) {
        instance = new TestbedLoadDotnetApiInternal( env.Logger );
    }
    return instance;
  }

  public static void UpdateApplication( Type[] updatedTypes )
  {
    // Ignores updatedTypes and reloads only if the wrapper already exists.
    instance?.ReloadModule();
  }

  private class TestbedLoadDotnetApiInternal : ITestbedLoadDotnetApi
  {
    private PyObject module;
    private readonly Microsoft.Extensions.Logging.ILogger<IPythonEnvironment>? logger;
    private PyObject __func_load;
    private PyObject __func_source_now;
    private PyObject __func_check_source;


    internal TestbedLoadDotnetApiInternal(Microsoft.Extensions.Logging.ILogger<IPythonEnvironment>? logger)
    {
        this.logger = logger;
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
        if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
            logger.LogDebug( "Importing module {ModuleName}", "testbed_load_dotnet_api");
        }
        module = CSnakes.Runtime.TestbedLoadDotnetApiModule.Import();
        // Each handle is fetched once, right after the import, and reused by every call to its
        // method.
        __func_load = module.GetAttr( "load" );
        __func_source_now = module.GetAttr( "source_now" );
        __func_check_source = module.GetAttr( "check_source" );
    }

    void IReloadableModuleImport.ReloadModule()
    {
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Reloading module {ModuleName}", "testbed_load_dotnet_api");
            }
            using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            // All three handles below must be refreshed after the reload; any handle left alone
            // would still call the function from before the reload.
            CSnakes.Runtime.Python.Import.ReloadModule( ref module );
        __func_load.Dispose();
        __func_source_now.Dispose();
        __func_check_source.Dispose();
        __func_load = module.GetAttr( "load" );
        __func_source_now = module.GetAttr( "source_now" );
        __func_check_source = module.GetAttr( "check_source" );
    }

    public void Dispose()
    {
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Disposing module {ModuleName}", "testbed_load_dotnet_api");
            }
        // Every cached handle is released before the module itself.
        __func_load.Dispose();
        __func_source_now.Dispose();
        __func_check_source.Dispose();
        module.Dispose();
    }


    public CSnakes.Runtime.Python.IGeneratorIterator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject> Load( string requestJson)
    {
        // The lock covers argument conversion, the call and the result import, and is released
        // when the method returns.
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Invoking Python function: {FunctionName}", "load");
            }
        var method = __func_load;
        using var arg0 = CSnakes.Runtime.Python.PyObject.From(requestJson);
        using var pyResult = method.Call(arg0);
        // Yields strings; sent and returned values are left as raw Python objects.
        return pyResult.BareImportAs<CSnakes.Runtime.Python.IGeneratorIterator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject>, CSnakes.Runtime.Python.PyObjectImporters.Generator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObjectImporters.String, CSnakes.Runtime.Python.PyObjectImporters.Runtime<CSnakes.Runtime.Python.PyObject>>>();
    }

    public string SourceNow( string requestJson)
    {
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Invoking Python function: {FunctionName}", "source_now");
            }
        var method = __func_source_now;
        using var arg0 = CSnakes.Runtime.Python.PyObject.From(requestJson);
        using var pyResult = method.Call(arg0);
        // The Python return value is imported as a string; the result object from the call is
        // disposed when the method ends, after this conversion.
        return pyResult.BareImportAs<string, CSnakes.Runtime.Python.PyObjectImporters.String>();
    }

    public string CheckSource( string requestJson)
    {
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Invoking Python function: {FunctionName}", "check_source");
            }
        var method = __func_check_source;
        using var arg0 = CSnakes.Runtime.Python.PyObject.From(requestJson);
        using var pyResult = method.Call(arg0);
        // Same shape as SourceNow but bound to check_source, taking the request string in the same
        // way.
        return pyResult.BareImportAs<string, CSnakes.Runtime.Python.PyObjectImporters.String>();
    }




  }



}

internal static class TestbedLoadDotnetApiModule
{
  public static PyObject Import()
  {
    return CSnakes.Runtime.Python.Import.ImportModule( "testbed_load_dotnet_api" );
  }
}
