/*
 * Abstract base for the items held in a FROM clause's table sequence. It is also usable where an
 * ISqlUsingItem is expected. It adds no members of its own, and each constructor forwards directly
 * to the matching SqlCompound constructor.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// The SqlFromElement class.
  /// </summary>
  public abstract class SqlFromElement : SqlCompound, ISqlUsingItem
  {

    /// <summary>
    /// The int parameter is ignored, and 0 is passed on to the base.
    /// </summary>
    [ExcludeFromCodeCoverage] protected SqlFromElement(int __filler) : base(0)
    {
    }

    [ExcludeFromCodeCoverage] protected SqlFromElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage] protected SqlFromElement(Sequence<PlainAtom> text) : base(text)
    {
    }
    [ExcludeFromCodeCoverage] protected SqlFromElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage] protected SqlFromElement(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Name of this node type.
    /// </summary>
    public const string NodeName = "FromElement";



  }
}
