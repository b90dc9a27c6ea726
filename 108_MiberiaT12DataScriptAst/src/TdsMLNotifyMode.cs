/*
 * Abstract base for notify-mode nodes such as the low and high-or-medium variants, tying them to
 * TdsCompound and IMLoadAst. Each constructor only forwards to TdsCompound, and the location-only
 * one marks the node as an error.
 */
namespace Miberia.T12Data.Script.Ast
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using System.Diagnostics.CodeAnalysis;

  public abstract class TdsMLNotifyMode : TdsCompound,
    IMLoadAst
  {
    public const string NodeName = "MLNotifyMode";
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyMode(int __filler)
      : base(0)
    {}
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyMode(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {}
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyMode(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyMode(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyMode(PlainAtom node) : base(node) { }
  }
}
