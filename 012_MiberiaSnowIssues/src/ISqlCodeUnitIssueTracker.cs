/*
 * Declares a contract for recording issues by IssueName and querying counts, codes, severity and
 * effort per issue type, sub-type, code or overall total.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Issues;
public interface ISqlCodeUnitIssueTracker
{
    void AddIssue(IssueName kind);
    int GetIssueTypeCount(string issueType);
    string GetIssueTypeCodes(string issueType);
    string GetHighestSeverity(string issueType);
    int GetIssueSubTypeCount(string issueType, string issueSubType);
    int GetTotalIssuesCount();
    string GetTotalIssueCodes();
    int GetIssueCodeCount(string issueCode);
    IDictionary<string, int> GetAllIssueCountsByCode();
    double GetOverallIssueEffort();
}
