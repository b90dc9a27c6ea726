/*
 * Defines syntax-tree nodes for Python while statements and finally clauses, plus an abstract base
 * for try statements. Each concrete node keeps its tokens and child nodes in readonly fields. It
 * exposes them to the tree framework in a fixed slot order through GetSlot and SlotCount, and its
 * nested Serializer writes and reads them in that same order. New nodes come from PyEmit, whether
 * through Copy, Replace or a Builder. The internal constructors reject null required members
 * before any field is set. A Builder starts from an optional origin node: with one it copies that
 * origin with the changed members, and without one it builds a fresh node, turning a missing
 * required member into the framework's missing-member exception.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Python.AST
{
	#nullable disable
	[SuppressMessage(null, "CS1591", Justification = "Generated code.")]
	#pragma warning disable 1591, 8669

	public class PyWhile : PyCompoundStat
	{
		public readonly PyKeyword While;
		public readonly PyNamedExpr Condition;
		public readonly PyPunctuator Colon;
		public readonly PyBlock Body;
		/// <summary>
		/// Optional else clause. It is the only member MemberValidation does not check, so a loop
		/// without else is valid.
		/// </summary>
		public readonly Option<PyElse> Else;

		/// <summary>
		/// The loop takes its name from its condition expression, so renaming or replacing
		/// Condition changes the name this node reports.
		/// </summary>
		public override string GetName()
		{
			return Condition.GetName();
		}

		#region Constructors

		[SuppressMessage(null, "CS8618", Justification = "Memory slots are null until this method calls InsertAllSlots or the overriden one in a derived class.")]
		[ExcludeFromCodeCoverage]
		internal PyWhile(PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else) : this(MemberValidation(@while, condition, colon, body) ? @while : null, condition, colon, body, @else, 0)
		{
		}

		[SuppressMessage(null, "CS8618", Justification = "Memory slots are null until this method calls InsertAllSlots or the overriden one in a derived class.")]
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body)
		{
			// Checks run in the order While, Condition, Colon, Body, and only the first null is
			// reported. A null keyword is reported under NodeName ("While") rather than a member
			// name. Example: with condition and body both null, the exception's ParamName is
			// "Condition".
			var memberName = @while is null ? NodeName : condition is null ? "Condition" : colon is null ? "Colon" : body is null ? "Body" : null;
			if (memberName is not null)
			{
				throw new ArgumentNullException(memberName, "PyWhile must not contain null members.");
			}
			return true;
		}

		[SuppressMessage(null, "CS8618", Justification = "Memory slots are null until this method calls InsertAllSlots or the overriden one in a derived class.")]
		[ExcludeFromCodeCoverage]
		protected PyWhile(PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else, int __filler) : base(0)
		{
			While = @while;
			Condition = condition;
			Colon = colon;
			Body = body;
			Else = @else;
		}

		/// <summary>
		/// Same validation as the first constructor, but carries a source location. The base
		/// receives isError false, marking a normal node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyWhile(PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@while, condition, colon, body) ? @while : null, condition, colon, body, @else)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyWhile(ref LocationInfo locationInfo, PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else) : base(ref locationInfo, false)
		{
			While = @while;
			Condition = condition;
			Colon = colon;
			Body = body;
			Else = @else;
		}

		/// <summary>
		/// Leaves every member field null. The constructors from here down only initialise base
		/// state for error or text-backed nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyWhile(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyWhile(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Passes isError true to the base. Factory438.CreateErrorNode uses this overload for nodes
		/// that failed to parse at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyWhile(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyWhile(PlainAtom node) : base(node)
		{
		}
		#endregion
		#region Structure

		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.While;

		/// <summary>
		/// Indices 0 to 4 must stay in step with SlotCount (5) and with the order WriteChildren
		/// emits. Index 4 hands the slot to the Option, which fills it from the else clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(While!),
				1 => slot.Fill(Condition!),
				2 => slot.Fill(Colon!),
				3 => slot.Fill(Body!),
				4 => Else.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds")
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;
		#endregion
		#region Factory

		/// <summary>
		/// The factory is created lazily on first access and then cached in the static field below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyWhile, PyWhile.Builder> Factory => factory ??= new Factory438();
		private static Factory438 factory;

		[ExcludeFromCodeCoverage]
		private class Factory438 : Zenletia.Common.AST.Factory<PyWhile, PyWhile.Builder>
		{
			protected override PyWhile CreateErrorNode(ref LocationInfo location)
			{
				return new PyWhile(ref location);
			}

			protected override PyWhile CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyWhile(text);
			}

			public override PyWhile.Builder CreateBuilder(PyWhile node)
			{
				return new PyWhile.Builder(node);
			}
		}
		#endregion
		#region Copy

		[ExcludeFromCodeCoverage]
		public PyWhile Copy(PyNamedExpr condition = default, PyBlock body = default, Option<PyElse>? @else = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var created_copy = PyEmit.Instance.CreateWhile(
				@while: While,
				condition: condition ?? Condition,
				colon: Colon,
				body: body ?? Body,
				@else: @else ?? Else);
			TrackCopy(created_copy, trackerTokenSource);
			return created_copy;
		}

		/// <summary>
		/// Unlike Copy, every child, tokens included, goes through ctx.Apply, so a replacer can
		/// substitute the keyword and colon too.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateWhile(
				@while: ctx.Apply(While),
				condition: ctx.Apply(Condition),
				colon: ctx.Apply(Colon),
				body: ctx.Apply(Body),
				@else: ctx.Apply(Else));
		}
		#endregion
		#region Serialization

		/// <summary>
		/// Also used as the ArgumentNullException parameter name when the while keyword is null.
		/// </summary>
		public const string NodeName = "While";
		private const long uniqueKey = 638309936253309640L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyWhile>
		{
			public override long Key => PyWhile.uniqueKey;

			/// <summary>
			/// Must mirror CreateObject's read order exactly. The else clause is written through
			/// Option.Serialize, so its presence is encoded along with it.
			/// </summary>
			protected override void WriteChildren(PyWhile node, SerializerContext ctx)
			{
				ctx.Write<PyKeyword>(node.While);
				ctx.Write<PyNamedExpr>(node.Condition);
				ctx.Write<PyPunctuator>(node.Colon);
				ctx.Write<PyBlock>(node.Body);
				node.Else.Serialize(ctx);
			}

			/// <summary>
			/// Reads are positional, so a child written out of order would fail the cast here. The
			/// node is rebuilt through the non-validating constructor.
			/// </summary>
			protected override PyWhile CreateObject(SerializerContext ctx)
			{
				var @while = (PyKeyword)ctx.Read();
				var condition = (PyNamedExpr)ctx.Read();
				var colon = (PyPunctuator)ctx.Read();
				var body = (PyBlock)ctx.Read();
				var @else = Option<PyElse>.Read(ctx);
				return new PyWhile(@while, condition, colon, body, @else, 0);
			}
		}
		#endregion
		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyWhile>
		{
			/// <summary>
			/// Seeds the editable members from origin. Else is seeded only when the origin has one.
			/// Tokens are not seeded, because BuildImpl takes them from Origin through Copy.
			/// </summary>
			public Builder(PyWhile origin = default) : base(origin)
			{
				if (origin is not null)
				{
					this.condition.Value = origin.Condition;
					this.body.Value = origin.Body;
					if (origin.Else.HasValue) { this.@else.Value = origin.Else.Value; }
				}
			}

			public override int TypeId => PyConstants.While;

			#region Condition

			private Member<PyNamedExpr> condition;

			public PyNamedExpr Condition
			{
				get => condition.Value;
				// Required member, so null is rejected here. The Else setter below accepts null.
				set => condition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Condition value can't be null."), this);
			}

			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyNamedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<PyNamedExpr, TNode, TBuilder>(factory, ref condition);
			}

			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyNamedExpr
			{
				condition.SetBuilder(builder, this);
			}

			public MemberProxy<PyNamedExpr> GetConditionSlot()
			{
				// The proxy reaches the field by ref, so writes through it change this builder's
				// member rather than a copy of it.
				return CreateMemberProxy(this, static builder => ref builder.condition);
			}
			#endregion

			#region Body

			private Member<PyBlock> body;

			public PyBlock Body
			{
				get => body.Value;
				set => body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
			}

			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref body);
			}

			/// <summary>
			/// Shortcut that uses PyBlock's own factory to obtain a nested builder for the body.
			/// </summary>
			public PyBlock.Builder GetBodyBuilder()
			{
				return GetBodyBuilder(PyBlock.Factory);
			}

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock
			{
				body.SetBuilder(builder, this);
			}

			public MemberProxy<PyBlock> GetBodySlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.body);
			}
			#endregion

			#region Else

			private Member<PyElse> @else;

			public PyElse Else
			{
				get => @else.Value;
				set => @else.SetValue(value, this);
			}

			public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyElse where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<PyElse, TNode, TBuilder>(factory, ref @else);
			}

			public PyElse.Builder GetElseBuilder()
			{
				return GetElseBuilder(PyElse.Factory);
			}

			public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyElse
			{
				@else.SetBuilder(builder, this);
			}

			public MemberProxy<PyElse> GetElseSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.@else);
			}
			#endregion

			/// <summary>
			/// With an origin, body and else prefer a nested builder's result, then an explicitly
			/// set value. Body falls back to the origin's member, and condition falls back to
			/// Origin.Condition when GetValue yields null. Without an origin, PyEmit.While creates
			/// the node and receives this builder's comments.
			/// </summary>
			protected override PyWhile BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(
						condition: condition.GetValue() ?? Origin.Condition,
						body: body.Builder?.Build() ?? body.Value ?? Origin.Body,
						@else: (Option<PyElse>)(@else.Builder?.Build() ?? @else.Value),
						trackerTokenSource: this.CopyTrackerToken);
				}
				try
				{
					return PyEmit.Instance.While(
						condition: condition.GetValue(),
						body: body.Builder?.Build() ?? body.Value,
						@else: @else.Builder?.Build() ?? @else.Value,
						comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Finally clause node with keyword, colon and block, all three required.
	/// </summary>
	public class PyFinally : PyCompound
	{
		public readonly PyKeyword Finally;
		public readonly PyPunctuator Colon;
		public readonly PyBlock Block;

		/// <summary>
		/// The clause is named after its block.
		/// </summary>
		public override string GetName()
		{
			return Block.GetName();
		}

		#region Constructors

		/// <summary>
		/// Validation runs in the argument list before any assignment, then the trailing 0 selects
		/// the protected overload that only assigns fields.
		/// </summary>
		[SuppressMessage(null, "CS8618", Justification = "Memory slots are null until this method calls InsertAllSlots or the overriden one in a derived class.")]
		[ExcludeFromCodeCoverage]
		internal PyFinally(PyKeyword @finally, PyPunctuator colon, PyBlock block) : this(MemberValidation(@finally, colon, block) ? @finally : null, colon, block, 0)
		{
		}

		[SuppressMessage(null, "CS8618", Justification = "Memory slots are null until this method calls InsertAllSlots or the overriden one in a derived class.")]
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @finally, PyPunctuator colon, PyBlock block)
		{
			// Checks run in the order Finally, Colon, Block, and only the first null is reported.
			// A null keyword is reported as "Finally".
			var memberName = @finally is null ? NodeName : colon is null ? "Colon" : block is null ? "Block" : null;
			if (memberName is not null)
			{
				throw new ArgumentNullException(memberName, "PyFinally must not contain null members.");
			}
			return true;
		}

		[SuppressMessage(null, "CS8618", Justification = "Memory slots are null until this method calls InsertAllSlots or the overriden one in a derived class.")]
		[ExcludeFromCodeCoverage]
		protected PyFinally(PyKeyword @finally, PyPunctuator colon, PyBlock block, int __filler) : base(0)
		{
			Finally = @finally;
			Colon = colon;
			Block = block;
		}

		[ExcludeFromCodeCoverage]
		internal PyFinally(PyKeyword @finally, PyPunctuator colon, PyBlock block, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@finally, colon, block) ? @finally : null, colon, block)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyFinally(ref LocationInfo locationInfo, PyKeyword @finally, PyPunctuator colon, PyBlock block) : base(ref locationInfo, false)
		{
			Finally = @finally;
			Colon = colon;
			Block = block;
		}

		[ExcludeFromCodeCoverage]
		protected PyFinally(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyFinally(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error-node constructor, used by Factory439 for a failed parse at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyFinally(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyFinally(PlainAtom node) : base(node)
		{
		}
		#endregion
		#region Structure

		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.Finally;

		/// <summary>
		/// Indices 0 to 2 match SlotCount 3 and the serializer's write order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(Finally!),
				1 => slot.Fill(Colon!),
				2 => slot.Fill(Block!),
				_ => throw new ArgumentException("Index out of bounds")
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		#endregion
		#region Factory

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyFinally, PyFinally.Builder> Factory => factory ??= new Factory439();
		private static Factory439 factory;

		[ExcludeFromCodeCoverage]
		private class Factory439 : Zenletia.Common.AST.Factory<PyFinally, PyFinally.Builder>
		{
			protected override PyFinally CreateErrorNode(ref LocationInfo location)
			{
				return new PyFinally(ref location);
			}

			protected override PyFinally CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyFinally(text);
			}

			public override PyFinally.Builder CreateBuilder(PyFinally node)
			{
				return new PyFinally.Builder(node);
			}
		}
		#endregion
		#region Copy

		[ExcludeFromCodeCoverage]
		public PyFinally Copy(PyBlock block = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var created_copy = PyEmit.Instance.CreateFinally(Finally, Colon, block ?? Block);
			TrackCopy(created_copy, trackerTokenSource);
			return created_copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, tokens included, passes through the replacer.
			return PyEmit.Instance.CreateFinally(@finally: ctx.Apply(Finally), colon: ctx.Apply(Colon), block: ctx.Apply(Block));
		}
		#endregion
		#region Serialization

		public const string NodeName = "Finally";
		private const long uniqueKey = 638309936253310650L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyFinally>
		{
			public override long Key => PyFinally.uniqueKey;

			/// <summary>
			/// Write order must match the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(PyFinally node, SerializerContext ctx)
			{
				ctx.Write<PyKeyword>(node.Finally);
				ctx.Write<PyPunctuator>(node.Colon);
				ctx.Write<PyBlock>(node.Block);
			}

			protected override PyFinally CreateObject(SerializerContext ctx)
			{
				var @finally = (PyKeyword)ctx.Read();
				var colon = (PyPunctuator)ctx.Read();
				var block = (PyBlock)ctx.Read();
				return new PyFinally(@finally, colon, block, 0);
			}
		}
		#endregion
		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyFinally>
		{
			/// <summary>
			/// Seeds only the block from origin. Tokens come from Origin through Copy when
			/// building.
			/// </summary>
			public Builder(PyFinally origin = default) : base(origin)
			{
				if (origin is not null)
				{
					this.block.Value = origin.Block;
				}
			}

			public override int TypeId => PyConstants.Finally;

			#region Block

			private Member<PyBlock> block;

			public PyBlock Block
			{
				get => block.Value;
				set => block.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Block value can't be null."), this);
			}

			public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref block);
			}

			public PyBlock.Builder GetBlockBuilder()
			{
				return GetBlockBuilder(PyBlock.Factory);
			}

			public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock
			{
				block.SetBuilder(builder, this);
			}

			public MemberProxy<PyBlock> GetBlockSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.block);
			}
			#endregion

			/// <summary>
			/// Block resolves from the nested builder first, then the set value, then the origin's
			/// block. Without an origin, an unset block becomes a missing-member exception.
			/// </summary>
			protected override PyFinally BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(
						block: block.Builder?.Build() ?? block.Value ?? Origin.Block,
						trackerTokenSource: this.CopyTrackerToken);
				}
				try
				{
					return PyEmit.Instance.Finally(
						block: block.Builder?.Build() ?? block.Value,
						comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Abstract try-statement base. It declares no member fields, only constructors forwarding to
	/// PyCompoundStat and the NodeName constant.
	/// </summary>
	public abstract class PyTry : PyCompoundStat
	{

		#region Constructors
		[ExcludeFromCodeCoverage]
		protected PyTry(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyTry(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyTry(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyTry(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyTry(PlainAtom node) : base(node)
		{
		}
		#endregion

		public const string NodeName = "Try";
	}

	#pragma warning restore 1591, 8669
	#nullable restore
}
