/*
 * Abstract base for break-report element actions such as OrasDuplicatesAction and OrasSkipAction.
 * It has no fields and forwards every constructor form to OrasCompound, so all node data lives in
 * the subclasses.
 */
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Script.Ast
{
  /// <summary>
  /// Generated. Represents a compound node.
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1700:DoNotNameEnumValuesReserved")]
  public abstract class OrasBreakReportElementAction: OrasCompound
  {
    #region Members

    public const string NodeName = "BreakReportElementAction";

    [ExcludeFromCodeCoverage]
    protected OrasBreakReportElementAction(int __filler)
    : base(0)
    {
    }
    /// <summary>
    /// isError is passed through unchanged. The located, valid constructors of both subclasses call
    /// this with false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasBreakReportElementAction(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Entry point for error nodes creation on parser bison actions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasBreakReportElementAction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
    /// <summary>
    /// Always passes isError true, so this location-only form yields an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasBreakReportElementAction(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {}
    /// <summary>
    /// Wraps a PlainAtom node; subclass constructors of the same shape hand their atom on to this
    /// one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasBreakReportElementAction(PlainAtom node) : base(node)
    {}
  #endregion Constructors
  }
}
