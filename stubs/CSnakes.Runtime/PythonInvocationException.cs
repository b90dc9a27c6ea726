// Replaces part of the CSnakes.Runtime package (not served by any registry): the exception that
// carries a Python error back to .NET.
using Python.Runtime;

namespace CSnakes.Runtime;

/// <summary>
/// Raised when Python code called from .NET raised an exception. The message names the Python
/// exception type and its message; the inner exception carries the Python traceback.
/// </summary>
public class PythonInvocationException : Exception
{
    internal PythonInvocationException(string pythonExceptionType, string pythonMessage, string? pythonStackTrace)
        : base(
            $"The Python runtime raised a {pythonExceptionType} exception: {pythonMessage}",
            new PythonRuntimeException(pythonExceptionType, pythonMessage, pythonStackTrace))
    {
        PythonExceptionType = pythonExceptionType;
    }

    /// <summary>Name of the Python exception class (e.g. ValueError).</summary>
    public string PythonExceptionType { get; }

    /// <summary>
    /// Copies a pythonnet exception into a PythonInvocationException. Must run while the GIL is
    /// held, because reading the Python type, value and traceback touches Python objects.
    /// </summary>
    internal static PythonInvocationException From(PythonException exception)
    {
        string typeName;
        try
        {
            typeName = exception.Type?.Name ?? "Exception";
        }
        catch (Exception)
        {
            typeName = "Exception";
        }

        string? traceback;
        try
        {
            traceback = exception.StackTrace;
        }
        catch (Exception)
        {
            traceback = null;
        }

        return new PythonInvocationException(typeName, exception.Message, traceback);
    }
}

/// <summary>
/// The Python side of a <see cref="PythonInvocationException"/>: its stack trace is the Python
/// traceback, so logging the outer exception prints where in Python the error was raised.
/// </summary>
internal sealed class PythonRuntimeException : Exception
{
    private readonly string? pythonStackTrace;

    public PythonRuntimeException(string pythonExceptionType, string message, string? pythonStackTrace)
        : base($"{pythonExceptionType}: {message}")
    {
        this.pythonStackTrace = pythonStackTrace;
    }

    public override string? StackTrace => pythonStackTrace;
}
