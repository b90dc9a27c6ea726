/*
 * Settable fields locating a notification by project, file, line and column, with read-only
 * message arguments.
 */
using System.Collections.ObjectModel;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface INotificationItem
{
	string NodeType { get; set; }
	string Code { get; set; }
	string ProjectId { get; set; }
	string FileId { get; set; }
	int Line { get; set; }
	int Column { get; set; }
	ReadOnlyCollection<object?> MessageArgs { get; }
}
