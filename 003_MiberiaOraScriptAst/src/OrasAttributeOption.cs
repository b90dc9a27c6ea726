/*
 * Abstract base for attribute option nodes. It declares no fields and only passes each constructor
 * form through to OrasCompound, so subclasses such as OrasAttributeOnOffOption can pick the plain,
 * located, error or atom-wrapping form.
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
  public abstract class OrasAttributeOption: OrasCompound
  {
    #region Members

    public const string NodeName = "AttributeOption";

    /// <summary>
    /// Plain construction with no location. The int value is not read, and the base always receives
    /// 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasAttributeOption(int __filler)
    : base(0)
    {
    }
    /// <summary>
    /// isError is forwarded unchanged to OrasCompound.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasAttributeOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Entry point for error nodes creation on parser bison actions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasAttributeOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
    /// <summary>
    /// This location-only form always passes isError true, so it creates an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasAttributeOption(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {}
    [ExcludeFromCodeCoverage]
    protected OrasAttributeOption(PlainAtom node) : base(node)
    {}
  #endregion Constructors
  }
}
