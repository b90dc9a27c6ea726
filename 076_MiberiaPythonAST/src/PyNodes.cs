/*
 * Defines two immutable syntax-tree node types for Python code: a type-comment suffix with one
 * optional child, and an if statement with keyword, condition, colon, body and an optional else.
 * Each node exposes its children by index through GetSlot, rebuilds itself through PyEmit.Instance
 * in Copy and Replace, and is written and read back by a nested Serializer that keeps the same
 * child order. A nested Builder holds editable children, each either a ready value or a child
 * builder. Its BuildImpl either copies the origin node with changes or creates a new node through
 * PyEmit, turning a missing required child into a missing-member error. Error nodes that carry
 * only a location or raw text are made through a NodeFactory, created on first use.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	#region Nodes
	public class PyTypeCommentSuffixSingle: PyTypeCommentSuffix
	{
		/// <summary>
		/// Optional child, so a node without a type comment is still valid; it is the only slot,
		/// index 0.
		/// </summary>
		public readonly Option<PyTypeComment> TypeComment;

		public const string NodeName = "TypeCommentSuffixSingle";

		private static NodeFactory factory;
		/// <summary>
		/// Identifies this node type in serialized data; the Serializer returns it as its Key, so
		/// two node types must not share a value.
		/// </summary>
		private const long uniqueKey = 637828512963752282L;


		/// <summary>
		/// There are no required members here, so nullName stays null and the check always returns
		/// true; it exists so the constructors keep the same validate-then-chain shape as other
		/// nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation()
		{
		
			String nullName = null;
			if(nullName != null)
				throw new ArgumentNullException(nullName,"PyTypeCommentSuffixSingle must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// The ternary runs validation inside the constructor initializer, before the chained
		/// constructor stores anything; the trailing 0 picks the protected overload that does the
		/// storing.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyTypeCommentSuffixSingle(Option<PyTypeComment> typeComment) : this(MemberValidation() ? typeComment : default, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyTypeCommentSuffixSingle(Option<PyTypeComment> typeComment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? typeComment : default) { }

		/// <summary>
		/// The unused int parameter only keeps this signature apart from the internal, validating
		/// constructor with the same member types; callers such as the Serializer use it to skip
		/// validation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffixSingle(Option<PyTypeComment> typeComment,
			int __filler)
			: base(0)
		{
			this.TypeComment = typeComment;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffixSingle(ref LocationInfo locationInfo,
			Option<PyTypeComment> typeComment)
			: base(ref locationInfo, false)
		{
			this.TypeComment = typeComment;
		}

		/// <summary>
		/// Builds a node with no members set, flagged as an error only when isError is true; the
		/// ref-location constructor below passes true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffixSingle(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text atoms, used by NodeFactory when input could not be parsed
		/// into this shape.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyTypeCommentSuffixSingle(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyTypeCommentSuffixSingle(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffixSingle(PlainAtom node)
			: base(node)
		{
		}
	

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.TypeCommentSuffixSingle; } }

        /// <summary>
        /// Index 0 maps to the optional TypeComment and lets the Option fill the slot; any other
        /// index throws, matching SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			
			switch (index)
			{

            case 0:
			 return TypeComment.Fill(ref slot);
			
		
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PyTypeCommentSuffixSingle, PyTypeCommentSuffixSingle.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// The argument is a nullable Option: leaving it at default keeps the current TypeComment,
		/// while any supplied Option is used as given, even one without a value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PyTypeCommentSuffixSingle Copy(Option<PyTypeComment>? typeComment = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyTypeCommentSuffixSingle node = PyEmit.Instance.CreateTypeCommentSuffixSingle(typeComment.HasValue ? typeComment.Value : TypeComment);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Passes the child through the replacer context and builds a new node from the result
		/// instead of changing this one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateTypeCommentSuffixSingle(ctx.Apply<PyTypeComment>(TypeComment));
		}

		/// <summary>
		/// Supplies error nodes and builders to generic code that only knows the Factory base type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<PyTypeCommentSuffixSingle, PyTypeCommentSuffixSingle.Builder>
		{
			protected override PyTypeCommentSuffixSingle CreateErrorNode(ref LocationInfo location)
			{
				return new PyTypeCommentSuffixSingle(ref location);
			}

			protected override PyTypeCommentSuffixSingle CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyTypeCommentSuffixSingle(text);
			}

			public override Builder CreateBuilder(PyTypeCommentSuffixSingle node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as a serializer delegate so a composition container can discover it; the write
		/// order in WriteChildren and the read order in CreateObject must stay identical.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTypeCommentSuffixSingle>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyTypeCommentSuffixSingle node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				
				node.TypeComment.Serialize(ctx);
			}

			protected override PyTypeCommentSuffixSingle CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				
				// Reads the Option written by WriteChildren and builds the node through the
				// non-validating constructor.
				var typeComment = Zenletia.Common.AST.Option<PyTypeComment>.Read(ctx) ;
				PyTypeCommentSuffixSingle node = new PyTypeCommentSuffixSingle(typeComment,0);
				return node;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyTypeCommentSuffixSingle>
		{
			Member<PyTypeComment> typeComment;

			/// <summary>
			/// Starting from an origin copies its child into the builder only when the Option holds
			/// a value, leaving the member empty otherwise.
			/// </summary>
			public Builder(PyTypeCommentSuffixSingle origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					if (origin.TypeComment.HasValue) this.typeComment.Value = origin.TypeComment.Value;

				}
			}

			public override int TypeId {
				get { return PyConstants.TypeCommentSuffixSingle; }
			}

			public PyTypeComment TypeComment {
				get { return typeComment.Value; }
				set { this.typeComment.SetValue(value, this); }
			}
			/// <summary>
			/// Returns a typed child builder for the slot through the supplied factory, so the
			/// child can be edited before this node is built.
			/// </summary>
			public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyTypeComment where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref typeComment);
			}

			public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTypeComment
			{
				this.typeComment.SetBuilder(builder, this);
			}
			/// <summary>
			/// The accessor returns a reference to the builder's own field, so the proxy reads and
			/// writes the builder's storage rather than a copy.
			/// </summary>
			public MemberProxy<PyTypeComment> GetTypeCommentSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<PyTypeComment, Builder>((builder) => ref builder.typeComment));
			}

			/// <summary>
			/// A child builder, when present, wins over a stored value; with an origin the result
			/// is a Copy, otherwise a fresh node from PyEmit.
			/// </summary>
			protected override PyTypeCommentSuffixSingle BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(
					typeComment: Option.New(this.typeComment.Builder?.Build() ?? this.typeComment.Value), trackerTokenSource: CopyTrackerToken);
				}
				else
                {
						// An ArgumentNullException from PyEmit is rethrown through
						// GetMissingMemberException, so the caller sees which member was left
						// unset.
						try {
							return PyEmit.Instance.TypeCommentSuffixSingle(
							typeComment: this.typeComment.Builder?.Build() ?? this.typeComment.Value);
							} catch ( ArgumentNullException e){ throw GetMissingMemberException(e);
						}
					}
			}
		}
	}
	/// <summary>
	/// Immutable if statement node; If, Condition, Colon and Then are required and Else is
	/// optional.
	/// </summary>
	public class PyIf2: PyStat
	{
		public readonly PyKeyword If;
		public readonly PyExpr Condition;
		public readonly PyPunctuator Colon;
		public readonly PyBlock Then;
		/// <summary>
		/// Optional else clause; Option lets an if without else be represented without a null
		/// field.
		/// </summary>
		public readonly Option<PyElse> Else;

		public const string NodeName = "If2";

		private static NodeFactory factory;
		/// <summary>
		/// Serialization key for this node type; it must differ from the other node's key.
		/// </summary>
		private const long uniqueKey = 637835636382445890L;


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyIf2(PyKeyword @if,
			PyExpr condition,
			PyPunctuator colon,
			PyBlock then,
			Option<PyElse> @else)
			: this(MemberValidation(@if, condition, colon, then)? @if: null,
			condition,
			colon,
			then,
			@else,
			0)
		{
		}

		/// <summary>
		/// Checks required members in declaration order and reports the first null one. For
		/// example, with both condition and then null, nullName becomes "Condition" and the
		/// exception names that member.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(PyKeyword @if, PyExpr condition, PyPunctuator colon, PyBlock then)
		{
		
			String nullName =
			@if == null? "If":
			condition == null? "Condition":
			colon == null? "Colon":
			then == null? "Then":
			null;
			if(nullName != null)
				throw new ArgumentNullException(nullName,"PyIf2 must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// Stores members without validation; the int parameter only separates this overload from
		/// the validating internal one and is always passed 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyIf2(PyKeyword @if,
			PyExpr condition,
			PyPunctuator colon,
			PyBlock then,
			Option<PyElse> @else,
			int __filler)
			: base(0)
		{
			this.If = @if;
			this.Condition = condition;
			this.Colon = colon;
			this.Then = then;
			this.Else = @else;
		}

		/// <summary>
		/// Same validation as the first constructor, but the node also keeps the given source
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyIf2(PyKeyword @if,
			PyExpr condition,
			PyPunctuator colon,
			PyBlock then,
			Option<PyElse> @else,
			ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@if, condition, colon, then)? @if: null,
			condition,
			colon,
			then,
			@else)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyIf2(ref LocationInfo locationInfo,
			PyKeyword @if,
			PyExpr condition,
			PyPunctuator colon,
			PyBlock then,
			Option<PyElse> @else)
			: base(ref locationInfo, false)
		{
			this.If = @if;
			this.Condition = condition;
			this.Colon = colon;
			this.Then = then;
			this.Else = @else;
		}

		/// <summary>
		/// Member-less constructors below back error nodes; their children stay unset, so slot and
		/// copy code must not rely on them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyIf2(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyIf2(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyIf2(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyIf2(PlainAtom node)
			: base(node)
		{
		}
	

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.If2; } }

        /// <summary>
        /// Slot indexes follow declaration order, 0 If through 4 Else; the same order is used by
        /// Replace and by the Serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			
			switch (index)
			{

            case 0:
			 return slot.Fill(If);
			case 1:
			 return slot.Fill(Condition);
			case 2:
			 return slot.Fill(Colon);
			case 3:
			 return slot.Fill(Then);
			case 4:
			 return Else.Fill(ref slot);
			
		
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PyIf2, PyIf2.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only Condition, Then and Else can be overridden; If and Colon are always taken from this
		/// node. A null argument keeps the existing child, and a supplied Else Option is used as
		/// given, even one without a value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PyIf2 Copy(PyExpr condition = null, PyBlock then = null, Option<PyElse>? @else = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyIf2 node = PyEmit.Instance.CreateIf2(If, condition ?? Condition, Colon, then ?? Then, @else.HasValue ? @else.Value : Else);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Every child, including keyword and colon, goes through the replacer context before a new
		/// node is emitted.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateIf2(ctx.Apply<PyKeyword>(If), ctx.Apply<PyExpr>(Condition), ctx.Apply<PyPunctuator>(Colon), ctx.Apply<PyBlock>(Then), ctx.Apply<PyElse>(Else));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<PyIf2, PyIf2.Builder>
		{
			protected override PyIf2 CreateErrorNode(ref LocationInfo location)
			{
				return new PyIf2(ref location);
			}

			protected override PyIf2 CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyIf2(text);
			}

			public override Builder CreateBuilder(PyIf2 node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported for discovery as a serializer delegate; uniqueKey tags the data as this node
		/// type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyIf2>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Required children are written directly and Else through its Option, in slot order.
			/// </summary>
			protected override void WriteChildren(PyIf2 node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				
				ctx.Write(node.If);
				ctx.Write(node.Condition);
				ctx.Write(node.Colon);
				ctx.Write(node.Then);
				node.Else.Serialize(ctx);
			}

			/// <summary>
			/// Reads back in exactly the write order and casts each value to its member type; a
			/// stream written in another order would fail at these casts.
			/// </summary>
			protected override PyIf2 CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				
				var if_ = (PyKeyword)ctx.Read();
				var condition = (PyExpr)ctx.Read();
				var colon = (PyPunctuator)ctx.Read();
				var then = (PyBlock)ctx.Read();
				var else_ = Zenletia.Common.AST.Option<PyElse>.Read(ctx) ;
				// Uses the non-validating constructor, so the node is rebuilt as it was stored.
				PyIf2 node = new PyIf2(if_,condition,colon,then,else_,0);
				return node;
			}
		}

		/// <summary>
		/// Holds only Condition, Then and Else; the keyword and colon are not editable here and
		/// come either from the origin in Copy or from PyEmit.If2.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyIf2>
		{
			Member<PyExpr> condition;
			Member<PyBlock> then;
			Member<PyElse> else_;

			/// <summary>
			/// Copies the origin's children; Else is copied only when present.
			/// </summary>
			public Builder(PyIf2 origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.condition.Value = origin.Condition;
					this.then.Value = origin.Then;
					if (origin.Else.HasValue) this.else_.Value = origin.Else.Value;

				}
			}

			public override int TypeId {
				get { return PyConstants.If2; }
			}

			public PyExpr Condition {
				get { return condition.Value; }
				// Required member, so null is rejected at assignment instead of at build time.
				set { this.condition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Condition value can't be null."), this); }
			}
			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PyExpr, TNode, TBuilder>(factory, ref condition);
			}

			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
			{
				this.condition.SetBuilder(builder, this);
			}
			public MemberProxy<PyExpr> GetConditionSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<PyExpr, Builder>((builder) => ref builder.condition));
			}
			public PyBlock Then {
				get { return then.Value; }
				set { this.then.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Then value can't be null."), this); }
			}
			public TBuilder GetThenBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PyBlock, TNode, TBuilder>(factory, ref then);
			}
			/// <summary>
			/// Shortcut that uses PyBlock.Factory, the usual factory for the then block.
			/// </summary>
			public PyBlock.Builder GetThenBuilder()
			{
				return GetThenBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
			}

			public void SetThenBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock
			{
				this.then.SetBuilder(builder, this);
			}
			public MemberProxy<PyBlock> GetThenSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<PyBlock, Builder>((builder) => ref builder.then));
			}
			/// <summary>
			/// Accepts null because the else clause is optional.
			/// </summary>
			public PyElse Else {
				get { return else_.Value; }
				set { this.else_.SetValue(value, this); }
			}
			public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyElse where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PyElse, TNode, TBuilder>(factory, ref else_);
			}
			public PyElse.Builder GetElseBuilder()
			{
				return GetElseBuilder<PyElse, PyElse.Builder>(PyElse.Factory);
			}

			public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyElse
			{
				this.else_.SetBuilder(builder, this);
			}
			public MemberProxy<PyElse> GetElseSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<PyElse, Builder>((builder) => ref builder.else_));
			}

			/// <summary>
			/// With an origin, the changes are applied through Copy, which keeps the origin's If
			/// and Colon. Without one, a new node is emitted together with the builder's comments.
			/// </summary>
			protected override PyIf2 BuildImpl()
			{
				if(Origin != null)
				{
					// Else is always wrapped in an Option here, so Copy takes the builder's else
					// value, present or not, instead of keeping the origin's.
					return Origin.Copy(
					condition: this.condition.GetValue(), 
					then: this.then.Builder?.Build() ?? this.then.Value, 
					@else: Option.New(this.else_.Builder?.Build() ?? this.else_.Value), trackerTokenSource: CopyTrackerToken);
				}
				else
                {
						// A missing Condition or Then surfaces from PyEmit as
						// ArgumentNullException and is converted to a missing-member error.
						try {
							return PyEmit.Instance.If2(
							condition: this.condition.GetValue(), 
							then: this.then.Builder?.Build() ?? this.then.Value, 
							@else: this.else_.Builder?.Build() ?? this.else_.Value,
							comments: this.Comments);
							} catch ( ArgumentNullException e){ throw GetMissingMemberException(e);
						}
					}
			}
		}
	}
	#endregion
}
