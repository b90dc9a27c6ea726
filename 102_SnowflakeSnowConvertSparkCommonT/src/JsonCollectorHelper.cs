/*
 * Classifies members of parsed notebook JSON as Databricks or Jupyter cells, and adds per-language
 * cell and line counts to sizing stats. Databricks cells are found by a member named "command",
 * and Jupyter cells by a "cell_type" or "source" member. For Jupyter, the cell kind is read from
 * the string value of "cell_type". The Jupyter checks compare member names with their surrounding
 * quotes, while the Databricks checks strip the quotes first. FillSizingStatInformation relies on
 * GetLanguageFromString to turn a technology token such as "%python" into a Language value.
 */
namespace Snowflake.SnowConvert.SparkCommon.Tasks;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Json.AST;
using SnowConvert.Jupyter.AST;
using SparkCommon.Assessment.Utils;
using Contracts.Enums;
using Microsoft.Extensions.Logging;
using SparkCommon.Contracts;
using SparkCommon.Contracts.Reports;
using SparkCommon.Logging;
using SparkCommon.Utils;

[ExcludeFromCodeCoverage]
public static class JsonCollectorHelper
{
    private const string CommandText = "command";

    public static bool IsNotebookCell(JsonMember node)
    {
        // True for any member named command, cell_type or source.
        return IsDatabricksCell(node) || IsJupyterCell(node);
    }

    public static bool IsDatabricksCellCode(JsonMember node)
    {
        // A member is a Databricks code cell when its name, without quotes and with normalised
        // line endings, is exactly "command" and its command content has no "%md".
        return JsonUtils.RemoveStartAndFinalQuotes(node.String.Text)
                   .ReplaceLineEndings()
                   .Equals(CommandText)
               && !((node.Element as JsonStringElement)?.String.Text
                   .Contains("%md") ?? false);
    }

    public static bool IsJupyterCode(JsonMembers? jsonMembers)
    {
        // Takes the first member named "cell_type", matched case-insensitively with its quotes.
        // The value must be a string element equal to "\"code\"", compared case-sensitively with
        // its quotes. Null members, a missing key or a non-string value all give false.
        return (jsonMembers?.Member.FirstOrDefault(m =>
                   m.String.Text.Equals("\"cell_type\"", StringComparison.OrdinalIgnoreCase))
               ?.Element as JsonStringElement)?.String.Text.Equals("\"code\"") ?? false;
    }

    public static bool IsJupyterMarkdown(JsonMembers? jsonMembers)
    {
        return (jsonMembers?.Member.FirstOrDefault(m =>
                   m.String.Text.Equals("\"cell_type\"", StringComparison.OrdinalIgnoreCase))
               ?.Element as JsonStringElement)?.String.Text.Equals("\"markdown\"") ?? false;
    }

    public static bool IsJupyterSource(JsonMember? node)
    {
        // A null node gives false rather than throwing.
        return node != null && string.Equals(node.String.Text, "\"source\"", StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsDatabricksCell(JsonMember node)
    {
        return JsonUtils.RemoveStartAndFinalQuotes(node.String.Text)
            .ReplaceLineEndings()
            .Equals(CommandText);
    }

    public static bool IsJupyterCell(JsonMember node)
    {
        var nodeText = node.String.Text;

        // Matching either key is enough, so the "source" member of a Jupyter cell also counts as a
        // cell.
        return nodeText.Equals("\"cell_type\"", StringComparison.OrdinalIgnoreCase)
               || nodeText.Equals("\"source\"", StringComparison.OrdinalIgnoreCase);
    }


    public static NotebookType GetNotebookType(AstSource source)
    {
        return NotebookSourceUtils.GetNotebookType(source);
    }

    public static ISizingStats FillSizingStatInformation(ISizingStats auxSizingStat, int LOC, string technology)
    {
       var elementParsed =  GetLanguageFromString(technology);

        // CellsCount grows for every call, even when the language is unknown and no per-language
        // counter changes.
        auxSizingStat.CellsCount++;
        switch (elementParsed)
        {
            // An unparsable technology string comes back as default(Language), so only CellsCount
            // is incremented. The compiler rejects duplicate case constants, so this value differs
            // from Python, Scala and Sql.
            case default(Language):
                break;
            case Language.Python:
               auxSizingStat.PythonLOCCount += LOC;
               auxSizingStat.PythonCellsCount++;
               break;
            case Language.Scala:
                auxSizingStat.ScalaLOCCount += LOC;
                auxSizingStat.ScalaCellsCount++;
                break;
            case Language.Sql:
                auxSizingStat.SqlLOCCount += LOC;
                auxSizingStat.SqlCellsCount++;
                break;
            default:
                // A string that parses to any other Language member throws here.
                throw new NotSupportedException($"{elementParsed} is not supported");
        }
        
        return auxSizingStat;
    }

    public static Language GetLanguageFromString(string element)
    {
        // Every '%' is removed, not only the leading one. For example, "%scala" becomes "scala".
        if (element.StartsWith("%"))
        {
            element = element.Replace("%", string.Empty);
        }
        // The parse ignores case, so "python" gives Language.Python. When the parse fails, the out
        // value is left at default(Language).
        Enum.TryParse(element, true, out Language elementParsed);
        return elementParsed;
    }
}
