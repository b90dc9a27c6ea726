// Replaces part of the CSnakes.Runtime package (not served by any registry): a handle on one Python
// object, as the generated module bindings use it (attribute lookup, calls, conversion to .NET).
using PythonNet = Python.Runtime;

namespace CSnakes.Runtime.Python;

/// <summary>
/// Owns one reference to a Python object; disposing it releases the reference (taking the GIL).
/// </summary>
public sealed class PyObject : IDisposable
{
    private PythonNet.PyObject? handle;

    internal PyObject(PythonNet.PyObject handle)
    {
        this.handle = handle;
    }

    internal PythonNet.PyObject Handle => handle ?? throw new ObjectDisposedException(nameof(PyObject));

    /// <summary>A Python str holding <paramref name="value"/>.</summary>
    public static PyObject From(string value) =>
        GIL.Run(() => new PyObject(new PythonNet.PyString(value)));

    /// <summary>The attribute <paramref name="name"/> of this object (getattr).</summary>
    public PyObject GetAttr(string name) =>
        GIL.Run(() => new PyObject(Handle.GetAttr(name)));

    /// <summary>Calls this object with positional arguments and returns the result.</summary>
    public PyObject Call(params PyObject[] args) =>
        GIL.Run(() => new PyObject(Handle.Invoke(args.Select(arg => arg.Handle).ToArray())));

    /// <summary>Converts this object to <typeparamref name="T"/> with <typeparamref name="TImporter"/>.</summary>
    public T BareImportAs<T, TImporter>() where TImporter : IPyObjectImporter<T> =>
        GIL.Run(() => TImporter.BareImport(this));

    /// <summary>A second, independently disposable reference to the same Python object.</summary>
    internal PyObject Clone() => new(Handle.NewReference());

    /// <summary>The name of this object's Python type, for error messages.</summary>
    internal string TypeName()
    {
        using var type = Handle.GetPythonType();
        return type.Name;
    }

    public void Dispose()
    {
        var owned = Interlocked.Exchange(ref handle, null);
        if (owned is null)
        {
            return;
        }

        // After the interpreter was shut down the reference is gone with it.
        if (!PythonEnvironment.IsRunning || !PythonNet.PythonEngine.IsInitialized)
        {
            return;
        }

        using (PythonNet.Py.GIL())
        {
            owned.Dispose();
        }
    }
}
