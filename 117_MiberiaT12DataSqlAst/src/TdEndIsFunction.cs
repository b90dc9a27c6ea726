/*
 * Serves as the abstract base for the optional IS or IS NOT keyword clause that follows an END
 * call. It holds the IS keyword, an optional NOT and the keyword that follows them. Subclasses
 * supply CopyEndIsFunction, to which the public Copy forwards. GetGrammarElement derives a grammar
 * label from the keyword text.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

[Category("Functions & Expressions", true, false)]
public abstract class TdEndIsFunction : TdCompound, IDynamicGrammarElement, ISqlPostFunction
{
    public readonly SqlKeyword Is;
    public readonly Option<SqlNotKeywordBase> Not;
    public readonly TdKeyword Keyword;

    public const string NodeName = "EndIsFunction";

    [ExcludeFromCodeCoverage]
    protected abstract TdEndIsFunction CopyEndIsFunction(Option<SqlNotKeywordBase>? @not, ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// The keyword text is upper-cased and shown in both its positive and negated forms; for
    /// example, keyword text "foo" yields "IS FOO / IS NOT FOO".
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext)
    {
        var keyword = Keyword.Text.ToUpperInvariant();
        return $"IS {keyword} / IS NOT {keyword}";
    }

    [ExcludeFromCodeCoverage]
    protected TdEndIsFunction(SqlKeyword @is, Option<SqlNotKeywordBase> @not, TdKeyword keyword, int __filler)
        : base(0)
    {
        Is = @is;
        Not = @not;
        Keyword = keyword;
    }

    [ExcludeFromCodeCoverage]
    protected TdEndIsFunction(ref LocationInfo locationInfo, SqlKeyword @is, Option<SqlNotKeywordBase> @not, TdKeyword keyword)
        : base(ref locationInfo, false)
    {
        Is = @is;
        Not = @not;
        Keyword = keyword;
    }

    [ExcludeFromCodeCoverage]
    protected TdEndIsFunction(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdEndIsFunction(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdEndIsFunction(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdEndIsFunction(PlainAtom node)
        : base(node)
    {
    }

    /// <summary>
    /// A subclass's CopyEndIsFunction does the copying, and only the NOT part can be supplied here,
    /// so how a null argument is treated is decided there.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdEndIsFunction Copy(Option<SqlNotKeywordBase>? @not = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        return CopyEndIsFunction(@not, trackerTokenSource);
    }
}
