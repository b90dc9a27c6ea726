/*
 * An IError whose constructor fixes the kind to InvalidCodeDescriptor and the severity to Error.
 * Only the message comes from the caller. The message stays settable afterwards; the kind and
 * severity are read-only.
 */
using Miberia.Common.Contracts.Controller;
using Newtonsoft.Json;
using System.Reflection;

namespace Miberia.Common.Controller.ErrorHandling;

/// <summary>
/// Representation of a configuration error.
/// </summary>
[Obfuscation(Exclude = true, ApplyToMembers = true)]
public class InvalidCodeDescriptorError : IError
{
    public InvalidCodeDescriptorError(string message)
    {
        Kind = ErrorKind.InvalidCodeDescriptor;
        Severity = ErrorSeverity.Error;
        Message = message;
    }

    public ErrorKind Kind { get; }
    public ErrorSeverity Severity { get; }
    public string? Message { get; set; }
}
