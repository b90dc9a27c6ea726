/*
 * Declares one method for obtaining an ISqlCodeUnitIssueTracker instance.
 */
namespace Miberia.Snow.Issues;
public interface ISqlCodeUnitIssueTrackerFactory
{
    ISqlCodeUnitIssueTracker CreateCodeUnitIssueTracker();
}
