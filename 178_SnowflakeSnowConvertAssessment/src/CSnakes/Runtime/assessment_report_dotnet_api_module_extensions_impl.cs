/*
 * Wraps the Python module assessment_report_dotnet_api for .NET callers. The first call to the
 * environment extension imports the module and caches it, with its generate_report function, in
 * one static instance that every later call returns, whatever environment it passes.
 * GenerateReport calls the cached function under the GIL and converts the result to a string.
 * UpdateApplication reloads the module and refreshes the cached function in place.
 */
using System;
using CSnakes.Runtime.Python;
using Microsoft.Extensions.Logging;
namespace CSnakes.Runtime;
/// <summary>
/// Exposes the assessment_report_dotnet_api Python module as one shared IAssessmentReportDotnetApi
/// for the process, in the shape of the other generated module bindings.
/// </summary>
public static class AssessmentReportDotnetApiExtensions
{
  /// <summary>
  /// Shared for the whole process; stays null until the extension method is first called.
  /// </summary>
  private static IAssessmentReportDotnetApi? instance;

  public static IAssessmentReportDotnetApi AssessmentReportDotnetApi( this IPythonEnvironment env )
  {
    if ( instance is null ) {
        // Only the first environment's logger is kept; later environments get this same object
        // back.
        instance = new AssessmentReportDotnetApiInternal( env.Logger );
    }
    return instance;
  }

  public static void UpdateApplication( Type[] updatedTypes )
  {
    // With no instance created yet there is nothing to reload, so the call does nothing.
    instance?.ReloadModule();
  }

  private class AssessmentReportDotnetApiInternal : IAssessmentReportDotnetApi
  {
    private PyObject module;
    private readonly Microsoft.Extensions.Logging.ILogger<IPythonEnvironment>? logger;
    private PyObject __func_generate_report;

    internal AssessmentReportDotnetApiInternal(Microsoft.Extensions.Logging.ILogger<IPythonEnvironment>? logger)
    {
        this.logger = logger;
        // The GIL is held for the rest of the constructor, covering both the import and the
        // attribute lookup.
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
        if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
            logger.LogDebug( "Importing module {ModuleName}", "assessment_report_dotnet_api");
        }
        module = CSnakes.Runtime.AssessmentReportDotnetApiModule.Import();
        // The function is looked up once here and reused by every GenerateReport call.
        __func_generate_report = module.GetAttr( "generate_report" );
    }

    void IReloadableModuleImport.ReloadModule()
    {
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Reloading module {ModuleName}", "assessment_report_dotnet_api");
            }
            using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            CSnakes.Runtime.Python.Import.ReloadModule( ref module );
        // The cached function was taken from the module before the reload, so it is released and
        // fetched again from the reloaded module.
        __func_generate_report.Dispose();
        __func_generate_report = module.GetAttr( "generate_report" );
    }

    public void Dispose()
    {
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Disposing module {ModuleName}", "assessment_report_dotnet_api");
            }
        // The function is released before the module it was taken from.
        __func_generate_report.Dispose();
        module.Dispose();
    }

    /// <summary>
    /// One JSON configuration string in, the JSON outcome (success, output, error) as a str out.
    /// </summary>
    public string GenerateReport( string configJson)
    {
        using var gil = CSnakes.Runtime.Python.GIL.Acquire();
            if (logger is not null && logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug)) {
                logger.LogDebug( "Invoking Python function: {FunctionName}", "generate_report");
            }
        var method = __func_generate_report;
        using var arg0 = CSnakes.Runtime.Python.PyObject.From(configJson);
        // Because they are declared with using, pyResult and arg0 are disposed in reverse order at
        // the end of the method, before the GIL handle that was declared first is released.
        using var pyResult = method.Call(arg0);
        return pyResult.BareImportAs<string, CSnakes.Runtime.Python.PyObjectImporters.String>();
    }
  }
}

/// <summary>
/// The assessment_report_dotnet_api Python module: generate_report(config_json: str) -> str.
/// </summary>
public interface IAssessmentReportDotnetApi : IReloadableModuleImport
{
    string GenerateReport( string configJson);
}

internal static class AssessmentReportDotnetApiModule
{
  public static PyObject Import()
  {
    return CSnakes.Runtime.Python.Import.ImportModule( "assessment_report_dotnet_api" );
  }
}
