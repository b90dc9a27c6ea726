/*
 * Builds an issue record from a notification code and its argument array. The code prefix (SSC,
 * SPRK or PNDS) chooses which argument positions give the description, node type and category. The
 * cell id depends only on the argument count. File, project, line and column are passed through,
 * and the two-argument constructor leaves them null.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment;

[ExcludeFromCodeCoverage]
public class SparkSnowConvertIssue
{
    private const string SnowConvertEWIPrefix = "SSC";
    private const string PandasEWIPrefix = "PNDS";
    private const string SparkEWIPrefix = "SPRK";

    public SparkSnowConvertIssue(
        string code,
        string[] notificationArgs,
        string? fileId,
        string? projectId,
        int? line,
        int? column)
    {
        var category = GetCategory(code, notificationArgs);
        var nodeType = GetNodeType(code, notificationArgs);
        var description = GetDescription(code, notificationArgs);
        var cellId = GetCellId(notificationArgs);

        Code = code;
        Description = description;
        FriendlyName = string.Empty;
        Category = category;
        NodeType = nodeType;
        FileId = fileId;
        ProjectId = projectId;
        CellId = cellId;
        Line = line;
        Column = column;
    }

    public SparkSnowConvertIssue(string code, string[] notificationArgs)
        : this(code, notificationArgs, null, null, null, null)
    {
    }

    /// <summary>
    /// An SSC code with four or more arguments gives "args[2]: args[3]", so Name and Detail give
    /// "Name: Detail"; with fewer it gives an empty string. Other codes use args[0], or empty when
    /// there are no arguments.
    /// </summary>
    private string GetDescription(string code, string[] notificationArgs)
    {
        if (code.StartsWith(SnowConvertEWIPrefix))
        {
            return notificationArgs.Length > 3 ? notificationArgs[2] + ": " + notificationArgs[3] : string.Empty;
        }

        return notificationArgs.Length == 0 ? string.Empty : notificationArgs[0];
    }

    private string GetNodeType(string code, string[] notificationArgs)
    {
        if (code.StartsWith(SnowConvertEWIPrefix))
        {
            // SSC codes need at least 14 arguments to read index 13; other codes read index 3 when
            // there are at least four.
            return notificationArgs.Length > 13 ? notificationArgs[13] : string.Empty;
        }

        return notificationArgs.Length > 3 ? notificationArgs[3] : string.Empty;
    }

    private IssueCategory GetCategory(string code, string[] notificationArgs)
    {
        if (code.StartsWith(SparkEWIPrefix) || code.StartsWith(PandasEWIPrefix))
        {
            // For SPRK and PNDS codes, args[1] is parsed as an IssueCategory name; a missing
            // argument or an unknown name throws.
            return (IssueCategory)Enum.Parse(typeof(IssueCategory), notificationArgs[1]);
        }
        else if (!code.StartsWith(SnowConvertEWIPrefix))
        {
            return IssueCategory.Unknown;
        }
        var codeParts = code.Split('-');
        // The category is the second dash-separated part, e.g. "NORVEVEX" in SSC-NORVEVEX-0001. Split always
        // returns at least one part, so a code with no dash throws here.
        var codeCathegory = codeParts.Length == 0 ? string.Empty : codeParts[1];
        // This exact code maps to Warning before the part mapping, where its EWI part would give
        // Error.
        if (code == "SSC-EWI-0001")
            return IssueCategory.Warning;
        // For example, SSC-PRF-0002 gives ParsingError, SSC-OOS-0001 gives Error, and any other
        // part gives Unknown.
        return codeCathegory switch
        {
            "NORVEVEX" or "PRF" => IssueCategory.ParsingError,
            "OOS" or "EWI" => IssueCategory.Error,
            _ => IssueCategory.Unknown
        };
    }

    private int? GetCellId(string[] notificationArgs)
    {
        // Only exactly five arguments carry a cell id, at index 2; int.Parse throws if it is not
        // an integer.
        return notificationArgs.Length == 5 ? int.Parse(notificationArgs[2]) : null;
    }

    public string Code { get; set; }

    public string Description { get; set; }

    public string FriendlyName { get; set; }

    public string NodeType { get; set; }

    public string? FileId { get; set; }

    public string? ProjectId { get; set; }
    public int? CellId { get; set; }

    public int? Line { get; set; }

    public int? Column { get; set; }

    public IssueCategory Category { get; set; }
    
}
