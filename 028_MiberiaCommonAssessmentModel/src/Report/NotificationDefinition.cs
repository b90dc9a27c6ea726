/*
 * Holds a notification's code, message and severity, all set once through the constructor and
 * read-only afterwards.
 */
namespace Miberia.Common.AssessmentModel.Report
{
    public class NotificationDefinition
    {
        public NotificationDefinition(string code, string message, string severity)
        {
            Code = code;
            Message = message;
            Severity = severity;
        }

        public string Code { get; }
        public string Message { get; }
        public string Severity { get; }
   }
}
