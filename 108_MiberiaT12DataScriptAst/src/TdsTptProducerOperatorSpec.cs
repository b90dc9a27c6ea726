/*
 * An immutable syntax-tree node for a parenthesized producer template spec, holding an optional
 * bracket count and an optional attribute assignment list, with the code to build, copy, rewrite
 * and serialize it. Internal constructors check the required members with MemberValidation and
 * then hand off to protected constructors that only assign fields. Error constructors create nodes
 * with no children. GetSlot exposes the five children in source order for generic tree walks.
 * Copy, Replace and the nested Builder all create new nodes through TdsEmit, and the nested
 * Serializer writes and reads the children in that same slot order.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Constants = Miberia.T12Data.Script.Ast.TdsConstants;

	/// <summary>
	/// Represents a &lt;TptProducerOperatorSpec&gt; node.
	/// </summary>
	public class TdsTptProducerOperatorSpec: TdsCompound, ITptAst
	{
		/// <summary>
		/// Lpar, TemplateSpec and Rpar are required and checked for null on the validating
		/// constructors. Instantcount and AttributeList are optional and wrapped in Option.
		/// </summary>
		public readonly TdsPunctuator Lpar;
		public readonly TdsTptProducerTemplateSpec TemplateSpec;
		public readonly Option<TdsTptBracketCount> Instantcount;
		public readonly Option<TdsTptAttributeAssignmentList> AttributeList;
		public readonly TdsPunctuator Rpar;

		public const string NodeName = "TptProducerOperatorSpec";

		/// <summary>
		/// MemberValidation runs inside the argument expression, so the null check happens before
		/// delegation. It either returns true or throws, which means lpar is always passed through.
		/// The trailing 0 selects the non-validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptProducerOperatorSpec(TdsPunctuator lpar, TdsTptProducerTemplateSpec templateSpec, Option<TdsTptBracketCount> instantcount, Option<TdsTptAttributeAssignmentList> attributeList, TdsPunctuator rpar)
		:this(MemberValidation(lpar, templateSpec, rpar)? lpar : null, templateSpec, instantcount, attributeList, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsPunctuator lpar, TdsTptProducerTemplateSpec templateSpec, TdsPunctuator rpar)
		{
			// Members are checked in the order Lpar, TemplateSpec, Rpar, and only the first null
			// one is named. For example, if both templateSpec and rpar are null, the exception
			// names "TemplateSpec".
			string nullMember = lpar == null ? "Lpar" : templateSpec == null ? "TemplateSpec" : rpar == null ? "Rpar" : null;
			if(nullMember != null) throw new ArgumentNullException(nullMember, "TdsTptProducerOperatorSpec must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns fields without validation. The int parameter exists only to give this overload a
		/// signature distinct from the validating one. Serializer.CreateObject calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptProducerOperatorSpec(TdsPunctuator lpar, TdsTptProducerTemplateSpec templateSpec, Option<TdsTptBracketCount> instantcount, Option<TdsTptAttributeAssignmentList> attributeList, TdsPunctuator rpar, int __filler)
		: base(0)
		{
			this.Lpar = lpar;
			this.TemplateSpec = templateSpec;
			this.Instantcount = instantcount;
			this.AttributeList = attributeList;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Uses the same validate-then-delegate pattern as the constructor above, but also carries
		/// source location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptProducerOperatorSpec(TdsPunctuator lpar, TdsTptProducerTemplateSpec templateSpec, Option<TdsTptBracketCount> instantcount, Option<TdsTptAttributeAssignmentList> attributeList, TdsPunctuator rpar, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(lpar, templateSpec, rpar)? lpar : null, templateSpec, instantcount, attributeList, rpar) { }

		/// <summary>
		/// Passing false marks this as a well-formed node with location, as opposed to the error
		/// constructors below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptProducerOperatorSpec(ref LocationInfo locationInfo, TdsPunctuator lpar, TdsTptProducerTemplateSpec templateSpec, Option<TdsTptBracketCount> instantcount, Option<TdsTptAttributeAssignmentList> attributeList, TdsPunctuator rpar)
		: base(ref locationInfo, false)
		{
			this.Lpar = lpar;
			this.TemplateSpec = templateSpec;
			this.Instantcount = instantcount;
			this.AttributeList = attributeList;
			this.Rpar = rpar;
		}
		/// <summary>
		/// The caller chooses the error flag, and all child fields stay null or default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptProducerOperatorSpec(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

		/// <summary>
		/// Creates an error node from raw text; the children are left unset. NodeFactory uses this
		/// for error recovery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptProducerOperatorSpec(Sequence<PlainAtom> text)
		: base(text) { }

		/// <summary>
		/// Passing true makes this an error node with a location but no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptProducerOperatorSpec(ref LocationInfo locationInfo)
		: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdsTptProducerOperatorSpec(PlainAtom node)
		: base(node) { }

		/// <summary>
		/// Builder.TypeId returns the same constant, so a builder and its nodes report the same
		/// kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptProducerOperatorSpec; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot indices follow the field order. SlotCount must stay at 5 to match, and any
			// index outside 0 to 4 throws. The optional members delegate to Option's own Fill.
			switch(index) {
				case 0: return slot.Fill(Lpar);
				case 1: return slot.Fill(TemplateSpec);
				case 2: return Instantcount.Fill(ref slot);
				case 3: return AttributeList.Fill(ref slot);
				case 4: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptProducerOperatorSpec, Builder> Factory
		{
			// The factory is created on first access and cached in the static field below.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public TdsTptProducerOperatorSpec Copy(
			TdsTptProducerTemplateSpec templateSpec = null, 
			Option<TdsTptBracketCount>? instantcount = default(Option<TdsTptBracketCount>?), 
			Option<TdsTptAttributeAssignmentList>? attributeList = default(Option<TdsTptAttributeAssignmentList>?),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Lpar and Rpar are always carried over unchanged. A null templateSpec keeps the
			// current one. An Option argument left without a value keeps the current member, while
			// a supplied Option replaces it, so passing an empty Option clears that member.
			// TrackCopy then links the copy to this node.
			TdsTptProducerOperatorSpec copy = TdsEmit.Instance.CreateTptProducerOperatorSpec(Lpar, templateSpec ?? this.TemplateSpec, instantcount.HasValue ? instantcount.Value : this.Instantcount, attributeList.HasValue ? attributeList.Value : this.AttributeList, Rpar);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including both punctuators, goes through the replacer context in slot
			// order, and the result is rebuilt through TdsEmit.
			return TdsEmit.Instance.CreateTptProducerOperatorSpec(
				ctx.Apply<TdsPunctuator>(Lpar), 
				ctx.Apply<TdsTptProducerTemplateSpec>(TemplateSpec), 
				ctx.Apply<TdsTptBracketCount>(Instantcount), 
				ctx.Apply<TdsTptAttributeAssignmentList>(AttributeList), 
				ctx.Apply<TdsPunctuator>(Rpar));
		}


		/// <summary>
		/// Supplies the generic Factory with error nodes, made from a location or from raw text,
		/// and with builders seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsTptProducerOperatorSpec, Builder> {
			protected override TdsTptProducerOperatorSpec CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptProducerOperatorSpec(ref location);
			}

			protected override TdsTptProducerOperatorSpec CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptProducerOperatorSpec(text);
			}

			public override Builder CreateBuilder(TdsTptProducerOperatorSpec node)
			{
				return new Builder(node);
			}

		}

		/// <summary>
		/// Exported as an ISerializerDelegate through MEF composition so the serialization
		/// framework can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TdsTptProducerOperatorSpec>
		{
			/// <summary>
			/// This constant key identifies this node type in serialized data.
			/// </summary>
			public override long Key
			{
				get { return TdsTptProducerOperatorSpec.uniqueKey; }
			}

			/// <summary>
			/// The write order must match the read order in CreateObject exactly, because the
			/// children are read back by position.
			/// </summary>
			protected override void WriteChildren(TdsTptProducerOperatorSpec node, SerializerContext ctx)
			{
				ctx.Write<TdsPunctuator>(node.Lpar);
				ctx.Write<TdsTptProducerTemplateSpec>(node.TemplateSpec);
				node.Instantcount.Serialize(ctx);
				node.AttributeList.Serialize(ctx);
				ctx.Write<TdsPunctuator>(node.Rpar);
			}

			protected override TdsTptProducerOperatorSpec CreateObject(SerializerContext ctx)
			{
				// Reads in the same order WriteChildren wrote. It uses the non-validating
				// constructor, so null members from the stream are not checked here.
				return new TdsTptProducerOperatorSpec((TdsPunctuator)ctx.Read(), (TdsTptProducerTemplateSpec)ctx.Read(), Option<TdsTptBracketCount>.Read(ctx), Option<TdsTptAttributeAssignmentList>.Read(ctx), (TdsPunctuator)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723739252005L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptProducerOperatorSpec>
		{
			/// <summary>
			/// Copies TemplateSpec and only the optional members that are present. The punctuators
			/// are not stored in the builder because BuildImpl gets them back from Origin through
			/// Copy.
			/// </summary>
			public Builder (TdsTptProducerOperatorSpec origin = null) : base(origin)
			{
				if(origin != null) {
					templateSpec.Value = origin.TemplateSpec;
					if(origin.Instantcount.HasValue) {
						instantcount.Value = origin.Instantcount.Value;
					}
					if(origin.AttributeList.HasValue) {
						attributeList.Value = origin.AttributeList.Value;
					}
				}
			}
			public override int TypeId { get { return TdsConstants.TptProducerOperatorSpec; } }
			private BaseBuilder.Member<TdsTptProducerTemplateSpec> templateSpec;
			public TdsTptProducerTemplateSpec TemplateSpec {
				get { return templateSpec.Value; }
				// TemplateSpec rejects null here. The setters for the optional members accept
				// null.
				set { templateSpec.SetValue(value ?? throw new ArgumentNullException("value", "TemplateSpec value can't be null."), this); }
			}
			public TBuilder GetTemplateSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsTptProducerTemplateSpec
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<TdsTptProducerTemplateSpec, TNode, TBuilder>(factory, ref templateSpec);
			}
			public void SetTemplateSpecBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsTptProducerTemplateSpec
			{
				templateSpec.SetBuilder(builder, this);
			}
			public MemberProxy<TdsTptProducerTemplateSpec> GetTemplateSpecSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's own member
				// field rather than a copy.
				return CreateMemberProxy<Builder, TdsTptProducerTemplateSpec>(this, x => ref x.templateSpec);
			}
			
			private BaseBuilder.Member<TdsTptBracketCount> instantcount;
			public TdsTptBracketCount Instantcount {
				get { return instantcount.Value; }
				set { instantcount.SetValue( value, this); }
			}
			public TBuilder GetInstantcountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsTptBracketCount
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<TdsTptBracketCount, TNode, TBuilder>(factory, ref instantcount);
			}
			/// <summary>
			/// Shortcut that uses the node type's default factory.
			/// </summary>
			public TdsTptBracketCount.Builder GetInstantcountBuilder()
			{
				return GetInstantcountBuilder<TdsTptBracketCount, TdsTptBracketCount.Builder>(TdsTptBracketCount.Factory);
			}
			public void SetInstantcountBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsTptBracketCount
			{
				instantcount.SetBuilder(builder, this);
			}
			public MemberProxy<TdsTptBracketCount> GetInstantcountSlot()
			{
				return CreateMemberProxy<Builder, TdsTptBracketCount>(this, x => ref x.instantcount);
			}
			
			private BaseBuilder.Member<TdsTptAttributeAssignmentList> attributeList;
			public TdsTptAttributeAssignmentList AttributeList {
				get { return attributeList.Value; }
				set { attributeList.SetValue( value, this); }
			}
			public TBuilder GetAttributeListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsTptAttributeAssignmentList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<TdsTptAttributeAssignmentList, TNode, TBuilder>(factory, ref attributeList);
			}
			/// <summary>
			/// Shortcut that uses the node type's default factory.
			/// </summary>
			public TdsTptAttributeAssignmentList.Builder GetAttributeListBuilder()
			{
				return GetAttributeListBuilder<TdsTptAttributeAssignmentList, TdsTptAttributeAssignmentList.Builder>(TdsTptAttributeAssignmentList.Factory);
			}
			public void SetAttributeListBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsTptAttributeAssignmentList
			{
				attributeList.SetBuilder(builder, this);
			}
			public MemberProxy<TdsTptAttributeAssignmentList> GetAttributeListSlot()
			{
				return CreateMemberProxy<Builder, TdsTptAttributeAssignmentList>(this, x => ref x.attributeList);
			}
			
			/// <summary>
			/// For each optional member, a nested builder takes precedence over a directly stored
			/// value.
			/// </summary>
			protected override TdsTptProducerOperatorSpec BuildImpl()
			{
				if(Origin != null) {
					// With an origin, Copy keeps the original punctuators and copy tracking, and
					// this path does not translate an ArgumentNullException.
					return Origin.Copy(templateSpec.GetValue(), Option.New(instantcount.Builder?.Build() ?? instantcount.Value), Option.New(attributeList.Builder?.Build() ?? attributeList.Value), CopyTrackerToken);
				} else try {
					// Without an origin, a missing required member such as an unset TemplateSpec
					// surfaces as an ArgumentNullException. GetMissingMemberException converts it
					// into the builder's missing-member error.
					return TdsEmit.Instance.TptProducerOperatorSpec(templateSpec.GetValue(), instantcount.Builder?.Build() ?? instantcount.Value, attributeList.Builder?.Build() ?? attributeList.Value, Comments);
				} catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}

	}

}
