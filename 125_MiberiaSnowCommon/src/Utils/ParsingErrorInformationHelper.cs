using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using System.Text.RegularExpressions;

namespace Miberia.Snow.Common.Utils;

public static class ParsingErrorInformationHelper
{
    /// <summary>
    /// Lazy groups capture the start token and expected text; the unescaped dots match any
    /// character.
    /// </summary>
    private static readonly Regex StartTokenAndExpectedExtractor = new(@"STARTING AT '(.*?)'. EXPECTED '(.*?)' GRAMMAR", 
        RegexOptions.Compiled);

    private static readonly Regex LastMatchingTokenExtractor = new(@"MATCHING TOKEN WAS '(.*?)' ON LINE '(\d*)' COLUMN '(\d*)'", 
        RegexOptions.Compiled);

    private static readonly Regex FailedTokenExtractor = new(@"FAILED TOKEN WAS '(.*?)' ON LINE '(\d*)' COLUMN '(\d*)'", 
        RegexOptions.Compiled);
    /// <summary>
    /// Plain text: the arguments are written inside the marker's own block comment, which a comment of their own would close.
    /// </summary>
    public const string UnavailableInformationPlaceholder = "unavailable info";

    /// <summary>
    /// Whether a statement did not parse: the node is an error node, or a script statement around one.
    /// </summary>
    public static bool DidNotParse(this IAst node)
        => node.IsError || node is global::SnowFlake.Common.Script.Ast.IScriptStatWithTermination statement
            && statement.GetStat() is { IsError: true };

    public static bool IsDynamicSqlBranchParseError(ICompound errorNode, ToSnowContext context)
    {
        // True only when the context was analysed for dynamic SQL and no error recorded on the
        // current item's source belongs to this node; an empty error list counts as no match.
        return Decorations.WasAnalyzedForDynamicSql(context) && context.CurrentItem.Source.Errors.All(error => error.Node != errorNode);
    }

    /// <summary>
    /// The arguments of the parsing-error EWI of <paramref name="errorNode"/>, read from the parse error the parser
    /// recorded for it on the current source: its line and column, then from its message the token the failed statement starts at, the text
    /// the grammar expected, the last matching token with its line and column, and the failed token with its line
    /// and column. A part the message does not give is <see cref="UnavailableInformationPlaceholder"/>.
    /// (Added: callers in this part, 032 and 186 use it; the class held only its patterns.)
    /// </summary>
    public static string[] GetArgumentsForParsingError(ICompound errorNode, ISqlTransformContext context)
    {
        var error = context?.CurrentItem?.Source?.Errors.FirstOrDefault(e => ReferenceEquals(e.Node, errorNode));
        var message = error?.Text ?? string.Empty;

        var startAndExpected = StartTokenAndExpectedExtractor.Match(message);
        var lastMatching = LastMatchingTokenExtractor.Match(message);
        var failed = FailedTokenExtractor.Match(message);

        return new[]
        {
            error?.Line.ToString() ?? UnavailableInformationPlaceholder, error?.Column.ToString() ?? UnavailableInformationPlaceholder,
            Group(startAndExpected, 1), Group(startAndExpected, 2),
            Group(lastMatching, 1), Group(lastMatching, 2), Group(lastMatching, 3),
            Group(failed, 1), Group(failed, 2), Group(failed, 3),
        };
    }

    private static string Group(Match match, int index)
        => match.Success && match.Groups[index].Success && match.Groups[index].Value.Length > 0
            ? match.Groups[index].Value
            : UnavailableInformationPlaceholder;
}
