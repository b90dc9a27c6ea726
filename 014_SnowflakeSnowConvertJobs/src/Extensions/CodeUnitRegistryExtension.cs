using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Extensions;

/// <summary>
/// Extension helpers that read a CodeUnit's registry data to decide deployability and to build
/// dotted object names.
/// </summary>
public static class CodeUnitRegistryExtension
{
    /// <summary>
    /// A unit with no CodeStatus counts as not failed; only an explicit Failed assessment status
    /// returns true.
    /// </summary>
    public static bool HasFailedAssessment(this CodeUnit codeUnit)
    {
        var assessment = codeUnit.CodeStatus;

        if (assessment == null)
            return false;

        return assessment?.Assessment?.Status == OperationStatus.Failed;
    }

    /// <summary>
    /// Missing references are inferred from a failed assessment, so this returns exactly what
    /// HasFailedAssessment returns.
    /// </summary>
    public static bool HasMissingReferences(this CodeUnit codeUnit) =>
        codeUnit.HasFailedAssessment();

    /// <summary>
    /// True when the user has deactivated this unit in the CodeUnitRegistry
    /// (inScope: false).
    /// </summary>
    public static bool IsOutOfScope(this CodeUnit codeUnit) =>
        codeUnit.InScope == false;

    /// <summary>
    /// Indicates whether a CodeUnit is ready for deployment: it needs an id, must be
    /// in scope, must have a target object type (unless it is a folder), a converted
    /// path and a planning rank, and must not carry a deployment-blocking issue.
    /// </summary>
    public static bool IsDeployable(this CodeUnit codeUnit) =>
        codeUnit.NotDeployableReason() == null;

    /// <summary>
    /// Null when <paramref name="codeUnit"/> is deployable; otherwise a short reason
    /// naming the first unmet requirement.
    /// </summary>
    /// <param name="honorScope">
    /// When false, skip the out-of-scope (<c>inScope: false</c>) rule.
    /// </param>
    public static string NotDeployableReason(this CodeUnit codeUnit, bool honorScope = true)
    {
        // The checks run in a fixed order and the first unmet one is reported, so reordering them
        // changes which reason callers see.
        if (string.IsNullOrEmpty(codeUnit.Id)) return "no id";
        if (honorScope && codeUnit.IsOutOfScope()) return "out of scope (inScope = false)";
        // Folders may lack a target object type; every other kind must have one.
        if (codeUnit.Kind != CodeUnitKind.Folder && codeUnit.Target?.ObjectType == null)
            return "no target object type (target.objectType)";
        if (string.IsNullOrEmpty(codeUnit.Files?.Converted?.Path))
            return "no converted file (files.converted.path)";
        if (codeUnit.Planning?.TopologicalRank == null)
            return "no topological rank (planning.topologicalRank)";

        // Issues are checked last, so a unit missing basic fields reports that rather than a
        // blocking issue.
        var blockingIssueCode = FirstBlockingIssueCode(codeUnit);
        if (blockingIssueCode != null) return $"deploy-blocking issue {blockingIssueCode}";

        return null;
    }

    /// <summary>
    /// Issue codes that block deployment of a unit.
    /// </summary>
    private static readonly HashSet<string> DeployabilityBlockingIssueCodes =
        new(StringComparer.OrdinalIgnoreCase) { "SSC-EWI-0064" };

    /// <summary>
    /// Returns the first blocking code found on the unit's own issues, then its parts in order, or
    /// null when none match; codes compare case-insensitively.
    /// </summary>
    private static string FirstBlockingIssueCode(CodeUnit codeUnit)
    {
        // Folder units also carry issues on their parts.
        var perPartIssues = new List<IEnumerable<Issue>> { codeUnit.Issues };
        if (codeUnit.Kind == CodeUnitKind.Folder && codeUnit.Parts != null)
        {
            // Null parts and null issue lists are both mapped to empty sequences below rather than
            // throwing.
            perPartIssues.AddRange(codeUnit.Parts.Select(part => part?.Issues));
        }

        return perPartIssues
            .SelectMany(issues => issues ?? Array.Empty<Issue>())
            .Select(issue => issue?.Code)
            .FirstOrDefault(code =>
                !string.IsNullOrEmpty(code) && DeployabilityBlockingIssueCodes.Contains(code));
    }

    /// <summary>
    /// True for a folder CodeUnit that has a part targeting snowflake-dbt or that
    /// carries the midwayEntry extension.
    /// </summary>
    public static bool IsLocalDbtProject(this CodeUnit codeUnit)
    {
        // Only folders can be local dbt projects, even if their extensions carry midwayEntry.
        if (codeUnit.Kind != CodeUnitKind.Folder)
            return false;

        var parts = codeUnit.Parts;
        if (parts != null &&
            parts.Any(part => string.Equals(part?.Target?.ObjectType, "snowflake-dbt",
                StringComparison.OrdinalIgnoreCase)))
            return true;

        // Otherwise look for the midwayEntry extension.
        if (HasExtension(codeUnit.Extensions, "midwayEntry"))
            return true;

        return false;
    }

    /// <summary>
    /// The Extensions bag may be a .NET dictionary or a System.Text.Json JsonElement.
    /// Handle both.
    /// </summary>
    private static bool HasExtension(object extensions, string key)
    {
        // Only the key's presence matters; a null value still counts as having the extension.
        if (extensions is IDictionary<string, object> dict)
            return dict.ContainsKey(key);
        // A JsonElement that is not an object, such as null or an array, has no extensions.
        if (extensions is JsonElement element && element.ValueKind == JsonValueKind.Object)
            return element.TryGetProperty(key, out _);
        return false;
    }

    public static string GetFullyQualifiedTargetName(this CodeUnit codeUnit)
    {
        // Blank parts and parts containing "N/A" are dropped, so a target with only Schema "dbo"
        // and Name "t" gives "dbo.t", and a null unit gives an empty string.
        string[] parts = { codeUnit?.Target?.Database, codeUnit?.Target?.Schema, codeUnit?.Target?.Name };
        var validParts = parts.Where(s => !string.IsNullOrWhiteSpace(s) && !s.Contains("N/A", StringComparison.OrdinalIgnoreCase));
        return string.Join(".", validParts);
    }

    public static string GetFullyQualifiedSourceName(this CodeUnit codeUnit)
    {
        string[] parts = { codeUnit?.Source?.Database, codeUnit?.Source?.Schema, codeUnit?.Source?.Name };
        var validParts = parts.Where(s => !string.IsNullOrWhiteSpace(s) && !s.Contains("N/A", StringComparison.OrdinalIgnoreCase));
        return string.Join(".", validParts);
    }

}
