// Replaces part of the CSnakes.Runtime package (not served by any registry): importing and
// reloading Python modules.
using PythonNet = Python.Runtime;

namespace CSnakes.Runtime.Python;

public static class Import
{
    /// <summary>Imports the module <paramref name="module"/> (dotted names allowed).</summary>
    public static PyObject ImportModule(string module) =>
        GIL.Run(() => new PyObject(PythonNet.Py.Import(module)));

    /// <summary>
    /// Re-executes the module's source (importlib.reload) and replaces <paramref name="module"/>
    /// with the reloaded module, disposing the old handle.
    /// </summary>
    public static void ReloadModule(ref PyObject module)
    {
        var old = module;
        var reloaded = GIL.Run(() =>
        {
            using var importlib = PythonNet.Py.Import("importlib");
            return new PyObject(importlib.InvokeMethod("reload", old.Handle));
        });
        old.Dispose();
        module = reloaded;
    }
}
