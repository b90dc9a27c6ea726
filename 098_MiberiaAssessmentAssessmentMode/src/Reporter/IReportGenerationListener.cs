/*
 * Lets a listener be handed the report generation events through a setter-only property.
 */
namespace Miberia.Assessment.AssessmentMode.Reporter;

public interface IReportGenerationListener
{
	IReportGenerationHandler Events { set; }
}
