/*
 * Gives each report a name it is identified by.
 */
namespace Miberia.Assessment.AssessmentMode.Reporter;

public interface IReport
{
	string ReportName { get; }
}
