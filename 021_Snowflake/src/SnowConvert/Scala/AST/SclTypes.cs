/*
 * Wraps a comma-separated sequence of types as an immutable syntax node with that sequence as its
 * only child. The validating constructors reject a null sequence, the filler constructor used by
 * the Serializer skips that check, and the error constructors leave the sequence unset. GetSlot,
 * the Serializer, Builder, Copy and Replace all go through the single Types member, and every
 * change yields a new node from SclEmit.
 */
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Snowflake.SnowConvert.Scala.AST;
public partial class SclTypes: SclCompound
{
    public const string NodeName = "Types";
    /// <summary>
    /// Joins the names with commas and no brackets, so types Int and String give "Int,String" and
    /// an empty sequence gives an empty string.
    /// </summary>
    public override string GetName()
        => string.Join(",", Types.Select(t => t.GetName()));
}
public partial class SclTypes {
    public readonly Sequence<SclType,SclComma> Types;
/// <summary>
/// The validation either throws or returns true, so types is always forwarded unchanged once it is
/// known to be non-null.
/// </summary>
[ExcludeFromCodeCoverage]
internal SclTypes(Sequence<SclType,SclComma> types)
        : this((MemberValidation(types)
                    ? types
                    : null), 0) {
}
[ExcludeFromCodeCoverage]
static private bool MemberValidation(Sequence<SclType,SclComma> types)
{
    // The exception's parameter name comes from NodeName, which reads "Types" and so matches the
    // member being reported.
    var memberName = (types == null) ? NodeName
                     : null;
    if (memberName != null)
    {
        throw new System.ArgumentNullException(memberName, "SclTypes must not contain null members.");
    }
    return true;
}
/// <summary>
/// The int parameter only separates this unchecked overload from the validating one; the Serializer
/// calls this overload directly.
/// </summary>
[ExcludeFromCodeCoverage]
protected SclTypes(Sequence<SclType,SclComma> types, int __filler): base(0) {
    Types = types;
}
[ExcludeFromCodeCoverage]
internal SclTypes(Sequence<SclType,SclComma> types, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(types)? types : null)) {
}
[ExcludeFromCodeCoverage]
protected SclTypes(ref LocationInfo locationInfo, Sequence<SclType,SclComma> types) : base(ref locationInfo, false) {
    Types = types;
}
/// <summary>
/// This and the next three error-node constructors never assign Types, so it stays null on such
/// nodes.
/// </summary>
[ExcludeFromCodeCoverage]
protected SclTypes(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
}
[ExcludeFromCodeCoverage]
protected internal SclTypes(Sequence<PlainAtom> text) : base(text) {
}
[ExcludeFromCodeCoverage]
protected internal SclTypes(ref LocationInfo locationInfo): base(ref locationInfo, true) {
}
[ExcludeFromCodeCoverage]
protected SclTypes(PlainAtom node) : base (node) {
}
[ExcludeFromCodeCoverage]
protected override int AstType { get { return SclConstants.Types; } }
/// <summary>
/// Slot 0 is the only child, and the sequence fills it itself; any other index throws.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
    switch (index)
    {
    case 0:
        return Types.Fill(ref slot);
    default:
        throw new System.ArgumentException("Index out of bounds");
    }
}
[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 1; } }
/// <summary>
/// Creates the factory on first use and caches it; it supplies error nodes and builders for this
/// type.
/// </summary>
[ExcludeFromCodeCoverage]
public static Factory<SclTypes, Builder> Factory { get { return factory ?? (factory = new Factory217()); } }
private static Factory217 factory = null;
[ExcludeFromCodeCoverage]
private class Factory217 : Factory<SclTypes, Builder>
{
    protected override SclTypes CreateErrorNode(ref LocationInfo location) {
        return new SclTypes(ref location);
    }
    protected override SclTypes CreateErrorNode(Sequence<PlainAtom> text) {
        return new SclTypes(text);
    }
    public override Builder CreateBuilder(SclTypes node) {
        return new Builder(node);
    }
}
[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer: CompoundSerializer<SclTypes> {
    public override long Key { get { return uniqueKey; } }
    protected override void WriteChildren(SclTypes node, SerializerContext ctx) {
        node.Types.Serialize(ctx);
    }
    /// <summary>
    /// Mirrors WriteChildren by reading just the one sequence, and it skips null validation by
    /// going through the filler constructor.
    /// </summary>
    protected override SclTypes CreateObject(SerializerContext ctx) {
        return new SclTypes(Sequence<SclType,SclComma>.Read(ctx), 0);
    }
}
const long uniqueKey = 637636287455121357;
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SclTypes> {
    Sequence<SclType,SclComma> types;
    SequenceBuilder<SclType,SclComma> typesBuilder;
    public Builder(SclTypes origin = null) : base(origin) {
        if (origin != null)
        {
            types = origin.Types;
        }
    }
    public override int TypeId { get { return SclConstants.Types; } }
    /// <summary>
    /// Built lazily from the current types value; when it exists, BuildImpl uses its output instead
    /// of Types.
    /// </summary>
    public SequenceBuilder<SclType,SclComma>  TypesBuilder
    {
        get
        {
            return typesBuilder ?? (typesBuilder = CreateSequenceBuilder(types));
        }
    }
    public Sequence<SclType,SclComma>  Types
    {
        get
        {
            return  types;
        }
        // Replacing the sequence drops any existing TypesBuilder, so edits made through an earlier
        // builder don't override the new value.
        set 
        {
            types = value;
            SetModified();
            typesBuilder = null;
        }
    }
    /// <summary>
    /// With an origin the result is a copy of it; otherwise SclEmit builds a new node, and no
    /// comments are passed on that path. A null sequence is reported as a missing-member exception.
    /// </summary>
    protected override SclTypes BuildImpl() {
        if (Origin != null)
        {
            return Origin.Copy(typesBuilder?.Build() ?? types, CopyTrackerToken);
        }
        try {
            return SclEmit.Instance.Types(typesBuilder?.Build() ?? types);
        } catch (System.ArgumentNullException ex) {
            throw GetMissingMemberException(ex);
        }
    }
}
/// <summary>
/// A null argument keeps the current Types, so the copy differs from this node only when a
/// replacement sequence is given.
/// </summary>
[ExcludeFromCodeCoverage]
public SclTypes Copy(Sequence<SclType,SclComma> types = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
{
    var result = SclEmit.Instance.CreateTypes(types ?? Types);
    TrackCopy(result, trackerTokenSource);
    return result;
}
/// <summary>
/// Builds a new node from the sequence after the context has been applied; this node itself is not
/// modified.
/// </summary>
[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
{
    return SclEmit.Instance.CreateTypes((ctx).Apply(Types));
}
}
