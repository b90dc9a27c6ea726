/*
 * Defines the concrete with-statement node: an optional async marker, the with keyword, a
 * comma-separated list of with items, a colon, an optional type comment and a block. The internal
 * constructors check that the four required members are not null, and the protected ones only
 * assign. GetSlot exposes the six members in a fixed order, and the Serializer writes and reads
 * them in that same order. Copy and the Builder share a three-state convention for async: null
 * keeps the current value, true adds an async marker and false removes it. The Builder keeps
 * either a finished item sequence or a lazily created sequence builder, and a builder takes
 * priority when one exists.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Six children in slot order: Async, With, WithItem, Colon, TypeComment and Block. Async and
	/// TypeComment are Option values and may be empty.
	/// </summary>
	public class PyWithComma : PyWith
	{
		public readonly Option<PyAsync> Async;
		public readonly PyKeyword With;
		public readonly Sequence<PyWithItem, PyComma> WithItem;
		public readonly PyPunctuator Colon;
		public readonly Option<PyTypeComment> TypeComment;
		public readonly PyBlock Block;
		
		public const string NodeName = "WithComma";
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage][global::System.Diagnostics.CodeAnalysis.SuppressMessage("Simplification", "RCS1083", Justification = "Explicitly throw ArgumentNullException instead of calling to ThrowIfNull to include member name in the exception.")]
		private static bool MemberValidation(
			PyKeyword @with,
			Sequence<PyWithItem, PyComma> withItem,
			PyPunctuator colon,
			PyBlock block)
		{
			// The check order is With, WithItem, Colon, then Block, and the first null member
			// found is reported. PyWith.NodeName is "With", so a missing keyword is reported under
			// the same name as the With field.
			var member = @with is null
				? PyWith.NodeName : withItem is null
				? "WithItem" : colon is null
				? "Colon" : block is null
				? "Block" : default;

			if (member != null )
				throw new ArgumentNullException(member ?? "", "PyWithComma must not contain null members.");
			return true;
		}
		
		
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal PyWithComma(Option<PyAsync> @async, PyKeyword @with, Sequence<PyWithItem, PyComma> withItem, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock block) : this(MemberValidation(@with, withItem, colon, block) ? @async : default, @with, withItem, colon, typeComment, block, 0) { }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal PyWithComma(Option<PyAsync> @async, PyKeyword @with, Sequence<PyWithItem, PyComma> withItem, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock block, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, withItem, colon, block) ? @async : default, @with, withItem, colon, typeComment, block) { }

/// <summary>
/// The unused int parameter separates this assign-only constructor from the validating one. The
/// Serializer uses it to rebuild nodes.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyWithComma(
			Option<PyAsync> @async,
			PyKeyword @with,
			Sequence<PyWithItem, PyComma> withItem,
			PyPunctuator colon,
			Option<PyTypeComment> typeComment,
			PyBlock block,
			int __filler) : base(0)
		{
			Async = @async;
			With = @with;
			WithItem = withItem;
			Colon = colon;
			TypeComment = typeComment;
			Block = block;
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyWithComma(ref LocationInfo locationInfo,
			Option<PyAsync> @async,
			PyKeyword @with,
			Sequence<PyWithItem, PyComma> withItem,
			PyPunctuator colon,
			Option<PyTypeComment> typeComment,
			PyBlock block) : base(ref locationInfo, false)
		{
			Async = @async;
			With = @with;
			WithItem = withItem;
			Colon = colon;
			TypeComment = typeComment;
			Block = block;
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyWithComma(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected internal PyWithComma(Sequence<PlainAtom> text) : base(text)
		{
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected internal PyWithComma(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyWithComma(PlainAtom node) : base(node)
		{
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int AstType { get { return PyConstants.WithComma; } }
		
/// <summary>
/// Option and Sequence members fill the slot themselves, while single nodes go through slot.Fill.
/// Indices outside 0 to 5 throw.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot)
		{
			if( index == 0 )
				return Async.Fill(ref slot);
			else if( index == 1 )
				return slot.Fill(With);
			else if( index == 2 )
				return WithItem.Fill(ref slot);
			else if( index == 3 )
				return slot.Fill(Colon);
			else if( index == 4 )
				return TypeComment.Fill(ref slot);
			else if( index == 5 )
				return slot.Fill(Block);
			else throw new ArgumentException("Index out of bounds");
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int SlotCount { get { return 6; } }
		
		private static NodeFactory factory;
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public static Factory<PyWithComma, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] private class NodeFactory: Factory<PyWithComma, Builder>
		{
			protected override PyWithComma CreateErrorNode(ref LocationInfo location) => new PyWithComma(ref location);
			protected override PyWithComma CreateErrorNode(Sequence<PlainAtom> text) => new PyWithComma(text);
			public override Builder CreateBuilder(PyWithComma node) => new Builder(node);
		}
		
/// <summary>
/// Example for async: passing null keeps Async, true creates a new PyEmit async marker, and false
/// gives Option.Empty. For typeComment, null keeps the current value and any Option value replaces
/// it, including an empty one.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public PyWithComma Copy(
			bool? @async = default,
			Sequence<PyWithItem, PyComma> withItem = null,
			Option<PyTypeComment>? typeComment = default,
			PyBlock block = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyWithComma newNode = PyEmit.Instance.CreateWithComma(
					@async == null ? Async : @async.Value ? (Option<PyAsync>)PyEmit.Instance.Async() : Option.Empty,
					With,
					withItem ?? WithItem,
					Colon,
					typeComment == null ? TypeComment : typeComment.Value,
					block ?? Block);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
/// <summary>
/// Applies the replacer context to all six members, including the Options and the sequence, and
/// rebuilds the node through PyEmit.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Simplification", "RCS1083", Justification = "Async checks for null")]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateWithComma(
			ctx.Apply(Async),
			ctx.Apply(With),
			ctx.Apply(WithItem),
			ctx.Apply(Colon),
			ctx.Apply(TypeComment),
			ctx.Apply(Block));
		
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "RCS1158:Static member in generic type should use a type parameter", Justification = "Concrete Builder required by GenLL expectations")]
		public class Builder : CompoundBuilder<PyWithComma>
		{
			/// <summary>
			/// Uses the same three states as Copy's async parameter. It stays null unless the
			/// origin had async or the setter was called.
			/// </summary>
			private bool? @async;
			private Sequence<PyWithItem, PyComma> withItem;
			/// <summary>
			/// Made on demand by WithItemBuilder from the current withItem. At build time it takes
			/// priority over withItem.
			/// </summary>
			private SequenceBuilder<PyWithItem, PyComma> withItemBuilder;
			private BaseBuilder.Member<PyTypeComment> typeComment;
			private BaseBuilder.Member<PyBlock> block;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Signature determined by Builder convention")]
			public Builder(PyWithComma origin = default):base(origin)
			{
				if ( origin != null )
				{
					// The field becomes true only when the origin has async, and otherwise stays
					// null, meaning "keep". Building from that origin then reuses its Async as it
					// is.
					if( origin.Async.HasValue )
						this.@async = origin.Async.HasValue;
					this.withItem = origin.WithItem;
					if( origin.TypeComment.HasValue )
						this.typeComment.Value = origin.TypeComment.Value;
					this.block.Value = origin.Block;
				}
			}
			
			public override int TypeId { get { return PyConstants.WithComma; } }
			
			public bool? Async
			{
				get => this.@async;
				set
				{
					this.@async = value;
					SetModified();
				}
			}
			/// <summary>
			/// The first access wraps the current sequence in a builder. Later edits go through
			/// that builder until WithItem is assigned again.
			/// </summary>
			public SequenceBuilder<PyWithItem, PyComma> WithItemBuilder => withItemBuilder ?? (withItemBuilder = CreateSequenceBuilder(withItem));
			public Sequence<PyWithItem, PyComma> WithItem
			{
				get => this.withItem;
				// Assigning the sequence drops any sequence builder, so that BuildImpl uses the
				// new value instead of older builder edits.
				set
				{
					this.withItem = value;
					SetModified();
					this.withItemBuilder = default;
				}
			}
			/// <summary>
			/// Unlike Block, this setter accepts null, because the type comment is optional.
			/// </summary>
			public PyTypeComment TypeComment
			{
				get => this.typeComment.Value;
				set => this.typeComment.SetValue(value, this);
			}
			public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyTypeComment
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.typeComment);

			public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyTypeComment => this.typeComment.SetBuilder(builder, this);
			public MemberProxy<PyTypeComment> GetTypeCommentSlot() => CreateMemberProxy(this, x => ref x.typeComment);
			public PyBlock Block
			{
				get => this.block.Value;
				set => this.block.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Block value can't be null."), this);
			}
			public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyBlock
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.block);
			public PyBlock.Builder GetBlockBuilder() => GetBlockBuilder(PyBlock.Factory);

			public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyBlock => this.block.SetBuilder(builder, this);
			public MemberProxy<PyBlock> GetBlockSlot() => CreateMemberProxy(this, x => ref x.block);
			
			/// <summary>
			/// For each member, a child builder's result is preferred over the stored value. Errors
			/// from missing members are rethrown as the builder's missing-member exception.
			/// </summary>
			protected override PyWithComma BuildImpl()
			{
				if ( Origin != null )
					return Origin.Copy(this.@async, this.withItemBuilder?.Build() ?? this.withItem, Option.New(typeComment.Builder?.Build() ?? typeComment.Value), this.block.Builder?.Build() ?? this.block.Value, this.CopyTrackerToken);
				else
				{
					try { return PyEmit.Instance.WithComma(@async, withItemBuilder?.Build() ?? withItem, typeComment.Builder?.Build() ?? typeComment.Value, block.Builder?.Build() ?? block.Value, Comments); }
					catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
				}
			}
		}
		

		/// <summary>
		/// Serialization key that the Serializer reports through Key.
		/// </summary>
		private const long uniqueKey = 637828471636259110;
		
		[Export(typeof(ISerializerDelegate))]
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] new internal class Serializer : CompoundSerializer<PyWithComma>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The write order must match the read order in CreateObject. Options and sequences
			/// serialize themselves, and the other members go through ctx.Write.
			/// </summary>
			protected override void WriteChildren(PyWithComma node, SerializerContext ctx)
			{
				
				node.Async.Serialize(ctx);
				ctx.Write(node.With);
				node.WithItem.Serialize(ctx);
				ctx.Write(node.Colon);
				node.TypeComment.Serialize(ctx);
				ctx.Write(node.Block);
				
			}

			protected override PyWithComma CreateObject(SerializerContext ctx)
			{
				// Reads the members in the order WriteChildren wrote them and passes them to the
				// filler constructor. The required members are therefore not null-checked here.
				PyWithComma ast = new PyWithComma(Option<PyAsync>.Read(ctx), (PyKeyword) ctx.Read(), Sequence<PyWithItem, PyComma>.Read(ctx), (PyPunctuator) ctx.Read(), Option<PyTypeComment>.Read(ctx), (PyBlock) ctx.Read(), 0);
				return ast;
			}
		}
	}
}
