/*
 * Models an upper type bound as an immutable node that pairs an operator token with the bounding
 * type. The validating constructors require both members to be non-null, the filler constructor
 * used by the Serializer stores them unchecked, and the error constructors leave both unset. The
 * Builder edits only the bounding type, which can be set either as a value or as a nested builder.
 * Copy keeps the existing operator and swaps only the type, while Replace can swap both members.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Snowflake.SnowConvert.Scala.AST;
public partial class SclUpperType: SclCompound
{
    public const string NodeName = "UpperType";
    /// <summary>
    /// Returns only the bounded type's name and leaves the operator out, so a bound on Any gives
    /// "Any".
    /// </summary>
    public override string GetName()
        => Type.GetName();
}
public partial class SclUpperType {
    public readonly SclOperator UpperType;
    public readonly SclType Type;
/// <summary>
/// Validation either throws for a null member or returns true, so the operator is always passed on
/// once both members are confirmed non-null.
/// </summary>
[ExcludeFromCodeCoverage]
internal SclUpperType(SclOperator upperType, SclType type)
        : this((MemberValidation(upperType, type)
                    ? upperType
                    : null), type, 0) {
}
[ExcludeFromCodeCoverage]
static private bool MemberValidation(SclOperator upperType, SclType type)
{
    // The operator is checked first, and its reported parameter name comes from NodeName,
    // "UpperType", which matches the field name.
    var memberName = (upperType == null) ? NodeName
                     : (type == null) ? "Type"
                     : null;
    if (memberName != null)
    {
        throw new System.ArgumentNullException(memberName, "SclUpperType must not contain null members.");
    }
    return true;
}
/// <summary>
/// The int parameter only distinguishes this unchecked overload from the validating one.
/// </summary>
[ExcludeFromCodeCoverage]
protected SclUpperType(SclOperator upperType, SclType type, int __filler): base(0) {
    UpperType = upperType;
    Type = type;
}
[ExcludeFromCodeCoverage]
internal SclUpperType(SclOperator upperType, SclType type, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(upperType, type)? upperType : null), type) {
}
[ExcludeFromCodeCoverage]
protected SclUpperType(ref LocationInfo locationInfo, SclOperator upperType, SclType type) : base(ref locationInfo, false) {
    UpperType = upperType;
    Type = type;
}
/// <summary>
/// This and the next three error-node constructors assign neither member, so UpperType and Type
/// stay null on such nodes.
/// </summary>
[ExcludeFromCodeCoverage]
protected SclUpperType(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
}
[ExcludeFromCodeCoverage]
protected internal SclUpperType(Sequence<PlainAtom> text) : base(text) {
}
[ExcludeFromCodeCoverage]
protected internal SclUpperType(ref LocationInfo locationInfo): base(ref locationInfo, true) {
}
[ExcludeFromCodeCoverage]
protected SclUpperType(PlainAtom node) : base (node) {
}
[ExcludeFromCodeCoverage]
protected override int AstType { get { return SclConstants.UpperType; } }
/// <summary>
/// Slot 0 holds the operator and slot 1 the type, in source order; any other index throws.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
    switch (index)
    {
    case 0:
        return slot.Fill(UpperType);
    case 1:
        return slot.Fill(Type);
    default:
        throw new System.ArgumentException("Index out of bounds");
    }
}
[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 2; } }
[ExcludeFromCodeCoverage]
public static Factory<SclUpperType, Builder> Factory { get { return factory ?? (factory = new Factory218()); } }
private static Factory218 factory = null;
[ExcludeFromCodeCoverage]
private class Factory218 : Factory<SclUpperType, Builder>
{
    protected override SclUpperType CreateErrorNode(ref LocationInfo location) {
        return new SclUpperType(ref location);
    }
    protected override SclUpperType CreateErrorNode(Sequence<PlainAtom> text) {
        return new SclUpperType(text);
    }
    public override Builder CreateBuilder(SclUpperType node) {
        return new Builder(node);
    }
}
[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer: CompoundSerializer<SclUpperType> {
    public override long Key { get { return uniqueKey; } }
    protected override void WriteChildren(SclUpperType node, SerializerContext ctx) {
        ctx.Write(node.UpperType);
        ctx.Write(node.Type);
    }
    /// <summary>
    /// Reads the operator and then the type, matching WriteChildren's order. Each cast throws if
    /// the stream holds a different node kind at that position.
    /// </summary>
    protected override SclUpperType CreateObject(SerializerContext ctx) {
        return new SclUpperType((SclOperator)ctx.Read()
        , (SclType)ctx.Read(), 0);
    }
}
const long uniqueKey = 637649718521609951;
/// <summary>
/// Only the bounding type can be edited here; the operator cannot be set through this builder.
/// </summary>
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SclUpperType> {
    /// <summary>
    /// Can be set either as a value through Type or as a builder through SetTypeBuilder or
    /// GetTypeBuilder.
    /// </summary>
    BaseBuilder.Member<SclType> type;
    public Builder(SclUpperType origin = null) : base(origin) {
        if (origin != null)
        {
            type.Value = origin.Type;
        }
    }
    public override int TypeId { get { return SclConstants.UpperType; } }
    public SclType Type
    {
        get
        {
            return type.Value;
        }
        // Null is rejected at once, so this setter cannot clear the type back to being unset.
        set 
        {
            type.SetValue(value ?? throw new System.ArgumentNullException("value", "Type value can't be null."), this);
        }
    }
    /// <summary>
    /// Returns a builder of the requested node kind for the type member. It is obtained through the
    /// given factory and bound to that member by reference.
    /// </summary>
    public TBuilder GetTypeBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
            where TNode: SclType where TBuilder: BaseBuilder, IAstBuilder<TNode>
    {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclType,TNode,TBuilder>(factory, ref type);
    }
    public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SclType
    {
        type.SetBuilder(builder, this);
    }
    /// <summary>
    /// The static lambda returns the field by reference, so the proxy reads and writes this
    /// builder's own member and not a copy of it.
    /// </summary>
    public MemberProxy<SclType> GetTypeSlot()
    {
        return CreateMemberProxy(this, static (builder) => ref builder.type);
    }
    /// <summary>
    /// With an origin the result is a copy that keeps the origin's operator. Otherwise SclEmit
    /// builds a new bound with the collected comments, and a null type is reported as a
    /// missing-member exception.
    /// </summary>
    protected override SclUpperType BuildImpl() {
        if (Origin != null)
        {
            return Origin.Copy(type.GetValue(), CopyTrackerToken);
        }
        try {
            return SclEmit.Instance.UpperType(type.GetValue(), Comments);
        } catch (System.ArgumentNullException ex) {
            throw GetMissingMemberException(ex);
        }
    }
}
/// <summary>
/// A null argument keeps the current type; the UpperType operator is always reused from this node.
/// </summary>
[ExcludeFromCodeCoverage]
public SclUpperType Copy(SclType type = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
{
    var result = SclEmit.Instance.CreateUpperType(UpperType, type ?? Type);
    TrackCopy(result, trackerTokenSource);
    return result;
}
/// <summary>
/// Applies the context to both the operator and the type, so, unlike Copy, this path can replace
/// the operator as well.
/// </summary>
[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
{
    return SclEmit.Instance.CreateUpperType((ctx).Apply(UpperType), (ctx).Apply(Type));
}
}
