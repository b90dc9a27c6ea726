/*
 * Gives .NET access to four functions of the tof_dotnet_api Python module: run_testing,
 * request_testing_cancel, run_etl_lineage and probe_etl_connection. A lazily created, process-wide
 * wrapper imports the module under the interpreter lock and caches one handle per function.
 * RunTesting and RunEtlLineage each pass one string and return a generator of strings.
 * RequestTestingCancel calls its function with no arguments and drops the result, and
 * ProbeEtlConnection passes three strings and returns one. Reloading re-imports the module and
 * re-fetches all four handles so later calls reach the new code.
 */
using System;
using CSnakes.Runtime.Python;
using Microsoft.Extensions.Logging;
namespace CSnakes.Runtime;
public static class TofDotnetApiExtensions
{
  /// <summary>
  /// Holds the wrapper for the whole process once the extension method first runs; the environment
  /// of later calls is not consulted.
  /// </summary>
  private static ITofDotnetApi? instance;

  private static ReadOnlySpan<byte> HotReloadHash => "b6c3942b3234af3455bd6bf81e0f403b"u8;

  public static ITofDotnetApi TofDotnetApi( this IPythonEnvironment env )
  {
    if ( instance is null ) {
        instance = new TofDotnetApiInternal( env.Logger );
    }
    return instance;
  }

  public static void UpdateApplication( Type[] updatedTypes )
  {
    // Nothing happens before the first TofDotnetApi call, since instance is still null; the type
    // list is never read.
    instance?.ReloadModule();
  }

  private class TofDotnetApiInternal : ITofDotnetApi
  {
    private PyObject module;
    private readonly Microsoft.Extensions.Logging.ILogger<IPythonEnvironment>? logger;
    private PyObject __func_run_testing;
    private PyObject __func_request_testing_cancel;
    private PyObject __func_run_etl_lineage;
    private PyObject __func_probe_etl_connection;


    internal TofDotnetApiInternal(Microsoft.Extensions.Logging.ILogger<IPythonEnvironment>? logger)
    {
        this.logger = logger;
        // The lock spans the import and all four lookups, and is released when the constructor
        // ends.
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
        if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
            logger.LogDebug( "Importing module {ModuleName}", "tof_dotnet_api");
        }
        module = CSnakes.Runtime.TofDotnetApiModule.Import();
        // The handle order here matches the Dispose and reload blocks. A function added to the
        // module needs a field, a lookup here, and matching lines in both of those blocks.
        __func_run_testing = module.GetAttr( "run_testing" );
        __func_request_testing_cancel = module.GetAttr( "request_testing_cancel" );
        __func_run_etl_lineage = module.GetAttr( "run_etl_lineage" );
        __func_probe_etl_connection = module.GetAttr( "probe_etl_connection" );
    }

    void IReloadableModuleImport.ReloadModule()
    {
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Reloading module {ModuleName}", "tof_dotnet_api");
            }
            using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            // The reload comes before the old handles are released, and the new handles below are
            // read from the reloaded module.
            CSnakes.Runtime.Python.Import.ReloadModule( ref module );
        __func_run_testing.Dispose();
        __func_request_testing_cancel.Dispose();
        __func_run_etl_lineage.Dispose();
        __func_probe_etl_connection.Dispose();
        __func_run_testing = module.GetAttr( "run_testing" );
        __func_request_testing_cancel = module.GetAttr( "request_testing_cancel" );
        __func_run_etl_lineage = module.GetAttr( "run_etl_lineage" );
        __func_probe_etl_connection = module.GetAttr( "probe_etl_connection" );
    }

    public void Dispose()
    {
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Disposing module {ModuleName}", "tof_dotnet_api");
            }
        // Function handles go first, then the module they were read from.
        __func_run_testing.Dispose();
        __func_request_testing_cancel.Dispose();
        __func_run_etl_lineage.Dispose();
        __func_probe_etl_connection.Dispose();
        module.Dispose();
    }


    public CSnakes.Runtime.Python.IGeneratorIterator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject> RunTesting( string configJson)
    {
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Invoking Python function: {FunctionName}", "run_testing");
            }
        var method = __func_run_testing;
        using var arg0 = CSnakes.Runtime.Python.PyObject.From(configJson);
        using var pyResult = method.Call(arg0);
        // Returns a generator yielding strings, with sent and returned values left as raw Python
        // objects; the call's result object is disposed after this import.
        return pyResult.BareImportAs<CSnakes.Runtime.Python.IGeneratorIterator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject>, CSnakes.Runtime.Python.PyObjectImporters.Generator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObjectImporters.String, CSnakes.Runtime.Python.PyObjectImporters.Runtime<CSnakes.Runtime.Python.PyObject>>>();
    }

    /// <summary>
    /// Takes the interpreter lock like every call, so it can only reach Python while no other
    /// thread holds it. The Python result is discarded and disposed here.
    /// </summary>
    public void RequestTestingCancel()
    {
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Invoking Python function: {FunctionName}", "request_testing_cancel");
            }
        using var pyResult = __func_request_testing_cancel.Call();
    }

    public CSnakes.Runtime.Python.IGeneratorIterator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject> RunEtlLineage( string configJson)
    {
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Invoking Python function: {FunctionName}", "run_etl_lineage");
            }
        var method = __func_run_etl_lineage;
        using var arg0 = CSnakes.Runtime.Python.PyObject.From(configJson);
        using var pyResult = method.Call(arg0);
        // Converted exactly like the RunTesting result, only taken from run_etl_lineage.
        return pyResult.BareImportAs<CSnakes.Runtime.Python.IGeneratorIterator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject>, CSnakes.Runtime.Python.PyObjectImporters.Generator<string, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObject, CSnakes.Runtime.Python.PyObjectImporters.String, CSnakes.Runtime.Python.PyObjectImporters.Runtime<CSnakes.Runtime.Python.PyObject>>>();
    }

    public string ProbeEtlConnection( string platform, string connectionName, string projectRoot)
    {
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Invoking Python function: {FunctionName}", "probe_etl_connection");
            }
        var method = __func_probe_etl_connection;
        using var arg0 = CSnakes.Runtime.Python.PyObject.From(platform);
        using var arg1 = CSnakes.Runtime.Python.PyObject.From(connectionName);
        using var arg2 = CSnakes.Runtime.Python.PyObject.From(projectRoot);
        // Arguments are positional, in the order platform, connectionName, projectRoot. Reordering
        // them here would send each value to a different Python parameter.
        using var pyResult = method.Call(arg0, arg1, arg2);
        // The single return value is imported as a string.
        return pyResult.BareImportAs<string, CSnakes.Runtime.Python.PyObjectImporters.String>();
    }




  }



}

internal static class TofDotnetApiModule
{
  public static PyObject Import()
  {
    return CSnakes.Runtime.Python.Import.ImportModule( "tof_dotnet_api" );
  }
}
