/*
 * Abstract base for DESCRIBE statement nodes. It stores the DESCRIBE keyword shared by its
 * subclasses and, as an ISqlQuery, can be wrapped by HvQuery. Its constructors mirror the subclass
 * constructors one to one. Copy forwards to the abstract CopyDescribe, so a caller holding the
 * base type still gets a copy of the concrete node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Hv.Sql.Ast;

[Category("DDL", true, false)]
[GrammarElement("DESCRIBE", true, false)]
public abstract class HvDescribe : HvCompound, ISqlQuery
{
    /// <summary>
    /// Stays null on error nodes, because only the two keyword-taking constructors assign it.
    /// </summary>
    public readonly SqlKeyword Describe;

    public const string NodeName = "Describe";

    [ExcludeFromCodeCoverage]
    protected HvDescribe(SqlKeyword describe, int __filler)
        : base(0)
    {
        Describe = describe;
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribe(ref LocationInfo locationInfo, SqlKeyword describe)
        :
        base(ref locationInfo, false)
    {
        Describe = describe;
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribe(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribe(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribe(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribe(PlainAtom node)
        : base(node)
    {
    }


    #region Copy

    /// <summary>
    /// Implemented by each concrete node; HvDescribeDatabase keeps every member and registers the
    /// copy with the tracker source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract HvDescribe CopyDescribe(ICopyTrackerTokenSource trackerTokenSource);

    [ExcludeFromCodeCoverage]
    public HvDescribe Copy(
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = CopyDescribe(trackerTokenSource);
        
        return result;
    }


    #endregion

}
