/*
 * Defines the syntax-tree node for a top-level 'packaging' statement, which holds exactly one
 * SclPackaging child. Constructors either validate that child or, when used by the serializer,
 * skip the check; error constructors build placeholder nodes from a location or raw text. GetSlot
 * and SlotCount expose the child to generic tree walkers. Copy, Replace and the nested Builder
 * produce new nodes through SclEmit.Instance rather than changing this one. The Serializer writes
 * and reads the child in the same order, keyed by a fixed number.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using System;
    using System.IO;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    
    /// <summary>
    /// 'packaging'
    /// {Directory}/Snowflake.SnowConvert.Scala/Generated/TopStatPackaging/SclTopStatPackaging.cs
    /// </summary>
    public class SclTopStatPackaging : SclTopStat
    {
	    public const string NodeName = "TopStatPackaging";
	    /// <summary>
	    /// Set once by a constructor and never reassigned; slots, copy, replace and the serializer
	    /// all read it.
	    /// </summary>
	    public readonly SclPackaging Packaging;

	    /// <summary>
	    /// Public entry for checked construction: MemberValidation throws before anything is stored
	    /// if packaging is null, otherwise control passes to the filler overload.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal SclTopStatPackaging(
			SclPackaging packaging) 
		    : this(MemberValidation(packaging) ? packaging : null, 0)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    private static Boolean MemberValidation(
			SclPackaging packaging)
	    {
		    // A null argument throws ArgumentNullException with the parameter name "Packaging", so
		    // callers can see which member was missing.
		    var nullMember = packaging == null ? "Packaging" : null;
		    if (nullMember != null)
			    throw new ArgumentNullException(nullMember, "SclTopStatPackaging must not contain null members.");
		    return true;
	    }
	
	    /// <summary>
	    /// The unused Int32 only separates this signature from the checked one; the serializer
	    /// calls it directly, so values read back are not validated again.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected SclTopStatPackaging(
			SclPackaging packaging,
			Int32 __filler) : base(0)
	    {
		    this.Packaging = packaging;
	    }

	    /// <summary>
	    /// Same null check as the location-free constructor, then chains to the overload that
	    /// records the source location and marks the node as not an error.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal SclTopStatPackaging(
			SclPackaging packaging,
		    ref LocationInfo locationInfo)
		    : this(ref locationInfo, MemberValidation(packaging) ? packaging : null)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected SclTopStatPackaging(
			ref LocationInfo locationInfo,
			SclPackaging packaging) : base(ref locationInfo, false)
	    {
		    this.Packaging = packaging;
	    }

	    /// <summary>
	    /// Lets subclasses choose the error flag; unlike the other constructors, it leaves
	    /// Packaging null.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected SclTopStatPackaging(
			ref LocationInfo locationInfo,
			Boolean isError) : base(ref locationInfo, isError)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected internal SclTopStatPackaging(
			Sequence<PlainAtom> text) : base(text)
	    {
		
	    }

	    /// <summary>
	    /// Error placeholder: passes true as the error flag and leaves Packaging null; Factory78
	    /// uses it for nodes built from a location.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected internal SclTopStatPackaging(
			ref LocationInfo locationInfo) : base(ref locationInfo, true)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected SclTopStatPackaging(
			PlainAtom node) : base(node)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected override Int32 AstType => SclConstants.TopStatPackaging;

	    /// <summary>
	    /// Index 0 is the only valid slot and returns the packaging child; any other index throws,
	    /// which matches SlotCount of 1.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override Int32 GetSlot(Int32 index, ref Slot slot)
	    {
		    switch (index) 
		    {
			    case 0: 
				    return slot.Fill(this.Packaging);
			    default:
				    throw new ArgumentException("Index out of bounds");
		    }
	    }

	    [ExcludeFromCodeCoverage]
	    protected override Int32 SlotCount => 1;

	    /// <summary>
	    /// Created on the first read of Factory and reused by every later read.
	    /// </summary>
	    private static Factory78 factory;
	    [ExcludeFromCodeCoverage]
	    public static Factory<SclTopStatPackaging, SclTopStatPackaging.Builder> Factory => SclTopStatPackaging.factory ?? 
		    (SclTopStatPackaging.factory = new Factory78());

	    /// <summary>
	    /// Does not accept a replacement packaging; instead it copies the current child, forwarding
	    /// qualId, topStatSeq and the tracker source, and wraps that copy in a new node.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    public SclTopStatPackaging Copy(SclQualId qualId = null, SclTopStatSeq topStatSeq = null, ICopyTrackerTokenSource trackerTokenSource = null)
	    {
		    var result = SclEmit.Instance.CreateTopStatPackaging(this.Packaging.Copy(qualId, topStatSeq, trackerTokenSource));
		    // Links the new node to this one through the tracker source given by the caller.
		    this.TrackCopy(result, trackerTokenSource);
		    return result;
	    }

	    [ExcludeFromCodeCoverage]
	    protected override Compound Replace(ReplacerContext ctx)
	    {
		    // Runs the replacer over the single child, then wraps the result in a fresh node; this
		    // node is left as it was.
		    return SclEmit.Instance.CreateTopStatPackaging(ctx.Apply(this.Packaging));
	    }

	    [ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
	    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclTopStatPackaging>
	    {
		    public override Int64 Key => SclTopStatPackaging.uniqueKey;
		    protected override void WriteChildren(SclTopStatPackaging node, SerializerContext ctx)
		    {
			    ctx.Write(node.Packaging);
		    }
		    protected override SclTopStatPackaging CreateObject(SerializerContext ctx)
		    {
			    // Reads exactly what WriteChildren wrote, so the cast holds only while both
			    // methods keep the same child and order.
			    var packaging = (SclPackaging)ctx.Read();
			    return new SclTopStatPackaging(
				    packaging, 
				    0);
		    }
	    }

	    /// <summary>
	    /// Serializer key that tells this node type apart from others in a stream; it must stay
	    /// constant for data that is already stored to read back.
	    /// </summary>
	    private const Int64 uniqueKey = 637650567911565105L;

	    [ExcludeFromCodeCoverage]
	    private class Factory78 : Factory<SclTopStatPackaging, SclTopStatPackaging.Builder>
	    {
		    /// <summary>
		    /// Both overloads return placeholder nodes through the error constructors, with
		    /// Packaging left null.
		    /// </summary>
		    protected override SclTopStatPackaging CreateErrorNode(ref LocationInfo location)
		    {
			    return new SclTopStatPackaging(ref location);
		    }

		    protected override SclTopStatPackaging CreateErrorNode(Sequence<PlainAtom> text)
		    {
			    return new SclTopStatPackaging(text);
		    }

		    public override Builder CreateBuilder(SclTopStatPackaging node)
		    {
			    return new Builder(node);
		    }
	    }

	    [ExcludeFromCodeCoverage]
	    public class Builder : CompoundBuilder<SclTopStatPackaging>
	    {
		    public Builder(SclTopStatPackaging origin = null) : base(origin)
		    {
			    // A builder without an origin starts with no packaging set, so Build fails until
			    // one is supplied.
			    if (origin == null) 
				    return;
			    this.packaging.Value = origin.Packaging;
		    }

		    public override Int32 TypeId => SclConstants.TopStatPackaging;

		    private Zenletia.Common.AST.BaseBuilder.Member<SclPackaging> packaging;
		    public SclPackaging Packaging
		    {
			    get => this.packaging.Value;
			    // Null is rejected here, so the only way to clear the child is to start a new
			    // builder.
			    set => this.packaging.SetValue(value ?? 
				    throw new ArgumentNullException(nameof(value), "Packaging value can't be null."), this);
		    }

		    public TBuilder GetPackagingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
			    where TNode : SclPackaging
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
		    {
			    return this.GetBuilder(factory, ref this.packaging);
		    }

		    public SclPackaging.Builder GetPackagingBuilder()
		    {
			    // Shortcut that uses SclPackaging's own factory to create a nested builder for the
			    // child.
			    return this.GetPackagingBuilder(SclPackaging.Factory);
		    }

		    public void SetPackagingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPackaging
		    {
			    this.packaging.SetBuilder(builder, this);
		    }

	
		    #region [ Member proxies ]
		    static MemberAccessor<SclPackaging, SclTopStatPackaging.Builder> packagingAccessor;
		    /// <summary>
		    /// The accessor is a static cache shared by all builders of this type; the ref lambda
		    /// lets the proxy read and write this builder's packaging member directly.
		    /// </summary>
		    public MemberProxy<SclPackaging> GetPackagingSlot()
			    => CreateMemberProxy<Builder, SclPackaging>(this,
				    Builder.packagingAccessor ?? (Builder.packagingAccessor = new MemberAccessor<SclPackaging, SclTopStatPackaging.Builder>(
					    builder => ref builder.packaging)));
		    #endregion
				
		    protected override SclTopStatPackaging BuildImpl()
		    {
			    try 
			    {
				    // A nested child builder, when present, takes priority over a stored value;
				    // unlike the other top-stat builders, this path makes a new node even when the
				    // builder came from an origin.
				    return SclEmit.Instance.TopStatPackaging(
						    packaging.Builder?.Build() ?? packaging.Value);
			    }
			    catch(ArgumentNullException exception)
			    {
				    // A missing packaging makes emission throw ArgumentNullException, which is
				    // turned into the base builder's missing-member error.
				    throw base.GetMissingMemberException(exception);
			    }
		    }
	    }
    }
}
