using CSnakes.Runtime.Python;

namespace CSnakes.Runtime;

// The interfaces of the four Python modules the jobs call (dvf_dotnet_api, faker_dotnet_api,
// testbed_load_dotnet_api, tof_dotnet_api); each *_module_extensions_impl.cs beside this file
// implements one. The methods mirror the modules' functions: generators stream JSON strings (or
// column values) back, the other functions return one JSON string.

/// <summary>Data validation: run_validation.</summary>
public interface IDvfDotnetApi : IReloadableModuleImport
{
    IGeneratorIterator<string, PyObject, PyObject> RunValidation(string configJson);
}

/// <summary>Synthetic values for the testbed: fill.</summary>
public interface IFakerDotnetApi : IReloadableModuleImport
{
    IGeneratorIterator<IReadOnlyDictionary<string, IReadOnlyList<string>>, PyObject, PyObject> Fill(string demandsJson);
}

/// <summary>Testbed loading: load, source_now, check_source.</summary>
public interface ITestbedLoadDotnetApi : IReloadableModuleImport
{
    IGeneratorIterator<string, PyObject, PyObject> Load(string requestJson);

    string SourceNow(string requestJson);

    string CheckSource(string requestJson);
}

/// <summary>Test generation and ETL lineage: run_testing, request_testing_cancel, run_etl_lineage, probe_etl_connection.</summary>
public interface ITofDotnetApi : IReloadableModuleImport
{
    IGeneratorIterator<string, PyObject, PyObject> RunTesting(string configJson);

    void RequestTestingCancel();

    IGeneratorIterator<string, PyObject, PyObject> RunEtlLineage(string configJson);

    string ProbeEtlConnection(string platform, string connectionName, string projectRoot);
}
