// Replaces part of the CSnakes.Runtime package (not served by any registry): the environment
// contract that generated module bindings hang off, and the reloadable-module contract they implement.
using Microsoft.Extensions.Logging;

namespace CSnakes.Runtime;

/// <summary>
/// A started embedded Python interpreter. Generated bindings are extension methods on it.
/// Disposing it shuts the interpreter down.
/// </summary>
public interface IPythonEnvironment : IDisposable
{
    /// <summary>Logger given to the generated module bindings; null when none is registered.</summary>
    ILogger<IPythonEnvironment>? Logger { get; }
}

/// <summary>
/// A generated binding of one Python module; it can re-import the module after the source changed.
/// </summary>
public interface IReloadableModuleImport : IDisposable
{
    void ReloadModule();
}
