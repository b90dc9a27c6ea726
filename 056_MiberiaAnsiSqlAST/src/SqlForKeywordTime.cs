using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// The SqlForKeywordTime class.
  /// </summary>
  [Category("Common Clause", true, false)][GrammarElement("FOR SYSTEM TIME", true, false)]
  public abstract class SqlForKeywordTime : SqlCompound, ISqlTableFactorOption
  {

    /// <summary>
    /// Field For.
    /// </summary>
    public readonly SqlKeyword For;
    /// <summary>
    /// Field SystemTime.
    /// </summary>
    public readonly SqlSystemBusinessTimeKeyword SystemTime;
    /// <summary>
    /// Abstract implementation of Copy.
    /// </summary>
    [ExcludeFromCodeCoverage] protected abstract SqlForKeywordTime CopyForKeywordTime(System.Nullable<SystemBusinessTimeKeyword> systemTime, ICopyTrackerTokenSource trackerTokenSource);
    /// <summary>
    /// Makes a copy of this node overriding children as well as the supplied properties.
    /// This will create an entire new tree of nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlForKeywordTime Copy(System.Nullable<SystemBusinessTimeKeyword> systemTime = default(System.Nullable<SystemBusinessTimeKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // This dispatches to the derived class, which keeps its own children unchanged.
      return CopyForKeywordTime(systemTime, trackerTokenSource);
    }
    /// <summary>
    /// There is no null check at this level. SqlForKeywordPeriodFrom validates in its public
    /// constructors before reaching here.
    /// </summary>
    [ExcludeFromCodeCoverage] protected SqlForKeywordTime(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, int __filler) : base(0)
    {
      For = @for;
      SystemTime = systemTime;
    }
    /// <summary>
    /// This always builds a non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected SqlForKeywordTime(ref LocationInfo locationInfo, SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime) : base(ref locationInfo, false)
    {
      For = @for;
      SystemTime = systemTime;
    }

    /// <summary>
    /// Error constructors leave For and SystemTime null.
    /// </summary>
    [ExcludeFromCodeCoverage] protected SqlForKeywordTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage] protected SqlForKeywordTime(Sequence<PlainAtom> text) : base(text)
    {
    }
    [ExcludeFromCodeCoverage] protected SqlForKeywordTime(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage] protected SqlForKeywordTime(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Name of this node type.
    /// </summary>
    public const string NodeName = "ForKeywordTime";



  }
}
