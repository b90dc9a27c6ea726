using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// A migration's generated supporting SQL — the file format, stage, landing-table,
/// function and procedure files a migration folder holds alongside its data objects.
/// </summary>
public record SupportingArtifact
{
    /// <summary>
    /// File stem of the landing-table file, which deploys ahead of other table files.
    /// </summary>
    public const string LandingTablesStem = "landing_tables";

    /// <summary>The file's path.</summary>
    [JsonProperty(PropertyName = "path", Required = Required.Always)]
    public required string Path { get; init; }

    /// <summary>
    /// The artifact's role.
    /// </summary>
    [JsonProperty(PropertyName = "category", Required = Required.Always)]
    public required string Category { get; init; }

    /// <summary>Artifact roles.</summary>
    public static class Categories
    {
        /// <summary>
        /// Category values are compared with ordinal equality in DeployRank, so their case must
        /// match exactly.
        /// </summary>
        public const string FileFormat = "fileFormat";
        public const string Stage = "stage";
        public const string Table = "table";
        public const string Function = "function";

        public const string Procedure = "procedure";
    }

    /// <summary>
    /// Helper objects whose file stems get their own place in the deploy order.
    /// </summary>
    public static class Helpers
    {
        public const string GetRunScopePrefix = "GetRunScopePrefix";
        public const string SetRunContext = "SetRunContext";
    }

    /// <summary>
    /// The order in which artifacts deploy: stages and file formats, landing tables,
    /// other tables, the GetRunScopePrefix function, other functions, the SetRunContext
    /// procedure, other procedures, then anything else.
    /// </summary>
    [JsonIgnore]
    public int DeployRank => Category switch
    {
        Categories.Stage or Categories.FileFormat => 0,
        Categories.Table when FileStem.Equals(LandingTablesStem, StringComparison.OrdinalIgnoreCase) => 1,
        Categories.Table => 2,
        Categories.Function when FileStem.Equals(Helpers.GetRunScopePrefix, StringComparison.OrdinalIgnoreCase) => 3,
        Categories.Function => 4,
        Categories.Procedure when FileStem.Equals(Helpers.SetRunContext, StringComparison.OrdinalIgnoreCase) => 5,
        Categories.Procedure => 6,
        _ => 7,
    };

    /// <summary>
    /// Orders a region's artifacts for a deployment: by rank, then among the functions
    /// by the calls between them — callees first — because a function called from
    /// another's body must resolve at the callee's CREATE. The ordering is best-effort:
    /// mutual calls leave the rank order as the fallback, and unreadable sources parse
    /// as calling nothing.
    /// </summary>
    public static IReadOnlyList<SupportingArtifact> InDeployOrder(
        IEnumerable<SupportingArtifact> artifacts,
        Func<string, string> readText,
        Action<string, Exception>? onUnreadable = null)
    {
        // Path breaks ties within a rank, so the order is the same for any input order.
        var ordered = artifacts.OrderBy(a => a.DeployRank).ThenBy(a => a.Path, StringComparer.Ordinal).ToList();
        // The reordered functions go back at the position of the first function, keeping the rank
        // order around them intact.
        var firstFunction = ordered.FindIndex(a => a.Category == Categories.Function);
        if (firstFunction < 0)
        {
            return ordered;
        }
        var functions = ordered.Where(a => a.Category == Categories.Function).ToList();
        // With no function or only one, there are no calls to order by.
        if (functions.Count < 2)
        {
            return ordered;
        }
        ordered.RemoveAll(a => a.Category == Categories.Function);
        ordered.InsertRange(firstFunction, OrderByCalls(functions, readText, onUnreadable));
        return ordered;
    }

    /// <summary>
    /// A stable topological sort: each function is placed once every other
    /// unplaced function it calls is already placed — callees first. When no
    /// function qualifies, the first unplaced one is placed.
    /// </summary>
    private static List<SupportingArtifact> OrderByCalls(
        List<SupportingArtifact> functions,
        Func<string, string> readText,
        Action<string, Exception>? onUnreadable)
    {
        // Each source is read once up front; callees[i] holds the stems that functions[i] calls.
        var callees = functions.Select(function => CalledStems(function, readText, onUnreadable)).ToList();
        var placed = new bool[functions.Count];
        var ordered = new List<SupportingArtifact>(functions.Count);
        while (ordered.Count < functions.Count)
        {
            var next = -1;
            for (var i = 0; i < functions.Count && next < 0; i++)
            {
                // Picks the lowest index whose callees are all placed or are not among these
                // functions; calls to outside names never block placement.
                if (!placed[i] && Enumerable.Range(0, functions.Count).All(j => placed[j] || j == i || !callees[i].Contains(functions[j].FileStem)))
                {
                    next = i;
                }
            }
            // On a cycle no function qualifies, so the first unplaced one is taken; for example,
            // with A and B calling each other, A goes first.
            next = next < 0 ? Array.IndexOf(placed, false) : next;
            placed[next] = true;
            ordered.Add(functions[next]);
        }
        return ordered;
    }

    /// <summary>
    /// Matches only calls qualified by public, optionally quoted; unqualified or other-schema calls
    /// are not seen.
    /// </summary>
    private static readonly Regex PublicCall = new(
        @"\bpublic\s*\.\s*""?(?<name>[A-Za-z_][A-Za-z0-9_$]*)""?\s*\(",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Replacing literals and comments with a space keeps call-like text inside them from counting,
    /// while leaving the neighbouring tokens separated.
    /// </summary>
    private static readonly Regex SqlLiteralOrComment = new(
        @"'(?:[^'\\]|\\.)*'|--[^\r\n]*|/\*.*?\*/",
        RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

    private static HashSet<string> CalledStems(
        SupportingArtifact function,
        Func<string, string> readText,
        Action<string, Exception>? onUnreadable)
    {
        // Case-insensitive, matching the stem comparison in the ordering.
        var callees = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        string text;
        try
        {
            text = readText(function.Path);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // Only IO and access errors are reported and treated as calling nothing; any other
            // exception from readText propagates.
            onUnreadable?.Invoke(function.Path, ex);
            return callees;
        }
        if (text is null)
        {
            return callees;
        }
        // Quoted public."Name" calls count too; string literals and comments are ignored.
        foreach (Match match in PublicCall.Matches(SqlLiteralOrComment.Replace(text, " ")))
        {
            callees.Add(match.Groups["name"].Value);
        }
        // A function calling itself must not block its own placement.
        callees.Remove(function.FileStem);
        return callees;
    }

    private string FileStem => System.IO.Path.GetFileNameWithoutExtension(this.Path);
}
