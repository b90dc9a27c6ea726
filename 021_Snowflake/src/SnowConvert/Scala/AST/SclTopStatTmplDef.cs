/*
 * Defines the syntax-tree node for a top-level template definition statement, which holds a
 * sequence of annotations, a sequence of modifiers and one SclTmplDef. Checked constructors reject
 * a null in any of the three; serializer and error constructors skip that check. Slots expose the
 * three members in the order annotations, modifiers, definition, and the serializer keeps that
 * same order. Copy, Replace and the nested Builder all make new nodes through SclEmit.Instance.
 * The Builder holds the two sequences as values with lazily made sequence builders and the
 * definition as a builder member; it copies from its origin when it has one.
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
    /// 'TmplDef'
    /// {Directory}/Snowflake.SnowConvert.Scala/Generated/TopStatTmplDef/SclTopStatTmplDef.cs
    /// </summary>
    public class SclTopStatTmplDef : SclTopStat
    {
	    public const string NodeName = "TopStatTmplDef";
	    /// <summary>
	    /// This member and the two below are set only by constructors; with the checked
	    /// constructors none of them is null.
	    /// </summary>
	    public readonly Sequence<SclAnnotation> Annotation;
	    public readonly Sequence<SclModifier> Modifiers;
	    public readonly SclTmplDef TmplDef;

	    /// <summary>
	    /// Delegates to the definition, so calling it on an error node, whose TmplDef is null,
	    /// would throw a NullReferenceException.
	    /// </summary>
	    public override string GetName() => TmplDef.GetName();

	    [ExcludeFromCodeCoverage]
	    internal SclTopStatTmplDef(
			Sequence<SclAnnotation> annotation,
			Sequence<SclModifier> modifiers,
			SclTmplDef tmplDef) 
		    : this(MemberValidation(annotation, modifiers, tmplDef) ? annotation : null, modifiers, tmplDef, 0)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    private static Boolean MemberValidation(
			Sequence<SclAnnotation> annotation,
			Sequence<SclModifier> modifiers,
			SclTmplDef tmplDef)
	    {
		    // Checks run in declaration order and only the first null is reported: if both
		    // modifiers and tmplDef are null, the exception names "Modifiers".
		    var nullMember = 
				    annotation == null ? "Annotation" :
				    modifiers == null ? "Modifiers" :
				    tmplDef == null ? "TmplDef" : 
			    null;
		    if (nullMember != null)
			    throw new ArgumentNullException(nullMember, "SclTopStatTmplDef must not contain null members.");
		    return true;
	    }
	
	    /// <summary>
	    /// The Int32 only tells this signature apart; the serializer uses it to build nodes without
	    /// the null check.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected SclTopStatTmplDef(
			Sequence<SclAnnotation> annotation,
			Sequence<SclModifier> modifiers,
			SclTmplDef tmplDef,
			Int32 __filler) : base(0)
	    {
		    this.Annotation = annotation;
		    this.Modifiers = modifiers;
		    this.TmplDef = tmplDef;
	    }

	    [ExcludeFromCodeCoverage]
	    internal SclTopStatTmplDef(
			Sequence<SclAnnotation> annotation,
			Sequence<SclModifier> modifiers,
			SclTmplDef tmplDef,
		    ref LocationInfo locationInfo)
		    : this(ref locationInfo, MemberValidation(annotation, modifiers, tmplDef) ? annotation : null, modifiers, tmplDef)
	    {
		
	    }

	    /// <summary>
	    /// Stores the three members along with the location and passes false as the error flag; it
	    /// is reached only after validation, through the checked location overload.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected SclTopStatTmplDef(
			ref LocationInfo locationInfo,
			Sequence<SclAnnotation> annotation,
			Sequence<SclModifier> modifiers,
			SclTmplDef tmplDef) : base(ref locationInfo, false)
	    {
		    this.Annotation = annotation;
		    this.Modifiers = modifiers;
		    this.TmplDef = tmplDef;
	    }

	    [ExcludeFromCodeCoverage]
	    protected SclTopStatTmplDef(
			ref LocationInfo locationInfo,
			Boolean isError) : base(ref locationInfo, isError)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected internal SclTopStatTmplDef(
			Sequence<PlainAtom> text) : base(text)
	    {
		
	    }

	    /// <summary>
	    /// Error placeholder for a location; every member stays null, so GetName must not be called
	    /// on it.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected internal SclTopStatTmplDef(
			ref LocationInfo locationInfo) : base(ref locationInfo, true)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected SclTopStatTmplDef(
			PlainAtom node) : base(node)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected override Int32 AstType => SclConstants.TopStatTmplDef;

	    [ExcludeFromCodeCoverage]
	    protected override Int32 GetSlot(Int32 index, ref Slot slot)
	    {
		    // Slot indexes follow declaration order: 0 annotations, 1 modifiers, 2 definition;
		    // anything else throws, which matches SlotCount of 3.
		    switch (index) 
		    {
			    case 0: 
				    return this.Annotation.Fill(ref slot);
			    case 1: 
				    return this.Modifiers.Fill(ref slot);
			    case 2: 
				    return slot.Fill(this.TmplDef);
			    default:
				    throw new ArgumentException("Index out of bounds");
		    }
	    }

	    [ExcludeFromCodeCoverage]
	    protected override Int32 SlotCount => 3;

	    /// <summary>
	    /// Created on the first read of Factory and reused by every later read.
	    /// </summary>
	    private static Factory80 factory;
	    [ExcludeFromCodeCoverage]
	    public static Factory<SclTopStatTmplDef, SclTopStatTmplDef.Builder> Factory => SclTopStatTmplDef.factory ?? 
		    (SclTopStatTmplDef.factory = new Factory80());

	    [ExcludeFromCodeCoverage]
	    public SclTopStatTmplDef Copy(Sequence<SclAnnotation> annotation = null, Sequence<SclModifier> modifiers = null, SclTmplDef tmplDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
	    {
		    // Each argument left null keeps this node's value, so Copy(modifiers: m) replaces only
		    // the modifiers and shares the other two members.
		    var result = SclEmit.Instance.CreateTopStatTmplDef(annotation ?? this.Annotation, modifiers ?? this.Modifiers, tmplDef ?? this.TmplDef);
		    this.TrackCopy(result, trackerTokenSource);
		    return result;
	    }

	    [ExcludeFromCodeCoverage]
	    protected override Compound Replace(ReplacerContext ctx)
	    {
		    // Applies the replacer to each member separately, then combines the three results in a
		    // new node.
		    return SclEmit.Instance.CreateTopStatTmplDef(ctx.Apply(this.Annotation), ctx.Apply(this.Modifiers), ctx.Apply(this.TmplDef));
	    }

	    [ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
	    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclTopStatTmplDef>
	    {
		    public override Int64 Key => SclTopStatTmplDef.uniqueKey;
		    protected override void WriteChildren(SclTopStatTmplDef node, SerializerContext ctx)
		    {
			    // The write order here (annotations, modifiers, definition) must match the read
			    // order in CreateObject, or the cast of the third item will fail.
			    node.Annotation.Serialize(ctx);
			    node.Modifiers.Serialize(ctx);
			    ctx.Write(node.TmplDef);
		    }
		    protected override SclTopStatTmplDef CreateObject(SerializerContext ctx)
		    {
			    var annotation = Sequence<SclAnnotation>.Read(ctx);
			    var modifiers = Sequence<SclModifier>.Read(ctx);
			    var tmplDef = (SclTmplDef)ctx.Read();
			    return new SclTopStatTmplDef(
				    annotation, 
				    modifiers, 
				    tmplDef, 
				    0);
		    }
	    }

	    /// <summary>
	    /// Fixed key that tells this node type apart in a serialized stream; it must stay the same
	    /// for stored data to read back.
	    /// </summary>
	    private const Int64 uniqueKey = 637638385171357845L;

	    [ExcludeFromCodeCoverage]
	    private class Factory80 : Factory<SclTopStatTmplDef, SclTopStatTmplDef.Builder>
	    {
		    /// <summary>
		    /// Both overloads return error placeholders with all three members null.
		    /// </summary>
		    protected override SclTopStatTmplDef CreateErrorNode(ref LocationInfo location)
		    {
			    return new SclTopStatTmplDef(ref location);
		    }

		    protected override SclTopStatTmplDef CreateErrorNode(Sequence<PlainAtom> text)
		    {
			    return new SclTopStatTmplDef(text);
		    }

		    public override Builder CreateBuilder(SclTopStatTmplDef node)
		    {
			    return new Builder(node);
		    }
	    }

	    [ExcludeFromCodeCoverage]
	    public class Builder : CompoundBuilder<SclTopStatTmplDef>
	    {
		    public Builder(SclTopStatTmplDef origin = null) : base(origin)
		    {
			    if (origin == null) 
				    return;
			    // The sequences are copied as values and their builders are left null; the
			    // definition goes into the builder member.
			    this.annotation = origin.Annotation;
			    this.modifiers = origin.Modifiers;
			    this.tmplDef.Value = origin.TmplDef;
		    }

		    public override Int32 TypeId => SclConstants.TopStatTmplDef;

		    private Zenletia.Common.AST.Sequence<SclAnnotation> annotation;
		    private Zenletia.Common.AST.SequenceBuilder<SclAnnotation> annotationBuilder;
		    /// <summary>
		    /// Made from the current annotation value on first access; setting Annotation later
		    /// drops it.
		    /// </summary>
		    public Zenletia.Common.AST.SequenceBuilder<SclAnnotation> AnnotationBuilder =>
			    this.annotationBuilder ?? (this.annotationBuilder = this.CreateSequenceBuilder(this.annotation));
		    public Zenletia.Common.AST.Sequence<SclAnnotation> Annotation
		    {
			    get => this.annotation;
			    set 
			    {
				    // Replaces the list, marks the builder changed and drops the cached sequence
				    // builder, so edits made through the old builder are lost.
				    this.annotation = value;
				    this.SetModified();
				    this.annotationBuilder = null;
			    }
		    }

		    private Zenletia.Common.AST.Sequence<SclModifier> modifiers;
		    private Zenletia.Common.AST.SequenceBuilder<SclModifier> modifiersBuilder;
		    public Zenletia.Common.AST.SequenceBuilder<SclModifier> ModifiersBuilder =>
			    this.modifiersBuilder ?? (this.modifiersBuilder = this.CreateSequenceBuilder(this.modifiers));
		    public Zenletia.Common.AST.Sequence<SclModifier> Modifiers
		    {
			    get => this.modifiers;
			    set 
			    {
				    // Same rule as Annotation: a new value drops the cached modifiers builder and
				    // marks the builder changed.
				    this.modifiers = value;
				    this.SetModified();
				    this.modifiersBuilder = null;
			    }
		    }

		    private Zenletia.Common.AST.BaseBuilder.Member<SclTmplDef> tmplDef;
		    public SclTmplDef TmplDef
		    {
			    get => this.tmplDef.Value;
			    // Null is rejected, so the definition can only be replaced, not cleared, through
			    // this setter.
			    set => this.tmplDef.SetValue(value ?? 
				    throw new ArgumentNullException(nameof(value), "TmplDef value can't be null."), this);
		    }

		    public TBuilder GetTmplDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
			    where TNode : SclTmplDef
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
		    {
			    // Gets or creates a nested builder for the definition through the given factory,
			    // stored in the same member as the value.
			    return this.GetBuilder(factory, ref this.tmplDef);
		    }

		    public void SetTmplDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTmplDef
		    {
			    this.tmplDef.SetBuilder(builder, this);
		    }

	
		    #region [ Member proxies ]
		    static MemberAccessor<SclTmplDef, SclTopStatTmplDef.Builder> tmplDefAccessor;
		    /// <summary>
		    /// The accessor is cached in a static field shared by all builders of this type; the
		    /// ref lambda gives the proxy direct access to tmplDef.
		    /// </summary>
		    public MemberProxy<SclTmplDef> GetTmplDefSlot()
			    => CreateMemberProxy<Builder, SclTmplDef>(this,
				    Builder.tmplDefAccessor ?? (Builder.tmplDefAccessor = new MemberAccessor<SclTmplDef, SclTopStatTmplDef.Builder>(
					    builder => ref builder.tmplDef)));
		    #endregion
				
		    protected override SclTopStatTmplDef BuildImpl()
		    {
			    // With an origin, a sequence builder's result wins over the stored list, and any
			    // null is left to Copy, which falls back to the origin's value.
			    if (base.Origin != null) 
				    return base.Origin.Copy(
					    annotationBuilder?.Build() ?? annotation, 
					    modifiersBuilder?.Build() ?? modifiers, 
					    tmplDef.GetValue(),
					    this.CopyTrackerToken );
			    try 
			    {
				    // Without an origin, the emitter takes the definition first and then the two
				    // sequences, an order different from the constructor's; a missing member ends
				    // in the catch below.
				    return SclEmit.Instance.TopStatTmplDef(
						    tmplDef.GetValue(),
						    annotationBuilder?.Build() ?? annotation, 
						    modifiersBuilder?.Build() ?? modifiers);
			    }
			    catch(ArgumentNullException exception)
			    {
				    // Turns the emitter's ArgumentNullException into the base builder's
				    // missing-member error.
				    throw base.GetMissingMemberException(exception);
			    }
		    }
	    }
    }
}
