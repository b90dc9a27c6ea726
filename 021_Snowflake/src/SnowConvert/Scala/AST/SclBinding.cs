/*
 * Abstract base for binding nodes. It holds an optional colon-type annotation and forwards copy
 * requests to the concrete subclass. Subclasses implement CopyBinding, and the public Copy
 * delegates to it, so callers can copy any binding without knowing its concrete type.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract class SclBinding : SclCompound
{
    [Zenletia.Common.AST.Compound.Last]
    public readonly Zenletia.Common.AST.Option<SclColonType> ColonType;
    public const string NodeName = "Binding";

    [ExcludeFromCodeCoverage]
    protected abstract SclBinding CopyBinding(Option<SclColonType>? colonType, ICopyTrackerTokenSource trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected SclBinding(Zenletia.Common.AST.Option<SclColonType> colonType, int __filler): base(0)
    {
        this.ColonType = colonType;
    }

    [ExcludeFromCodeCoverage]
    protected SclBinding(ref LocationInfo locationInfo,  Zenletia.Common.AST.Option<SclColonType> colonType): base(ref locationInfo, false)
    {
        this.ColonType = colonType;
    }

    [ExcludeFromCodeCoverage]
    protected SclBinding(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected SclBinding(Sequence<PlainAtom> text) : base(text)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected SclBinding(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        
    }

    [ExcludeFromCodeCoverage]
    protected SclBinding(PlainAtom node): base(node)
    {
        
    }
    [ExcludeFromCodeCoverage]
    public SclBinding Copy(
      Option<SclColonType>? colonType = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      return CopyBinding(colonType, trackerTokenSource);
    }
}
