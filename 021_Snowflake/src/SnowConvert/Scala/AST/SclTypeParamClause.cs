/*
 * Represents a bracketed, comma-separated list of variant type parameters as an immutable syntax
 * node holding the opening bracket, the parameter sequence and the closing bracket. The internal
 * constructors check that no member is null before storing it, while the protected filler and
 * error constructors store values or error state with no check. Children are exposed in a fixed
 * order through GetSlot and written and read in that same order by the Serializer. Builder, Copy
 * and Replace each produce a new node through SclEmit rather than changing this one.
 */
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Snowflake.SnowConvert.Scala.AST;
public partial class SclTypeParamClause: SclCompound
{
    public const string NodeName = "TypeParamClause";
    public override string GetName()
        => $"[{string.Join(",", VariantTypeSeq.Select(t => t.GetName()))}]";

    /// <summary>
    /// Returns the same names as GetName, in sequence order, without brackets or separators:
    /// parameters A and B give ["A","B"].
    /// </summary>
    public string[] GeTypeParameterNames()
        => VariantTypeSeq.Select(t => t.GetName()).ToArray();
}
public partial class SclTypeParamClause {
    public readonly SclPunctuator Lbracket;
    public readonly Sequence<SclVariantTypeParam,SclComma> VariantTypeSeq;
    public readonly SclPunctuator Rbracket;
/// <summary>
/// MemberValidation either throws or returns true, so the conditional always forwards lbracket; its
/// only effect is to run the null check before the filler constructor stores the fields.
/// </summary>
[ExcludeFromCodeCoverage]
internal SclTypeParamClause(SclPunctuator lbracket, Sequence<SclVariantTypeParam,SclComma> variantTypeSeq, SclPunctuator rbracket)
        : this((MemberValidation(lbracket, variantTypeSeq, rbracket)
                    ? lbracket
                    : null), variantTypeSeq, rbracket, 0) {
}
[ExcludeFromCodeCoverage]
static private bool MemberValidation(SclPunctuator lbracket, Sequence<SclVariantTypeParam,SclComma> variantTypeSeq, SclPunctuator rbracket)
{
    // Members are checked in declaration order, so when several are null the exception names only
    // the first: a null lbracket and a null rbracket report "Lbracket".
    var memberName = (lbracket == null) ? "Lbracket"
                     : (variantTypeSeq == null) ? "VariantTypeSeq"
                     : (rbracket == null) ? "Rbracket"
                     : null;
    if (memberName != null)
    {
        throw new System.ArgumentNullException(memberName, "SclTypeParamClause must not contain null members.");
    }
    return true;
}
/// <summary>
/// The unused int parameter only gives this constructor a signature distinct from the validating
/// internal one; it stores its arguments without any null check, and the Serializer calls it
/// directly.
/// </summary>
[ExcludeFromCodeCoverage]
protected SclTypeParamClause(SclPunctuator lbracket, Sequence<SclVariantTypeParam,SclComma> variantTypeSeq, SclPunctuator rbracket, int __filler): base(0) {
    Lbracket = lbracket;
    VariantTypeSeq = variantTypeSeq;
    Rbracket = rbracket;
}
/// <summary>
/// Runs the same validation as the three-argument constructor, but the node also keeps the given
/// source location and is marked as not being an error.
/// </summary>
[ExcludeFromCodeCoverage]
internal SclTypeParamClause(SclPunctuator lbracket, Sequence<SclVariantTypeParam,SclComma> variantTypeSeq, SclPunctuator rbracket, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(lbracket, variantTypeSeq, rbracket)? lbracket : null), variantTypeSeq, rbracket) {
}
[ExcludeFromCodeCoverage]
protected SclTypeParamClause(ref LocationInfo locationInfo, SclPunctuator lbracket, Sequence<SclVariantTypeParam,SclComma> variantTypeSeq, SclPunctuator rbracket) : base(ref locationInfo, false) {
    Lbracket = lbracket;
    VariantTypeSeq = variantTypeSeq;
    Rbracket = rbracket;
}
/// <summary>
/// This and the next three error-node constructors never assign Lbracket, VariantTypeSeq or
/// Rbracket, so on such nodes all three stay null.
/// </summary>
[ExcludeFromCodeCoverage]
protected SclTypeParamClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
}
[ExcludeFromCodeCoverage]
protected internal SclTypeParamClause(Sequence<PlainAtom> text) : base(text) {
}
[ExcludeFromCodeCoverage]
protected internal SclTypeParamClause(ref LocationInfo locationInfo): base(ref locationInfo, true) {
}
[ExcludeFromCodeCoverage]
protected SclTypeParamClause(PlainAtom node) : base (node) {
}
[ExcludeFromCodeCoverage]
protected override int AstType { get { return SclConstants.TypeParamClause; } }
/// <summary>
/// Maps child positions 0 to 2 to the brackets and the sequence in source order; the sequence fills
/// the slot itself, and any other index throws.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
    switch (index)
    {
    case 0:
        return slot.Fill(Lbracket);
    case 1:
        return VariantTypeSeq.Fill(ref slot);
    case 2:
        return slot.Fill(Rbracket);
    default:
        throw new System.ArgumentException("Index out of bounds");
    }
}
[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 3; } }
/// <summary>
/// Creates the factory on first access and reuses it afterwards; it builds error nodes from a
/// location or from raw text, and builders from existing nodes.
/// </summary>
[ExcludeFromCodeCoverage]
public static Factory<SclTypeParamClause, Builder> Factory { get { return factory ?? (factory = new Factory216()); } }
private static Factory216 factory = null;
[ExcludeFromCodeCoverage]
private class Factory216 : Factory<SclTypeParamClause, Builder>
{
    protected override SclTypeParamClause CreateErrorNode(ref LocationInfo location) {
        return new SclTypeParamClause(ref location);
    }
    protected override SclTypeParamClause CreateErrorNode(Sequence<PlainAtom> text) {
        return new SclTypeParamClause(text);
    }
    public override Builder CreateBuilder(SclTypeParamClause node) {
        return new Builder(node);
    }
}
/// <summary>
/// The Export attribute lets a composition container discover this serializer through the
/// ISerializerDelegate contract; Key identifies this node type in serialized data.
/// </summary>
[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer: CompoundSerializer<SclTypeParamClause> {
    public override long Key { get { return uniqueKey; } }
    protected override void WriteChildren(SclTypeParamClause node, SerializerContext ctx) {
        ctx.Write(node.Lbracket);
        node.VariantTypeSeq.Serialize(ctx);
        ctx.Write(node.Rbracket);
    }
    /// <summary>
    /// Reads the children in the exact order WriteChildren wrote them, so changing one order
    /// without the other would assign values to the wrong members; the filler constructor used here
    /// runs no null validation.
    /// </summary>
    protected override SclTypeParamClause CreateObject(SerializerContext ctx) {
        return new SclTypeParamClause((SclPunctuator)ctx.Read()
        , Sequence<SclVariantTypeParam,SclComma>.Read(ctx)
        , (SclPunctuator)ctx.Read(), 0);
    }
}
const long uniqueKey = 637653012529261989;
/// <summary>
/// Collects changes to the parameter sequence only; the brackets cannot be edited through this
/// builder.
/// </summary>
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SclTypeParamClause> {
    Sequence<SclVariantTypeParam,SclComma> variantTypeSeq;
    SequenceBuilder<SclVariantTypeParam,SclComma> variantTypeSeqBuilder;
    public Builder(SclTypeParamClause origin = null) : base(origin) {
        if (origin != null)
        {
            variantTypeSeq = origin.VariantTypeSeq;
        }
    }
    public override int TypeId { get { return SclConstants.TypeParamClause; } }
    /// <summary>
    /// Created lazily from the current sequence; once it exists, BuildImpl uses its output in
    /// preference to the plain VariantTypeSeq value.
    /// </summary>
    public SequenceBuilder<SclVariantTypeParam,SclComma> VariantTypeSeqBuilder
    {
        get
        {
            return variantTypeSeqBuilder ?? (variantTypeSeqBuilder = CreateSequenceBuilder(variantTypeSeq));
        }
    }
    public Sequence<SclVariantTypeParam,SclComma> VariantTypeSeq
    {
        get
        {
            return  variantTypeSeq;
        }
        // Assigning a sequence discards any pending sequence builder, so edits made through an
        // earlier VariantTypeSeqBuilder are dropped and the new value is what gets built.
        set 
        {
            variantTypeSeq = value;
            SetModified();
            variantTypeSeqBuilder = null;
        }
    }
    /// <summary>
    /// With an origin node the result is a copy that keeps the origin's brackets. Without one,
    /// SclEmit builds a fresh node with the collected comments, and a missing sequence is reported
    /// as the builder's missing-member exception instead of a raw ArgumentNullException.
    /// </summary>
    protected override SclTypeParamClause BuildImpl() {
        if (Origin != null)
        {
            return Origin.Copy(variantTypeSeqBuilder?.Build() ?? variantTypeSeq, CopyTrackerToken);
        }
        try {
            return SclEmit.Instance.TypeParamClause(variantTypeSeqBuilder?.Build() ?? variantTypeSeq, Comments);
        } catch (System.ArgumentNullException ex) {
            throw GetMissingMemberException(ex);
        }
    }
}
/// <summary>
/// A null argument keeps the current sequence, so calling Copy() with no arguments yields a new
/// node with the same three members.
/// </summary>
[ExcludeFromCodeCoverage]
public SclTypeParamClause Copy(Sequence<SclVariantTypeParam,SclComma> variantTypeSeq = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
{
    var result = SclEmit.Instance.CreateTypeParamClause(Lbracket, variantTypeSeq ?? VariantTypeSeq, Rbracket);
    TrackCopy(result, trackerTokenSource);
    return result;
}
/// <summary>
/// Applies the replacer context to each child and builds a new clause from the results, leaving
/// this node unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
{
    return SclEmit.Instance.CreateTypeParamClause((ctx).Apply(Lbracket), (ctx).Apply(VariantTypeSeq), (ctx).Apply(Rbracket));
}
}
