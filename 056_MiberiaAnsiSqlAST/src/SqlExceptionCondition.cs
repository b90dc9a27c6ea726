/*
 * Abstract base for exception-condition nodes. Derived types must report a condition type string,
 * and they pick a constructor that makes either a normal node or an error node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

using p = Zenletia.Common.AST.PlainAtom;

namespace Miberia.AnsiSql.AST
{
  public abstract class SqlExceptionCondition : SqlCompound
  {
    public new const string NodeName = "ExceptionCondition";
    /// <summary>
    /// Each derived node decides the text returned here.
    /// </summary>
    public abstract string GetConditionType();
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlExceptionCondition(int __filler)
      : base(0)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlExceptionCondition(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlExceptionCondition(Sequence<PlainAtom> text)
      : base(text)
    {
    }
    /// <summary>
    /// Always passes true, so nodes built through this constructor are error nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlExceptionCondition(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlExceptionCondition(PlainAtom node)
      : base((Atom)node)
    {
    }
  }
}
