/*
 * Abstract base for trigger start nodes that hold a TRIGGER keyword and a name. Its constructors
 * only assign these two fields and perform no null checks. Copy forwards to the abstract
 * CopyTriggerStart, so each subclass decides how a replacement name and tracker source are
 * applied.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
  [ExcludeFromCodeCoverage]
  public abstract class SqlTriggerStart : SqlCompound
  {
    public readonly SqlKeyword Trigger;
    public readonly SqlName Name;
    
    public const string NodeName = "TriggerStart";

    #region Copy Factory
    /// <summary>
    /// Subclass hook behind Copy. A null name is passed through unchanged, so the subclass chooses
    /// how to treat it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract SqlTriggerStart CopyTriggerStart(SqlName name, ICopyTrackerTokenSource trackerTokenSource);
    [ExcludeFromCodeCoverage]
    public SqlTriggerStart Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      return CopyTriggerStart(name, trackerTokenSource);
    }
    #endregion
    #region Constructors Build based

    [ExcludeFromCodeCoverage]
    protected SqlTriggerStart (SqlKeyword trigger, SqlName name, int __filler)
      : base(0)
    {
      Trigger = trigger;
      Name = name;
    }

    #endregion

    #region Constructors LocationInfo based

    [ExcludeFromCodeCoverage]
    protected SqlTriggerStart (ref LocationInfo locationInfo, SqlKeyword trigger, SqlName name)
      : base(ref locationInfo, false)
    {
      Trigger = trigger;
      Name = name;
    }

    /// <summary>
    /// Assigns neither field, leaving Trigger and Name null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTriggerStart (ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    #endregion

    #region Constructors from plain tokens

    [ExcludeFromCodeCoverage]
    protected SqlTriggerStart(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor: the base receives isError as true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTriggerStart(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTriggerStart(PlainAtom node)
      : base(node)
    {
    }

    #endregion

  }
}
