// Added: the implementation of IEwiInformationService (the first commit holds neither). The converters'
// MEF parts import it; it answers from the issue catalogue IssueResources.json (read by EwiModelReader),
// named by the container's "Issues" export and found beside the engine's assemblies.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Miberia.Snow.Issues;

/// <summary>
/// Catalogue information of each <see cref="IssueName"/>, from the entries of IssueResources.json whose
/// "Name" is the member's name. An issue the catalogue does not list is reported by its number (its position
/// in <see cref="IssueName"/>, which reports refer to) under the EWI type prefix ("SSC-EWI-0015", so the trackers
/// and reports, which read numbered codes and sort them by prefix, count it as an EWI), its friendly name is the member name and its
/// description the member name with its arguments; its severity is "Unknown" and it is classified as an
/// error, as the EWI repositories and the assessment count unclassified issues. A listed issue without a
/// "FriendlyName" or "Description" is named and described the same way.
/// Listed issues: codes of the "SSC-EWI" type are errors when their severity is Critical or High and
/// warnings otherwise; codes of the other types (SSC-NORVEVEX functional differences, SSC-PRF, SSC-OOS)
/// and severity "Info" are informations.
/// </summary>
[Export(typeof(IEwiInformationService))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class EwiInformationService : IEwiInformationService
{
    public const string UnknownSeverity = "Unknown";

    private static readonly string[] SeverityOrder = ["Critical", "High", "Medium", "Low", "Info"];

    private readonly Dictionary<IssueName, EwiModel> byIssue = new();
    private readonly Dictionary<string, EwiModel> byCode = new(StringComparer.OrdinalIgnoreCase);
    private readonly string catalogueUri;

    [ImportingConstructor]
    public EwiInformationService([Import("Issues")] string issuesFile)
        : this(new EwiModelReader(null, ResolvePath(issuesFile)))
    {
    }

    public EwiInformationService(EwiModelReader reader)
    {
        catalogueUri = new Uri(Path.GetFullPath(reader.Path)).AbsoluteUri;
        foreach (var model in reader.Read())
        {
            byCode[model.Code] = model;
            if (!string.IsNullOrEmpty(model.Name) && Enum.TryParse<IssueName>(model.Name, out var issue))
                byIssue[issue] = model;
        }
    }

    /// <summary>A relative catalogue name is taken beside this assembly (the engine's folder).</summary>
    private static string ResolvePath(string file)
    {
        if (Path.IsPathRooted(file))
            return file;
        var folder = Path.GetDirectoryName(typeof(EwiInformationService).Assembly.Location);
        return Path.Combine(string.IsNullOrEmpty(folder) ? AppContext.BaseDirectory : folder, file);
    }

    private EwiModel Find(IssueName issue) => byIssue.TryGetValue(issue, out var model) ? model : null;

    public string GetCode(IssueName issue) => Find(issue)?.Code ?? IssueTypePrefix.EwiIssuePrefix + "-" + ((int)issue).ToString("D4");

    public string GetDescription(IssueName issue, params object[] args)
    {
        var template = Find(issue)?.Description;
        if (string.IsNullOrEmpty(template))
        {
            var name = GetFriendlyName(issue);
            return args is { Length: > 0 } ? $"{name}: {string.Join(", ", args)}" : name;
        }
        return Format(template, args);
    }

    public string GetFriendlyName(IssueName issue, params object[] args)
    {
        var model = Find(issue);
        return string.IsNullOrEmpty(model?.FriendlyName) ? issue.ToString() : Format(model.FriendlyName, args);
    }

    public string GetSeverity(IssueName issue) => SeverityOf(Find(issue));

    public string GetSeverity(string code) => SeverityOf(code != null && byCode.TryGetValue(code, out var model) ? model : null);

    public bool IsError(IssueName issue)
    {
        var model = Find(issue);
        return model == null || (IsEwiCode(model) && !IsInfo(model) && IsSevere(model));
    }

    public bool IsWarning(IssueName issue)
    {
        var model = Find(issue);
        return model != null && IsEwiCode(model) && !IsInfo(model) && !IsSevere(model);
    }

    public bool IsInformation(IssueName issue)
    {
        var model = Find(issue);
        return model != null && (!IsEwiCode(model) || IsInfo(model));
    }

    public double GetManualEffort(IssueName issue) => Find(issue)?.ManualEffort ?? 0;

    public string HasMassManualFix(IssueName issue) => Find(issue)?.MassManualFix ?? string.Empty;

    public int GetMassManualFixPriority(IssueName issue) => Find(issue)?.MassManualFixPriority ?? 0;

    /// <summary>
    /// The entry's "DocumentationUrl"; an issue without one is documented by the catalogue itself (its file URI), so the
    /// conversion summary report, which links every issue code to its documentation, always has an absolute address.
    /// </summary>
    public string GetDocumentationUrl(IssueName issue) => Find(issue)?.DocumentationUrl is { Length: > 0 } url ? url : catalogueUri;

    /// <summary>
    /// Rank of a severity, most severe first (Critical 0, High 1, Medium 2, Low 3, Info 4); any other
    /// severity ranks last.
    /// </summary>
    public int GetComplexity(string severity) => GetRank(severity);

    /// <summary>The DOCX cell fill (hex RGB) of a severity's level cell.</summary>
    public string GetColor(string severity) => GetComplexity(severity) switch
    {
        0 => "C00000",
        1 => "FF0000",
        2 => "FFC000",
        3 => "FFFF00",
        4 => "9BC2E6",
        _ => "FFFFFF",
    };

    public bool EwiExists(string code) => code != null && byCode.ContainsKey(code);

    private static string SeverityOf(EwiModel model) => string.IsNullOrEmpty(model?.Severity) ? UnknownSeverity : model.Severity;

    private static bool IsEwiCode(EwiModel model) => model.Code.GetIssuePrefix() == IssueTypePrefix.EwiIssuePrefix;

    private static bool IsInfo(EwiModel model) => string.Equals(model.Severity, "Info", StringComparison.OrdinalIgnoreCase);

    private static bool IsSevere(EwiModel model) =>
        string.IsNullOrEmpty(model.Severity) || GetRank(model.Severity) <= 1 || GetRank(model.Severity) >= SeverityOrder.Length;

    private static int GetRank(string severity)
    {
        var index = Array.FindIndex(SeverityOrder, s => string.Equals(s, severity, StringComparison.OrdinalIgnoreCase));
        return index < 0 ? SeverityOrder.Length : index;
    }

    /// <summary>The template with the issue's arguments in its {0}, {1} ... places.</summary>
    private static string Format(string template, object[] args)
    {
        if (args == null || args.Length == 0)
            return template;
        try
        {
            return string.Format(CultureInfo.InvariantCulture, template, args);
        }
        catch (FormatException)
        {
            return template;
        }
    }
}
