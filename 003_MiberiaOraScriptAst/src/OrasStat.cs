/*
 * Abstract base for the script's statement nodes that joins OrasCompound to the IScriptStat
 * interface. It adds no members, and each constructor only forwards to the matching OrasCompound
 * constructor.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Script.Ast
{
  public abstract class OrasStat : OrasCompound, IScriptStat
  {
    public const string NodeName = "Stat";

    [ExcludeFromCodeCoverage]
    protected OrasStat(int __filler) : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasStat(
      ref LocationInfo locationInfo,
      bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasStat(Sequence<PlainAtom> text) : base(text)  {}


    /// <summary>
    /// Passes true as the error flag, so this constructor always builds an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected OrasStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {}

    [ExcludeFromCodeCoverage]
    protected OrasStat(PlainAtom node)
      : base(node)
    {}
  }
}
