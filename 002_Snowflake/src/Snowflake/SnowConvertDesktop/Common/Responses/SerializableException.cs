/*
 * Converts exceptions to a serializable form and back, keeping the type name, message, stack trace
 * and the full inner-exception chain. FromException walks the chain recursively, and ToException
 * rebuilds it innermost first, but every rebuilt exception is an InvalidOperationException, with
 * the original type name kept in its message and the stack trace kept in its Data.
 */
using System;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvertDesktop.Common.Responses
{
    [Serializable]
    public class SerializableException
    {
        public string? StackTrace { get; set; }

        public SerializableException? InnerException { get; set; }

        public string TypeName { get; set; } = string.Empty;

        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// Parameterless constructor for System.Text.Json; TypeName and Message then start as empty
        /// strings.
        /// </summary>
        [JsonConstructor]
        public SerializableException()
        {
        }

        public SerializableException(string typeName, string message, string? stackTrace, SerializableException? innerException)
        {
            TypeName = typeName;
            Message = message;
            StackTrace = stackTrace;
            InnerException = innerException;
        }

        public static SerializableException FromException(Exception exception) =>
            new SerializableException(
                exception.GetType().FullName ?? exception.GetType().Name,
                exception.Message,
                exception.StackTrace,
                exception.InnerException == null ? null : FromException(exception.InnerException));

        public Exception ToException()
        {
            var inner = InnerException?.ToException();
            // Example: TypeName System.IO.IOException with message 'disk full' gives
            // '[System.IO.IOException] disk full', while an empty TypeName leaves the message
            // bare.
            var message = string.IsNullOrEmpty(TypeName) ? Message : "[" + TypeName + "] " + Message;
            var exception = inner == null ? new InvalidOperationException(message) : new InvalidOperationException(message, inner);

            if (!string.IsNullOrEmpty(StackTrace))
            {
                // Exception.StackTrace is read-only, so the recorded trace is kept under this Data
                // key instead.
                exception.Data["OriginalStackTrace"] = StackTrace;
            }

            return exception;
        }
    }
}
