/*
 * Defines two Python syntax-tree node types, PyStarEtcNoDefaultStar and PyTypeCommentSuffixComma,
 * along with the empty abstract bases PyTypeComment and PyTypeCommentSuffix. Each concrete node
 * stores its children in readonly fields and checks its required children in its constructors. It
 * exposes those children to the tree machinery as numbered slots. It makes altered copies through
 * PyEmit.Instance and writes its children to the serializer in a fixed order that the matching
 * read must repeat. A nested Builder holds editable member values and produces a new node either
 * by copying an origin node or by emitting a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
	/// <summary>
	/// Node with four children: a star operator, an annotated parameter, a sequence of parameters
	/// and an optional Kwds; only the first three are null-checked.
	/// </summary>
	public class PyStarEtcNoDefaultStar : PyStarEtc
	{
		#region foreach constructor params and fields
		public readonly PyOperator Star;
		public readonly PyParamNoDefaultStarAnnotation ParamNoDefStarAnnotation;
		public readonly Sequence<PyParamMaybeDefault> ParamsMaybeDefault;
		public readonly Option<PyKwds> Kwds;
		#endregion

		#region foreach NodeName

		public const string NodeName = "StarEtcNoDefaultStar";

		#endregion


		/// <summary>
		/// Backing cache for Factory, filled on first read by the ?? assignment.
		/// </summary>
		private static Factory<PyStarEtcNoDefaultStar, PyStarEtcNoDefaultStar.Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Factory<PyStarEtcNoDefaultStar, PyStarEtcNoDefaultStar.Builder> Factory
			=> factory ?? (factory = new Factory473());
		/// <summary>
		/// Supplies the tree machinery with error nodes, built from a location or from raw text,
		/// and with builders seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class Factory473 : Factory <PyStarEtcNoDefaultStar, PyStarEtcNoDefaultStar.Builder>
		{
			protected override PyStarEtcNoDefaultStar CreateErrorNode(ref LocationInfo location)
				=> new PyStarEtcNoDefaultStar(ref location);
			protected override PyStarEtcNoDefaultStar CreateErrorNode(Sequence<PlainAtom> text)
				=> new PyStarEtcNoDefaultStar(text);
			public override PyStarEtcNoDefaultStar.Builder CreateBuilder(PyStarEtcNoDefaultStar node)
				=> new PyStarEtcNoDefaultStar.Builder(node);
		}

		/// <summary>
		/// Takes the node's name from the annotated parameter rather than from the star or the
		/// later parameters.
		/// </summary>
		public override String GetName() => ParamNoDefStarAnnotation.GetName();

		#region constructor

		/// <summary>
		/// The conditional never yields null, because MemberValidation either throws or returns
		/// true; it only runs the check inside the constructor initializer before chaining to the
		/// storing overload with filler 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal
		PyStarEtcNoDefaultStar(
			PyOperator star,
			PyParamNoDefaultStarAnnotation paramNoDefStarAnnotation,
			Sequence<PyParamMaybeDefault> paramsMaybeDefault,
			Option<PyKwds> kwds)
			: this(MemberValidation(star, paramNoDefStarAnnotation, paramsMaybeDefault) ? star : null, paramNoDefStarAnnotation, paramsMaybeDefault, kwds, 0)
		{}

		/// <summary>
		/// Checks the members in declaration order and reports only the first null one; for
		/// example, with star set and the annotation null, the ParamName is
		/// "ParamNoDefStarAnnotation". Kwds is not checked because it is an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static
		bool
		MemberValidation(
			PyOperator star,
			PyParamNoDefaultStarAnnotation paramNoDefStarAnnotation,
			Sequence<PyParamMaybeDefault> paramsMaybeDefault)
		{
			string paramName =
				  star == null ? "Star"
				: paramNoDefStarAnnotation == null ? "ParamNoDefStarAnnotation"
				: paramsMaybeDefault == null ? "ParamsMaybeDefault"
				: null;

			if(paramName != null) {
				throw new ArgumentNullException(paramName, "PyStarEtcNoDefaultStar must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores members without validation; CreateObject and the validating overload reach this
		/// constructor, and __filler exists only to give it a distinct signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		PyStarEtcNoDefaultStar(
			PyOperator star,
			PyParamNoDefaultStarAnnotation paramNoDefStarAnnotation,
			Sequence<PyParamMaybeDefault> paramsMaybeDefault,
			Option<PyKwds> kwds,
			int __filler)
			: base(0)
		{
			this.Star = star;
			this.ParamNoDefStarAnnotation = paramNoDefStarAnnotation;
			this.ParamsMaybeDefault = paramsMaybeDefault;
			this.Kwds = kwds;
		}

		/// <summary>
		/// Validating variant that also carries a source location, chaining to the protected
		/// overload that takes the location first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal
		PyStarEtcNoDefaultStar(
			PyOperator star,
			PyParamNoDefaultStarAnnotation paramNoDefStarAnnotation,
			Sequence<PyParamMaybeDefault> paramsMaybeDefault,
			Option<PyKwds> kwds,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(star, paramNoDefStarAnnotation, paramsMaybeDefault) ? star : null,
				paramNoDefStarAnnotation,
				paramsMaybeDefault,
				kwds)
		{}

		/// <summary>
		/// Stores the members and tells the base this is not an error node by passing false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		PyStarEtcNoDefaultStar(
			ref LocationInfo locationInfo,
			PyOperator star,
			PyParamNoDefaultStarAnnotation paramNoDefStarAnnotation,
			Sequence<PyParamMaybeDefault> paramsMaybeDefault,
			Option<PyKwds> kwds)
			: base(ref locationInfo, false)
		{
			this.Star = star;
			this.ParamNoDefStarAnnotation = paramNoDefStarAnnotation;
			this.ParamsMaybeDefault = paramsMaybeDefault;
			this.Kwds = kwds;
		}

		/// <summary>
		/// Leaves every child field at its default, so only the base's location and error flag are
		/// set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		PyStarEtcNoDefaultStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}

		/// <summary>
		/// Error node built from raw text; Factory473 uses it, and its child fields stay unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyStarEtcNoDefaultStar(Sequence<PlainAtom> text) : base(text)
		{}
		/// <summary>
		/// Error node at a location, with the error flag passed as true; Factory473 uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyStarEtcNoDefaultStar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected PyStarEtcNoDefaultStar(PlainAtom node) : base(node)
		{}

		#endregion

		#region class implementation

		/// <summary>
		/// Type id for the tree machinery; it matches Builder.TypeId, so nodes and builders agree
		/// on the kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.StarEtcNoDefaultStar;

        /// <summary>
        /// Slots follow constructor and serialization order: 0 Star, 1 annotation, 2 sequence, 3
        /// Kwds. The sequence and the Option fill the slot themselves, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Star);
                case 1:
                    return slot.Fill((ICompound)ParamNoDefStarAnnotation);
                case 2:
                    return ParamsMaybeDefault.Fill(ref slot);
                case 3:
                    return Kwds.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

		/// <summary>
		/// Must equal the number of cases that GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		#endregion

		#region Copy
		/// <summary>
		/// Star always comes from this node. A null annotation or sequence keeps the current one.
		/// Kwds is a nullable Option, so an explicitly passed Option replaces Kwds, while omitting
		/// the argument keeps it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyStarEtcNoDefaultStar Copy(PyParamNoDefaultStarAnnotation paramNoDefStarAnnotation = default(PyParamNoDefaultStarAnnotation), Sequence<PyParamMaybeDefault> paramsMaybeDefault = default(Sequence<PyParamMaybeDefault>), Option<PyKwds>? kwds = default(Option<PyKwds>?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PyEmit.Instance.CreateStarEtcNoDefaultStar(Star, paramNoDefStarAnnotation ?? ParamNoDefStarAnnotation, paramsMaybeDefault ?? ParamsMaybeDefault, kwds.HasValue ? kwds.Value : Kwds);
			// Hands the new node and the optional token source to TrackCopy before returning it.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Unlike Copy, every child, including Star, is passed through the replacer context before
		/// the node is re-emitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> PyEmit.Instance.CreateStarEtcNoDefaultStar(ctx.Apply(Star), ctx.Apply(ParamNoDefStarAnnotation), ctx.Apply(ParamsMaybeDefault), ctx.Apply(Kwds));

		#endregion

			#region serialization infraestructure

		/// <summary>
		/// Exported as ISerializerDelegate so that composition can find it; Key tells the reader
		/// which serializer owns a record.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyStarEtcNoDefaultStar>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Write order is Star, annotation, sequence, Kwds; CreateObject reads in exactly this
			/// order, so the two must change together.
			/// </summary>
			protected override void WriteChildren(PyStarEtcNoDefaultStar node, SerializerContext ctx)
			{
				ctx.Write(node.Star);
				ctx.Write(node.ParamNoDefStarAnnotation);
                node.ParamsMaybeDefault.Serialize(ctx);
                node.Kwds.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized nodes skip the null checks.
			/// </summary>
			protected override PyStarEtcNoDefaultStar CreateObject(SerializerContext ctx)
				=> new PyStarEtcNoDefaultStar((PyOperator)(ctx.Read()), (PyParamNoDefaultStarAnnotation)(ctx.Read()), Sequence<PyParamMaybeDefault>.Read(ctx), Option<PyKwds>.Read(ctx), 0);
		}
			#endregion

			private const long uniqueKey = 638368507700795300L;

		#region builder
		/// <summary>
		/// Editable holder for the annotation, the sequence and Kwds; it has no member for Star, so
		/// Star is kept only when building from an origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyStarEtcNoDefaultStar>
		{
			private BaseBuilder.Member<PyParamNoDefaultStarAnnotation> paramNoDefStarAnnotation;
			private Sequence<PyParamMaybeDefault> paramsMaybeDefault;
			private SequenceBuilder<PyParamMaybeDefault> paramsMaybeDefaultBuilder;
			private BaseBuilder.Member<PyKwds> kwds;
			/// <summary>
			/// With no origin, every member stays unset; Kwds is copied only when the origin has
			/// one.
			/// </summary>
			public Builder(PyStarEtcNoDefaultStar origin = null) : base(origin)
			{
				if(origin == null) return;
				this.paramNoDefStarAnnotation.Value = origin.ParamNoDefStarAnnotation;
				this.paramsMaybeDefault = origin.ParamsMaybeDefault;
				if(origin.Kwds.HasValue) this.kwds.Value = origin.Kwds.Value;
			}

			public override int TypeId => PyConstants.StarEtcNoDefaultStar;

			public PyParamNoDefaultStarAnnotation ParamNoDefStarAnnotation
			{
				get { return paramNoDefStarAnnotation.Value;}
				// Null is rejected here, unlike the Kwds setter, which passes any value on.
				set { paramNoDefStarAnnotation.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ParamNoDefStarAnnotation value can't be null."), this); }
			}

			/// <summary>
			/// Returns a nested builder for the annotation, created through the given factory and
			/// tied to this builder's member.
			/// </summary>
			public TBuilder GetParamNoDefStarAnnotationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyParamNoDefaultStarAnnotation
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref paramNoDefStarAnnotation);

			public void SetParamNoDefStarAnnotationBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyParamNoDefaultStarAnnotation
				=> paramNoDefStarAnnotation.SetBuilder(builder, this);

			/// <summary>
			/// The accessor is static and created once, so every Builder instance shares it.
			/// </summary>
			public MemberProxy<PyParamNoDefaultStarAnnotation> GetParamNoDefStarAnnotationSlot()
				=> CreateMemberProxy(this, acsr ?? (acsr = new MemberAccessor<PyParamNoDefaultStarAnnotation, Builder>(_ => ref _.paramNoDefStarAnnotation)));

			/// <summary>
			/// Created on first use from the current sequence; once it exists, BuildImpl builds
			/// from it instead of the plain sequence.
			/// </summary>
			public SequenceBuilder<PyParamMaybeDefault> ParamsMaybeDefaultBuilder =>
				paramsMaybeDefaultBuilder ?? (paramsMaybeDefaultBuilder = CreateSequenceBuilder(paramsMaybeDefault));

			public Sequence<PyParamMaybeDefault> ParamsMaybeDefault
			{
				get { return paramsMaybeDefault;}
				// Replacing the sequence marks the builder modified and drops any sequence
				// builder, so the next build uses this value.
				set
				{
					paramsMaybeDefault = value;
					SetModified();
					paramsMaybeDefaultBuilder = null;
				}
			}

			public PyKwds Kwds
			{
				get { return kwds.Value;}
				set { kwds.SetValue(value, this); }
			}

			public TBuilder GetKwdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyKwds
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref kwds);

			public void SetKwdsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyKwds
				=> kwds.SetBuilder(builder, this);

			public MemberProxy<PyKwds> GetKwdsSlot()
				=> CreateMemberProxy(this, acsrKwds ?? (acsrKwds = new MemberAccessor<PyKwds, Builder>(_ => ref _.kwds)));

			/// <summary>
			/// With an origin, Copy keeps the origin's Star and applies the edited members;
			/// otherwise PyEmit builds a new node with the collected Comments. A nested builder
			/// wins over a stored value for both the sequence and Kwds.
			/// </summary>
			protected override PyStarEtcNoDefaultStar BuildImpl()
			{
				if(Origin != null) return Origin.Copy(paramNoDefStarAnnotation.GetValue(), paramsMaybeDefaultBuilder != null ? paramsMaybeDefaultBuilder.Build() : paramsMaybeDefault, kwds.Builder != null ? kwds.Builder.Build() : kwds.Value, CopyTrackerToken);
				try
				{
					return PyEmit.Instance.StarEtcNoDefaultStar(paramNoDefStarAnnotation.GetValue(), paramsMaybeDefaultBuilder != null ? paramsMaybeDefaultBuilder.Build() : paramsMaybeDefault, kwds.Builder != null ? kwds.Builder.Build() : kwds.Value, Comments);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

			/// <summary>
			/// Lazily filled accessor caches used by the slot methods.
			/// </summary>
			private static BaseBuilder.MemberAccessor<PyParamNoDefaultStarAnnotation, Builder> acsr;
			private static BaseBuilder.MemberAccessor<PyKwds, Builder> acsrKwds;
		}
		#endregion
	}

	/// <summary>
	/// Empty abstract base for type-comment nodes; concrete subclasses supply the children.
	/// </summary>
	public abstract class PyTypeComment : PyCompound
	{


		public const string NodeName = "TypeComment";

		#region constructor

		/// <summary>
		/// Base for normal nodes; the filler only separates this signature from the others.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		PyTypeComment(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyTypeComment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected PyTypeComment(Sequence<PlainAtom> text) : base(text)
		{}
		[ExcludeFromCodeCoverage]
		protected PyTypeComment(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected PyTypeComment(PlainAtom node) : base(node)
		{}

		#endregion

	}

	/// <summary>
	/// Empty abstract base for type-comment suffix nodes; it offers the same constructor set as
	/// PyTypeComment.
	/// </summary>
	public abstract class PyTypeCommentSuffix : PyCompound
	{


		public const string NodeName = "TypeCommentSuffix";

		#region constructor

		[ExcludeFromCodeCoverage]
		protected
		PyTypeCommentSuffix(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffix(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffix(Sequence<PlainAtom> text) : base(text)
		{}
		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffix(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffix(PlainAtom node) : base(node)
		{}

		#endregion

	}

	/// <summary>
	/// Suffix node made of a required comma and an optional type comment.
	/// </summary>
	public class PyTypeCommentSuffixComma : PyTypeCommentSuffix
	{
		#region foreach constructor params and fields
		/// <summary>
		/// Comma is checked for null by the validating constructors; TypeComment may be empty.
		/// </summary>
		public readonly PyPunctuator Comma;
		public readonly Option<PyTypeComment> TypeComment;
		#endregion

		#region foreach NodeName

		public const string NodeName = "TypeCommentSuffixComma";

		#endregion


		/// <summary>
		/// Factory cache, filled on first read as with the other node.
		/// </summary>
		private static Factory<PyTypeCommentSuffixComma, PyTypeCommentSuffixComma.Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Factory<PyTypeCommentSuffixComma, PyTypeCommentSuffixComma.Builder> Factory
			=> factory ?? (factory = new Factory474());
		[ExcludeFromCodeCoverage]
		private class Factory474 : Factory <PyTypeCommentSuffixComma, PyTypeCommentSuffixComma.Builder>
		{
			protected override PyTypeCommentSuffixComma CreateErrorNode(ref LocationInfo location)
				=> new PyTypeCommentSuffixComma(ref location);
			protected override PyTypeCommentSuffixComma CreateErrorNode(Sequence<PlainAtom> text)
				=> new PyTypeCommentSuffixComma(text);
			public override PyTypeCommentSuffixComma.Builder CreateBuilder(PyTypeCommentSuffixComma node)
				=> new PyTypeCommentSuffixComma.Builder(node);
		}

		/// <summary>
		/// Gives null when the Option's Value is null, instead of throwing.
		/// </summary>
		public override String GetName() => TypeComment.Value?.GetName();

		#region constructor

		/// <summary>
		/// Runs MemberValidation inside the initializer, then stores the members through the filler
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal
		PyTypeCommentSuffixComma(
			PyPunctuator comma,
			Option<PyTypeComment> typeComment)
			: this(MemberValidation(comma) ? comma : null, typeComment, 0)
		{}

		/// <summary>
		/// Only the comma can be null-checked here, because the type comment is an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static
		bool
		MemberValidation(
			PyPunctuator comma)
		{
			string paramName =
				  comma == null ? "Comma"
				: null;

			if(paramName != null) {
				throw new ArgumentNullException(paramName, "PyTypeCommentSuffixComma must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Unvalidated store, used by CreateObject and by the validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		PyTypeCommentSuffixComma(
			PyPunctuator comma,
			Option<PyTypeComment> typeComment,
			int __filler)
			: base(0)
		{
			this.Comma = comma;
			this.TypeComment = typeComment;
		}

		[ExcludeFromCodeCoverage]
		internal
		PyTypeCommentSuffixComma(
			PyPunctuator comma,
			Option<PyTypeComment> typeComment,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(comma) ? comma : null,
				typeComment)
		{}

		/// <summary>
		/// Location-carrying store, which marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		PyTypeCommentSuffixComma(
			ref LocationInfo locationInfo,
			PyPunctuator comma,
			Option<PyTypeComment> typeComment)
			: base(ref locationInfo, false)
		{
			this.Comma = comma;
			this.TypeComment = typeComment;
		}

		[ExcludeFromCodeCoverage]
		protected
		PyTypeCommentSuffixComma(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal PyTypeCommentSuffixComma(Sequence<PlainAtom> text) : base(text)
		{}
		[ExcludeFromCodeCoverage]
		protected internal PyTypeCommentSuffixComma(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffixComma(PlainAtom node) : base(node)
		{}

		#endregion

		#region class implementation

		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.TypeCommentSuffixComma;

        /// <summary>
        /// Slot 0 is the comma and slot 1 is the optional type comment; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Comma);
                case 1:
                    return TypeComment.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		#endregion

		#region Copy
		/// <summary>
		/// The comma always comes from this node; an explicitly passed Option replaces TypeComment,
		/// and omitting the argument keeps it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyTypeCommentSuffixComma Copy(Option<PyTypeComment>? typeComment = default(Option<PyTypeComment>?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PyEmit.Instance.CreateTypeCommentSuffixComma(Comma, typeComment.HasValue ? typeComment.Value : TypeComment);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Both children go through the replacer context, the comma included.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> PyEmit.Instance.CreateTypeCommentSuffixComma(ctx.Apply(Comma), ctx.Apply(TypeComment));

		#endregion

			#region serialization infraestructure

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTypeCommentSuffixComma>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Comma first, then the Option, matching the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(PyTypeCommentSuffixComma node, SerializerContext ctx)
			{
				ctx.Write(node.Comma);
                node.TypeComment.Serialize(ctx);
			}

			/// <summary>
			/// Deserialized nodes use the filler constructor, so no null check runs.
			/// </summary>
			protected override PyTypeCommentSuffixComma CreateObject(SerializerContext ctx)
				=> new PyTypeCommentSuffixComma((PyPunctuator)(ctx.Read()), Option<PyTypeComment>.Read(ctx), 0);
		}
			#endregion

			private const long uniqueKey = 638309936253343330L;

		#region builder
		/// <summary>
		/// Holds only the type comment; a node built without an origin gets its comma from PyEmit,
		/// not from this builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyTypeCommentSuffixComma>
		{
			private BaseBuilder.Member<PyTypeComment> typeComment;
			/// <summary>
			/// The type comment is copied from the origin only when it is present.
			/// </summary>
			public Builder(PyTypeCommentSuffixComma origin = null) : base(origin)
			{
				if(origin == null) return;
				if(origin.TypeComment.HasValue) this.typeComment.Value = origin.TypeComment.Value;
			}

			public override int TypeId => PyConstants.TypeCommentSuffixComma;

			public PyTypeComment TypeComment
			{
				get { return typeComment.Value;}
				set { typeComment.SetValue(value, this); }
			}

			public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyTypeComment
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref typeComment);

			public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyTypeComment
				=> typeComment.SetBuilder(builder, this);

			public MemberProxy<PyTypeComment> GetTypeCommentSlot()
				=> CreateMemberProxy(this, acsr ?? (acsr = new MemberAccessor<PyTypeComment, Builder>(_ => ref _.typeComment)));

			/// <summary>
			/// With an origin, Copy keeps its comma; otherwise PyEmit builds the node with
			/// Comments. A nested builder is built in preference to the stored value.
			/// </summary>
			protected override PyTypeCommentSuffixComma BuildImpl()
			{
				if(Origin != null) return Origin.Copy(typeComment.Builder != null ? typeComment.Builder.Build() : typeComment.Value, CopyTrackerToken);
				try
				{
					return PyEmit.Instance.TypeCommentSuffixComma(typeComment.Builder != null ? typeComment.Builder.Build() : typeComment.Value, Comments);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

			private static BaseBuilder.MemberAccessor<PyTypeComment, Builder> acsr;
		}
		#endregion
	}
}
