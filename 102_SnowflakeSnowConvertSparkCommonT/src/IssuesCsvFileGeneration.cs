/*
 * Writes a list of conversion issues to a CSV file with a fixed ten-column header and one row per
 * issue. Each row escapes its text cells, trims the input path from the file identifier, strips a
 * prefix from the node type, and ends with a documentation link derived from the issue code. The
 * link is first built from the three-part dash-separated code format; otherwise a category is
 * chosen by code prefix, and codes matching neither get an empty last column. The content is built
 * in memory and written in a single call after the target directory is created.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Tasks;

public static class IssuesCsvFileGeneration
{
    /// <summary>
    /// Two placeholders are filled here: a category path and the lowercased issue code used as the
    /// anchor.
    /// </summary>
    private const string SmaBaseUrl =
        "https://docs.snowflake.com/en/migrations/sma-docs/issue-analysis/issue-codes-by-source/{0}#{1}";

    private const string SnowConvertBaseUrl =
        "https://docs.snowflake.com/en/migrations/snowconvert-docs/general/technical-documentation/issues-and-troubleshooting";

    public static void GenerateIssuesCsvFile(
        IList<SparkSnowConvertIssue> issuesList,
        string filePath,
        string inputPath
    )
    {
        // An empty list still produces a file that contains only the header line.
        var csvContent = new StringBuilder();
        FillCsvContent(ref csvContent, issuesList, inputPath);
        CreateIssuesCsvFile(csvContent, filePath);
    }

    private static void FillCsvContent(
        ref StringBuilder csvContent,
        IList<SparkSnowConvertIssue> issuesList,
        string inputPath
    )
    {
        csvContent.AppendLine("Code,Description,Category,NodeType,CellId,FileId,ProjectId,Line,Column,Url");
        foreach (var issue in issuesList)
        {
            GenerateIssueRow(issue, ref csvContent, inputPath);
        }
    }

    private static void GenerateIssueRow(
        SparkSnowConvertIssue issue,
        ref StringBuilder csvContent,
        string inputPath
    )
    {
        var nodeType = GetNodeType(issue.NodeType);
        csvContent.Append(GetIssueCell(issue.Code));
        csvContent.Append(',');
        csvContent.Append(GetIssueCell(issue.Description));
        csvContent.Append(',');
        csvContent.Append(GetIssueCell(issue.Category.ToString()));
        csvContent.Append(',');
        csvContent.Append(GetIssueCell(nodeType));
        csvContent.Append(',');
        // CellId and the trailing Url are appended without GetIssueCell, so they are never quoted.
        csvContent.Append(issue.CellId.ToString());
        csvContent.Append(',');
        // The input path is trimmed from the start of FileId before the result is normalized and
        // escaped.
        csvContent.Append(
            GetIssueCell(PathUtils.NormalizePath(PathsHelper.TrimStartPath(issue.FileId, inputPath)))
        );
        csvContent.Append(',');
        csvContent.Append(GetIssueCell(issue.ProjectId));
        csvContent.Append(',');
        csvContent.Append(GetIssueCell(issue.Line.ToString()));
        csvContent.Append(',');
        csvContent.Append(GetIssueCell(issue.Column.ToString()));
        csvContent.Append(',');
        csvContent.AppendLine(GetUrl(issue.Code));
    }

    /// <summary>
    /// Handles codes with exactly three dash-separated parts, SSC first and a known type second.
    /// For SSC-EWI-SPK0001, the type EWI selects the conversion-issues page and the link ends in
    /// /conversion-issues/sparkEWI#ssc-ewi-spk0001. Any known type returns true even when the link
    /// comes back empty, which stops GetUrl from trying the prefix fallback.
    /// </summary>
    private static bool GetSnowconvertUrl(string code, out string snowConvertLink)
    {
        snowConvertLink = string.Empty;

        if (string.IsNullOrEmpty(code))
        {
            return false;
        }

        var parts = code.Split('-');

        if (parts.Length == 3 && parts[0] == "SSC")
        {
            var type = parts[1];
            var codeNumber = parts[2];

            switch (type)
            {
                case "EWI":
                    snowConvertLink = GetSnowConvertUrlWithAnchor(
                        codeNumber,
                        $"{SnowConvertBaseUrl}/conversion-issues",
                        "EWI",
                        code
                    );
                    return true;
                case "OOS":
                    snowConvertLink = GetSnowConvertUrlWithAnchor(
                        codeNumber,
                        $"{SnowConvertBaseUrl}/out-of-scope",
                        "OOS",
                        code
                    );
                    return true;
                case "NORVEVEX":
                    snowConvertLink = GetSnowConvertUrlWithAnchor(
                        codeNumber,
                        $"{SnowConvertBaseUrl}/functional-difference",
                        "NORVEVEX",
                        code
                    );
                    return true;
                case "PRF":
                    snowConvertLink = GetSnowConvertUrlWithAnchor(
                        codeNumber,
                        $"{SnowConvertBaseUrl}/performance-review",
                        "PRF",
                        code
                    );
                    return true;
                default:
                    return false;
            }
        }

        return false;
    }

    private static string GetSnowConvertUrlWithAnchor(
        string codeNumber,
        string baseUrl,
        string categoryType,
        string code
    )
    {
        // A number whose leading letters are neither SPK nor HV gives an empty prefix, which makes
        // the whole link empty.
        var platformPrefix = ExtractPlatformPrefix(codeNumber);
        if (string.IsNullOrEmpty(platformPrefix))
        {
            return string.Empty;
        }

        // The path segment joins the platform word and the type, so general plus OOS gives
        // generalOOS. The fragment is the full code in lowercase.
        var anchor = $"{platformPrefix}{categoryType}";
        var issueAnchor = code.ToLowerInvariant();
        return $"{baseUrl}/{anchor}#{issueAnchor}";
    }

    /// <summary>
    /// An all-digit number such as 0001 gives general. Otherwise the leading letters choose the
    /// platform: SPK12 gives spark, HV3 gives hive, and anything else gives an empty string.
    /// </summary>
    private static string ExtractPlatformPrefix(string codeNumber)
    {
        // If codeNumber is just digits, use the general prefix
        if (int.TryParse(codeNumber, out _))
        {
            return "general";
        }

        // Extract the platform identifier (e.g., "SPK", "HV")
        var platformIdentifier = new string(codeNumber.TakeWhile(char.IsLetter).ToArray());

        return platformIdentifier switch
        {
            "SPK" => "spark",
            "HV" => "hive",
            _ => string.Empty,
        };
    }

    /// <summary>
    /// Example: SPRKPY1002 has no dashes, so the first route fails. The category is then
    /// python/README, and the anchor is the lowercased sprkpy1002.
    /// </summary>
    private static string GetUrl(string code)
    {
        if (GetSnowconvertUrl(code, out var snowConvertUrl))
        {
            return snowConvertUrl;
        }

        var urlCategory = GetUrlCategory(code);

        if (string.IsNullOrEmpty(urlCategory))
        {
            return string.Empty;
        }

        return string.Format(SmaBaseUrl, urlCategory, code.ToLowerInvariant());
    }

    private static string GetUrlCategory(string code)
    {
        if (string.IsNullOrEmpty(code))
        {
            return string.Empty;
        }

        // Matching ignores case because it uses the uppercase copy. None of these prefixes starts
        // another, so the order of the checks does not change the result.
        var upperCode = code.ToUpper();

        // Python Snowpark codes (PySpark only)
        if (upperCode.StartsWith("SPRKPY"))
        {
            return "python/README";
        }

        // Scala Snowpark codes (Spark Scala only)
        if (upperCode.StartsWith("SPRKSCL"))
        {
            return "spark-scala/README";
        }

        // Spark SQL codes (Spark SQL only)
        if (upperCode.StartsWith("SPRKSPSQL"))
        {
            return "sql/sparksql/README";
        }

        // Hive SQL codes (Hive SQL only)
        if (upperCode.StartsWith("SPRKHVSQL"))
        {
            return "sql/hive/README";
        }

        // Python Pandas codes
        if (upperCode.StartsWith("PNDSPY"))
        {
            return "pandas/README";
        }

        // Python Snowpark Connect codes
        if (upperCode.StartsWith("SPRKCNTPY"))
        {
            return "python/snowpark-connect-codes-python";
        }

        // Spark Scala Snowpark Connect codes
        if (upperCode.StartsWith("SPRKCNTSCL"))
        {
            return "spark-scala/snowpark-connect-codes-scala";
        }

        return string.Empty;
    }

    private static string GetIssueCell(string value)
    {
        // Quotes are doubled, and the doubled text is returned quoted when the cell contains a
        // quote, comma or newline; otherwise the original value is returned.
        var formattedValue = value.Replace("\"", "\"\"");

        if (formattedValue.Contains(",") || formattedValue.Contains("\n") || value.Contains("\""))
        {
            return $"\"{formattedValue}\"";
        }

        return value;
    }

    /// <summary>
    /// Keeps the text after the first colon, so Ast:CallExpr gives CallExpr. With no colon, IndexOf
    /// returns -1 and the whole string is kept.
    /// </summary>
    private static string GetNodeType(string nodeType)
    {
        var index = nodeType.IndexOf(":");
        return nodeType.Substring(index + 1);
    }

    /// <summary>
    /// WriteAllText replaces any existing file at the path.
    /// </summary>
    private static void CreateIssuesCsvFile(StringBuilder csvContent, string filePath)
    {
        DirectoriesHelper.CreateDirectory(Path.GetDirectoryName(filePath));
        File.WriteAllText(filePath, csvContent.ToString());
    }
}
