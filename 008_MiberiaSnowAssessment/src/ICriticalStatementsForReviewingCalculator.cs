/*
 * Counts the occurrences of critical statements and the files they touch, with a reset to start
 * over.
 */
namespace Miberia.Snow.Assessment;
public interface ICriticalStatementsForReviewingCalculator
{
    void IncreaseCount(string statement, string fileName);
    int GetCriticalStatementOccurrences(string criticalStatement);
    int GetCriticalStatementFilesImpacted(string criticalStatement);
    void ResetCounts();
}
