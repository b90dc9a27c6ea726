/*
 * Exposes the run_validation function of the dvf_dotnet_api Python module to .NET callers. The
 * extension method builds one shared wrapper on first use; it imports the module under the
 * interpreter lock and caches a handle to the function. RunValidation passes its string argument
 * to that handle and returns the Python generator it produces. UpdateApplication re-imports the
 * module and refreshes the cached handle, so later calls run the reloaded code.
 */
using System;
using CSnakes.Runtime.Python;
using Microsoft.Extensions.Logging;
namespace CSnakes.Runtime;
public static class DvfDotnetApiExtensions
{
  /// <summary>
  /// Shared by every environment. Once set, the env passed to later calls is ignored, so only the
  /// first environment's logger is kept.
  /// </summary>
  private static IDvfDotnetApi? instance;

  private static ReadOnlySpan<byte> HotReloadHash => "db15836f97f401cc0d4e51f3102e30ab"u8;

  public static IDvfDotnetApi DvfDotnetApi( this IPythonEnvironment env )
  {
    if ( instance is null ) {
        instance = new DvfDotnetApiInternal( env.Logger );
    }
    return instance;
  }

  public static void UpdateApplication( Type[] updatedTypes )
  {
    // The argument is ignored. Nothing happens until the wrapper has been created, since there is
    // no module to reload yet.
    instance?.ReloadModule();
  }

  private class DvfDotnetApiInternal : IDvfDotnetApi
  {
    private PyObject module;
    private readonly Microsoft.Extensions.Logging.ILogger<IPythonEnvironment>? logger;
    private PyObject __func_run_validation;


    internal DvfDotnetApiInternal(Microsoft.Extensions.Logging.ILogger<IPythonEnvironment>? logger)
    {
        this.logger = logger;
        // Held until the constructor returns, covering both the import and the attribute lookup,
        // which touch Python objects.
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
        if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
            logger.LogDebug( "Importing module {ModuleName}", "dvf_dotnet_api");
        }
        module = CSnakes.Runtime.DvfDotnetApiModule.Import();
        __func_run_validation = module.GetAttr( "run_validation" );
    }

    void IReloadableModuleImport.ReloadModule()
    {
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Reloading module {ModuleName}", "dvf_dotnet_api");
            }
            using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            // The module is reloaded first so the handle fetched below comes from the new code.
            // The old handle is then released and replaced; otherwise calls would keep running the
            // function object from before the reload.
            CSnakes.Runtime.Python.Import.ReloadModule( ref module );
        __func_run_validation.Dispose();
        __func_run_validation = module.GetAttr( "run_validation" );
    }

    public void Dispose()
    {
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Disposing module {ModuleName}", "dvf_dotnet_api");
            }
        __func_run_validation.Dispose();
        module.Dispose();
    }


    public CSnakes.Runtime.Python.IGeneratorIterator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject> RunValidation( string configJson)
    {
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Invoking Python function: {FunctionName}", "run_validation");
            }
        var method = __func_run_validation;
        using var arg0 = CSnakes.Runtime.Python.PyObject.From(configJson);
        using var pyResult = method.Call(arg0);
        // Converts the call result into a generator iterator whose yielded items are read as
        // strings, while sent and returned values stay raw Python objects.
        return pyResult.BareImportAs<CSnakes.Runtime.Python.IGeneratorIterator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject>, CSnakes.Runtime.Python.PyObjectImporters.Generator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObjectImporters.String, CSnakes.Runtime.Python.PyObjectImporters.Runtime<CSnakes.Runtime.Python.PyObject>>>();
    }




  }



}

internal static class DvfDotnetApiModule
{
  public static PyObject Import()
  {
    return CSnakes.Runtime.Python.Import.ImportModule( "dvf_dotnet_api" );
  }
}
