/*
 * Builds message and description text for exceptions, including a MEF CompositionException whose
 * Message or ToString throws ObjectDisposedException once its container is disposed. MessageOf and
 * DescriptionOf first try the normal members, and rebuild the text by hand only when that throw
 * occurs and a CompositionException is involved. DescribeRootCauses and MessageOf call each other,
 * so composition errors nested in root causes are rebuilt the same way.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;

namespace Miberia.Snow.ConversionTool.Tasks
{
    public static class CrashExceptionText
    {
        public static string MessageOf(Exception exception)
        {
            try
            {
                return exception.Message;
            }
            catch (ObjectDisposedException) when (exception is CompositionException compositionException)
            {
                return DescribeRootCauses(compositionException);
            }
        }

        public static string DescriptionOf(Exception exception)
        {
            try
            {
                return exception.ToString();
            }
            catch (ObjectDisposedException) when (ContainsCompositionException(exception))
            {
                // Rebuilds ToString-like text: "Type: message", then " ---> Type: message" for
                // each inner exception, then the outer stack trace on a new line. Inner stack
                // traces are left out.
                var description = new StringBuilder(exception.GetType().FullName + ": " + MessageOf(exception));
                for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
                {
                    description.Append($" ---> {inner.GetType().FullName}: {MessageOf(inner)}");
                }

                if (!string.IsNullOrWhiteSpace(exception.StackTrace))
                {
                    description.AppendLine();
                    description.Append(exception.StackTrace);
                }

                return description.ToString();
            }
        }

        private static bool ContainsCompositionException(Exception exception)
        {
            for (var current = exception; current != null; current = current.InnerException)
            {
                if (current is CompositionException)
                {
                    return true;
                }
            }

            return false;
        }

        private static string DescribeRootCauses(CompositionException exception)
        {
            var message = new StringBuilder("MEF composition failed; its container was disposed before the full error could be read. Root causes:");
            // If RootCauses is empty, the inner exception stands in; if that is null too, OfType
            // drops it and the text ends after "Root causes:".
            var rootCauses = exception.RootCauses.DefaultIfEmpty(exception.InnerException).OfType<Exception>();
            foreach (var rootCause in rootCauses)
            {
                message.Append(' ');
                // Each cause's chain is joined with " ---> ", giving e.g. "
                // [System.IO.IOException] a ---> [System.UnauthorizedAccessException] b".
                for (var current = rootCause; current != null; current = current.InnerException)
                {
                    if (!ReferenceEquals(current, rootCause))
                    {
                        message.Append(" ---> ");
                    }

                    message.Append($"[{current.GetType().FullName}] {MessageOf(current)}");
                }
            }

            return message.ToString();
        }
    }
}
