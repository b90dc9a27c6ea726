/*
 * Serves as the abstract parent of the DtsxFeeAdo and DtsxFeeFve nodes and adds only a NodeName
 * constant. Each protected constructor hands its arguments to DtsxCompound, so derived nodes reach
 * the base class through these overloads.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

#nullable enable

namespace Snowflake.SnowConvert.Dtsx.AST
{
  public abstract class DtsxBaseForEachEnumeratorObjectDataElement : DtsxCompound
  {
    public const string NodeName = "BaseForEachEnumeratorObjectDataElement";

    /// <summary>
    /// The int argument only selects this overload. Its value is ignored, and base(0) is always
    /// called.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxBaseForEachEnumeratorObjectDataElement(
      int __filler)
      : base(0)
    { }

    [ExcludeFromCodeCoverage]
    protected DtsxBaseForEachEnumeratorObjectDataElement(
      ref LocationInfo locationInfo,
      bool isError)
      : base(
        ref locationInfo,
        isError)
    { }

    [ExcludeFromCodeCoverage]
    protected DtsxBaseForEachEnumeratorObjectDataElement(
      Sequence<PlainAtom> text)
      : base(
        text)
    { }

    /// <summary>
    /// Callers give only a location, and isError is always passed as true, which marks the node as
    /// an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxBaseForEachEnumeratorObjectDataElement(
      ref LocationInfo locationInfo) : base(
        ref locationInfo,
        true)
    { }

    [ExcludeFromCodeCoverage]
    protected DtsxBaseForEachEnumeratorObjectDataElement(
      PlainAtom node)
      : base(
        node)
    { }
  }
}
