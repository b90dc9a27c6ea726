// Replaces part of the CSnakes.Runtime package (not served by any registry): a Python generator
// seen from .NET as an enumerator of its yielded values.
using PythonNet = Python.Runtime;

namespace CSnakes.Runtime.Python;

/// <summary>
/// A running Python generator. Each MoveNext resumes it (taking the GIL) until its next yield;
/// enumerating it returns the iterator itself, so it can be enumerated once. Disposing it releases
/// the generator.
/// </summary>
public interface IGeneratorIterator<TYield, TSend, TReturn> : IEnumerator<TYield>, IEnumerable<TYield>
{
}

internal sealed class GeneratorIterator<TYield, TSend, TReturn, TYieldImporter>
    : IGeneratorIterator<TYield, TSend, TReturn>
    where TYieldImporter : IPyObjectImporter<TYield>
{
    private readonly PyObject generator;
    private TYield current = default!;
    private bool exhausted;
    private int disposed;

    public GeneratorIterator(PyObject generator)
    {
        this.generator = generator;
    }

    public TYield Current => current;

    object? System.Collections.IEnumerator.Current => current;

    public bool MoveNext()
    {
        ObjectDisposedException.ThrowIf(Volatile.Read(ref disposed) != 0, this);
        if (exhausted)
        {
            return false;
        }

        return GIL.Run(() =>
        {
            // next(generator, sentinel) returns the sentinel instead of raising StopIteration.
            using var builtins = PythonNet.Py.Import("builtins");
            using var sentinel = builtins.GetAttr("object").Invoke();
            using var next = builtins.GetAttr("next");
            using var item = new PyObject(next.Invoke(generator.Handle, sentinel));
#pragma warning disable CS0612 // pointer identity is Python's `is`
            if (item.Handle.Handle == sentinel.Handle)
#pragma warning restore CS0612
            {
                exhausted = true;
                current = default!;
                return false;
            }

            current = TYieldImporter.BareImport(item);
            return true;
        });
    }

    /// <summary>A Python generator cannot be rewound.</summary>
    public void Reset() => throw new NotSupportedException("A Python generator cannot be reset.");

    public IEnumerator<TYield> GetEnumerator() => this;

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this;

    public void Dispose()
    {
        if (Interlocked.Exchange(ref disposed, 1) == 0)
        {
            generator.Dispose();
        }
    }
}
