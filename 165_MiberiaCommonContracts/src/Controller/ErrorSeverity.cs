/*
 * Severity attached to each IError, from informational up to error.
 */
namespace Miberia.Common.Contracts.Controller
{
    public enum ErrorSeverity
    {
        Info,
        Warning,
        Error
    }
}
