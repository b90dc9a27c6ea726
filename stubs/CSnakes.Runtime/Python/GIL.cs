// Replaces part of the CSnakes.Runtime package (not served by any registry): taking the Python
// global interpreter lock.
using Python.Runtime;

namespace CSnakes.Runtime.Python;

public static class GIL
{
    /// <summary>
    /// Takes the global interpreter lock for the current thread until the result is disposed.
    /// Re-entrant: a thread that already holds it may take it again.
    /// </summary>
    public static IDisposable Acquire()
    {
        if (!PythonEnvironment.IsRunning)
        {
            throw new InvalidOperationException(
                "No Python environment is running: resolve IPythonEnvironment before calling into Python.");
        }

        return Py.GIL();
    }

    /// <summary>
    /// Runs <paramref name="action"/> under the GIL and turns a Python exception into a
    /// <see cref="PythonInvocationException"/>.
    /// </summary>
    internal static T Run<T>(Func<T> action)
    {
        using (Acquire())
        {
            try
            {
                return action();
            }
            catch (PythonException ex)
            {
                throw PythonInvocationException.From(ex);
            }
        }
    }
}
