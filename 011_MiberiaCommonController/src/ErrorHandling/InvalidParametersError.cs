/*
 * An IError for invalid parameters. The constructor fixes the kind to InvalidParameters and the
 * severity to Error and takes only the message. Kind and severity are read-only, while the message
 * can still be replaced after construction.
 */
using Miberia.Common.Contracts.Controller;
using Newtonsoft.Json;
using System.Reflection;

namespace Miberia.Common.Controller.ErrorHandling
{
    /// <summary>
    /// Representation of a configuration error.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class InvalidParametersError : IError
    {
        public InvalidParametersError(string message)
        {
            Message = message;
            Kind = ErrorKind.InvalidParameters;
            Severity = ErrorSeverity.Error;
        }

        public ErrorKind Kind { get; }
        public ErrorSeverity Severity { get; }
        public string? Message { get; set; }
    }
}
