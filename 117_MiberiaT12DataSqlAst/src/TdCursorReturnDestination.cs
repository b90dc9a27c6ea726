/*
 * Declares an abstract syntax-tree base holding a To keyword and a TdKeyword that concrete
 * cursor-return destinations share. It stores both children without null checks. Copy only
 * forwards to the abstract copy hook that subclasses implement.
 */
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
  public abstract class TdCursorReturnDestination : TdCompound
  {
    #region Members

    /// <summary>
    /// Set only by the two member constructors; the error-node constructors leave both null.
    /// </summary>
    public readonly SqlKeyword To;
    public readonly TdKeyword Keyword;
    
    #endregion

    public const String NodeName = "CursorReturnDestination";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected abstract TdCursorReturnDestination CopyCursorReturnDestination(
      ICopyTrackerTokenSource trackerTokenSource);

    #region Constructors and Factory

    /// <summary>
    /// The __filler argument only tells this overload apart from the others; it passes 0 to the
    /// base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCursorReturnDestination(SqlKeyword to, TdKeyword keyword, Int32 __filler)
      : base(0)
    {
      To = to;
      Keyword = keyword;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCursorReturnDestination(
      ref LocationInfo locationInfo,
      SqlKeyword to,
      TdKeyword keyword)
      : base(ref locationInfo, false)
    {
      To = to;
      Keyword = keyword;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCursorReturnDestination(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCursorReturnDestination(Sequence<PlainAtom> text)
      : base(text)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCursorReturnDestination(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCursorReturnDestination(PlainAtom node)
      : base(node)
    { }

    #endregion

    #region Node Building Methods
    
    /// <summary>
    /// Each subclass decides how it copies itself, so calling Copy on the base type returns the
    /// concrete subclass's copy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdCursorReturnDestination Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      return CopyCursorReturnDestination(trackerTokenSource);
    }

    #endregion
  }
}
