/*
 * A controller error: fixed kind and severity, with a settable message.
 */
namespace Miberia.Common.Contracts.Controller
{
    public interface IError
    {
        ErrorKind Kind { get; }
        ErrorSeverity Severity { get; }
        string Message { get; set; }
    }
}
