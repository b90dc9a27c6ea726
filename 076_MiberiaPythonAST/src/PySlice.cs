/*
 * Abstract base for slice nodes such as PySliceColon and PySliceExpr. It adds a node name and
 * protected constructors that forward unchanged to PyCompound for the empty, located, error,
 * raw-text and single-atom forms.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Python.AST
{
  public abstract class PySlice : PyCompound
  {
    public const string NodeName = "Slice";
    [ExcludeFromCodeCoverage]
    protected PySlice(int __filler) : base(0)
    {
    }
    [ExcludeFromCodeCoverage]
    protected PySlice(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected PySlice(Sequence<PlainAtom> text) : base(text)
    {
    }
    /// <summary>
    /// With no flag given, a location alone yields an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySlice(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected PySlice(PlainAtom node) : base(node)
    {
    }
  }
}
