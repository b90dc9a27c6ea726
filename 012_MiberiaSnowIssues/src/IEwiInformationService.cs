namespace Miberia.Snow.Issues;

/// <summary>
/// Catalogue information of each <see cref="IssueName"/>: its code, texts, severity and effort.
/// Written from its callers; the first commit holds neither this interface nor its implementation.
/// </summary>
public interface IEwiInformationService
{
    string GetCode(IssueName issue);

    string GetDescription(IssueName issue, params object[] args);

    string GetFriendlyName(IssueName issue, params object[] args);

    string GetSeverity(IssueName issue);

    string GetSeverity(string code);

    bool IsError(IssueName issue);

    bool IsWarning(IssueName issue);

    bool IsInformation(IssueName issue);

    double GetManualEffort(IssueName issue);

    string HasMassManualFix(IssueName issue);

    int GetMassManualFixPriority(IssueName issue);

    string GetDocumentationUrl(IssueName issue);

    int GetComplexity(string severity);

    string GetColor(string severity);

    bool EwiExists(string code);
}
