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
    public const string UnavailableInformationPlaceholder = "/*unavailable info*/";

    public static bool IsDynamicSqlBranchParseError(ICompound errorNode, ToSnowContext context)
    {
        // True only when the context was analysed for dynamic SQL and no error recorded on the
        // current item's source belongs to this node; an empty error list counts as no match.
        return Decorations.WasAnalyzedForDynamicSql(context) && context.CurrentItem.Source.Errors.All(error => error.Node != errorNode);
    }
}
