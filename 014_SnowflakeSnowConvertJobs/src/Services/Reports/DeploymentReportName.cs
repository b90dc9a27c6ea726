namespace Snowflake.SnowConvert.Jobs.Services.Reports;

using System.Text.RegularExpressions;
using Orchestrators.CodeDeployment;
using Orchestrators.CodeDeployment.Models;
using Results;

/// <summary>
/// Shared report-row shaping for deployment CSV reports.
/// </summary>
public static class DeploymentReportName
{
    /// <summary>
    /// Name shown in the CSV report, with the unbound catalog applied to the display name
    /// based on the object type and the database it was deployed to.
    /// </summary>
    public static string For(ObjectDeploymentResult obj)
    {
        // The name depends on both the object type and the database it was deployed to, not on the
        // display name alone.
        return CodeDeploymentCsvReportWriter.ApplyUnboundCatalog(obj.DisplayName, obj.ObjectType, obj.DeployedDatabase);
    }

    public static bool HasUnresolvedToken(string? value)
    {
        // A single opening marker is enough here, so "a<%b" counts as unresolved even without its
        // closing part.
        return !string.IsNullOrEmpty(value)
            && (value.Contains("<%", StringComparison.Ordinal) ||
                value.Contains("${", StringComparison.Ordinal));
    }

    public static bool NeedsUnresolvedWarning(string? name, string? errorMessage)
    {
        // A warning is needed only when the error message does not already list every token in the
        // name.
        return HasUnresolvedToken(name) && !ErrorNamesTokens(errorMessage, name!);
    }

    public static string UnresolvedTokenMessage(string name)
    {
        var error = Result.CreateError("DEP0038", ("objectName", name));
        // The suggestion is added only when one exists, so no trailing space is left.
        return string.IsNullOrEmpty(error.Suggestion)
            ? $"{error.Code}: {error.Message}"
            : $"{error.Code}: {error.Message} {error.Suggestion}";
    }

    public static bool ErrorNamesTokens(string? errorMessage, string name)
    {
        var listedNames = DatabaseBindingSubstitutor.ParseUnboundTokens(errorMessage);
        var nameTokens = TokenPattern.Matches(name);
        // False when either side is empty; a name whose markers fail TokenPattern, such as "<%%>",
        // therefore still gets a warning.
        return listedNames.Count > 0 && nameTokens.Count > 0 && nameTokens.All(token => listedNames.Contains(token.Groups["name"].Value));
    }

    /// <summary>Matches <c>&lt;%name%&gt;</c> and <c>${name}</c> tokens.</summary>
    private static readonly Regex TokenPattern = new(
        Regex.Escape("<%") + @"(?<name>[^%>]+)" + Regex.Escape("%>") + "|" +
        Regex.Escape("${") + @"(?<name>[^}]+)" + Regex.Escape("}"),
        RegexOptions.Compiled);
}
