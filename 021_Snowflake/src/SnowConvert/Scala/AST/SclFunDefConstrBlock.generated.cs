using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

// Auto-generated code, do not change.
namespace Snowflake.SnowConvert.Scala.AST
{
	/// <summary>
	/// Represents the node {FunDefConstrBlock=ConstrBlock}.
	/// </summary>
	public partial class SclFunDefConstrBlock
	{
		/// <summary>
		/// The node name used in a path expression.
		/// </summary>
		public const string NodeName = "FunDefConstrBlock";
		/// <summary>
		/// Data member mapped to ConstrBlock=/SclConstrBlock/
		/// </summary>
		public readonly SclConstrBlock ConstrBlock;
		/// <summary>
		/// Initializes an instance of the class <see cref="SclFunDefConstrBlock"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclFunDefConstrBlock(SclConstrBlock constrBlock)
			: this(MemberValidation(constrBlock) ? constrBlock : null, 0)
		{
		}
		/// <summary>
		/// Throws ArgumentNullException naming "ConstrBlock" when it is null, before the field is
		/// assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SclConstrBlock constrBlock)
		{
			{
				string memberName = 
					null == constrBlock ? "ConstrBlock" :
				null;
				if(null != memberName) { throw new ArgumentNullException(memberName, "SclFunDefConstrBlock must not contain null members."); }
			}
			return true;
		}
		/// <summary>
		/// The int parameter only selects this unvalidated overload, used by validated paths and by
		/// deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclFunDefConstrBlock(SclConstrBlock constrBlock, int __filler)
			: base(0)
		{
			this.ConstrBlock = constrBlock;
		}
		[ExcludeFromCodeCoverage]
		internal SclFunDefConstrBlock(SclConstrBlock constrBlock, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(constrBlock) ? constrBlock : null)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SclFunDefConstrBlock(ref LocationInfo locationInfo, SclConstrBlock constrBlock)
			: base(ref locationInfo, false)
		{
			this.ConstrBlock = constrBlock;
		}
		/// <summary>
		/// Error nodes made through this or the location-only constructor have a null ConstrBlock.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclFunDefConstrBlock(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SclFunDefConstrBlock(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SclFunDefConstrBlock(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SclFunDefConstrBlock(PlainAtom node)
			: base(node)
		{
		}
		/// <summary>
		/// Gets a constant node type that identifies nodes of this type
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SclConstants.FunDefConstrBlock;
		/// <summary>
		/// Single child at slot 0; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(0 == index)
			{
				return slot.Fill(ConstrBlock);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		private static Factory39 factory;
		/// <summary>
		/// Serializer key for this node type; it must stay stable across serialized data.
		/// </summary>
		private const long uniqueKey = 637662805961551503L;
		[ExcludeFromCodeCoverage]
		private class Factory39
			: Factory<SclFunDefConstrBlock
			, SclFunDefConstrBlock.Builder>
		{
			protected override SclFunDefConstrBlock CreateErrorNode(ref LocationInfo location) => new SclFunDefConstrBlock(ref  location);
			protected override SclFunDefConstrBlock CreateErrorNode(Sequence<PlainAtom> text) => new SclFunDefConstrBlock(text);
			public override SclFunDefConstrBlock.Builder CreateBuilder(SclFunDefConstrBlock node) => new SclFunDefConstrBlock.Builder(node);
		}
	}
}
namespace Snowflake.SnowConvert.Scala.AST
{
	public partial class SclFunDefConstrBlock
	{
		/// <summary>
		/// Gets an instance of the class <see cref="Factory"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SclFunDefConstrBlock, SclFunDefConstrBlock.Builder> Factory =>
			factory ?? (factory = new SclFunDefConstrBlock.Factory39());
		/// <summary>
		/// Replaces a brach in a new instance of <see cref="SclFunDefConstrBlock"/> replacing the old data members with the given parameters if it is not <c>null</c>.
		/// </summary>
		/// <param name="selfInvocation">New value for <see cref="ConstrBlock"/>.<see cref="SclConstrBlock.SelfInvocation"/> or <c>null</c> to leave it unchanged.</param>
		/// <param name="blockStats">New value for <see cref="ConstrBlock"/>.<see cref="SclConstrBlock.BlockStats"/> or <c>null</c> to leave it unchanged.</param>
		/// <returns>A new instance of <see cref="SclFunDefConstrBlock"/>.</returns>
		[ExcludeFromCodeCoverage]
		public SclFunDefConstrBlock Copy(SclSelfInvocation selfInvocation = null, Sequence<SclSemiBlockStat> blockStats = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// Parameters apply to the inner constructor block, which is copied first with the same
			// tracker source, so both the block and this wrapper record the copy.
			var result = SclEmit.Instance.CreateFunDefConstrBlock(this.ConstrBlock.Copy(selfInvocation, blockStats, trackerTokenSource));
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Only the inner block goes through the replacer, and the wrapper is rebuilt around the
		/// result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => SclEmit.Instance.CreateFunDefConstrBlock(ctx.Apply<SclConstrBlock>(this.ConstrBlock));
	}
}
namespace Snowflake.SnowConvert.Scala.AST
{
	public partial class SclFunDefConstrBlock
	{
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: Compound.CompoundSerializer<SclFunDefConstrBlock>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(SclFunDefConstrBlock node, SerializerContext ctx)
			{
				ctx.Write<SclConstrBlock>(node.ConstrBlock);
			}
			/// <summary>
			/// Reads the single child written by WriteChildren, with no null validation.
			/// </summary>
			protected override SclFunDefConstrBlock CreateObject(SerializerContext ctx) => new SclFunDefConstrBlock(/* ConstrBlock */ (SclConstrBlock)ctx.Read(),0);
		}
		/// <summary>
		/// Represents a constructor able to have any mutation in <see cref="SclFunDefConstrBlock"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder
		: CompoundBuilder<SclFunDefConstrBlock>
		{
			/// <summary>
			/// Initializes a new instance of the class <see cref="SclFunDefConstrBlock"/>.
			/// </summary>
			/// <param name="origin">A node of type <see cref="SclFunDefConstrBlock"/> or <c>null</c> to create a new one.</param>
			public Builder(SclFunDefConstrBlock origin=null)
			: base(origin)
			{
				// With no origin, ConstrBlock must be set or given a nested builder before Build.
				if (null != origin)
				{
					this.constrBlock.Value = origin.ConstrBlock;
				}
			}
			public override int TypeId => SclConstants.FunDefConstrBlock;
			private Member<SclConstrBlock> constrBlock;
			/// <summary>
			/// Gets or sets the member of the node type <see cref="SclConstrBlock"/>.
			/// </summary>
			public SclConstrBlock ConstrBlock
			{
				get => constrBlock.Value;
				set => constrBlock.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ConstrBlock value can't be null."), this);
			}
			/// <summary>
			/// Gets the member <see cref="ConstrBlock"/> with a builder allowing all its mutations.
			/// </summary>
			/// <typeparam name="TNode">The type of node for the <see cref="SclConstrBlock"/> member.</typeparam>
			/// <typeparam name="TBuilder">The type of builder for the <see cref="SclConstrBlock"/> member.</typeparam>
			/// <param name="factory">The factory of the node type <see cref="SclConstrBlock"/>.</param>
			/// <returns>The builder associated with the member.</returns>
			public TBuilder GetConstrBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SclConstrBlock
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<SclConstrBlock, TNode, TBuilder>(factory, ref constrBlock);
			/// <summary>
			/// Convenience overload using the default SclConstrBlock factory, so callers can edit
			/// the inner block without naming generic types.
			/// </summary>
			public SclConstrBlock.Builder GetConstrBlockBuilder() => GetConstrBlockBuilder<SclConstrBlock, SclConstrBlock.Builder>(SclConstrBlock.Factory);
			/// <summary>
			/// Sets the member <see cref="ConstrBlock"/> with a builder to allow all its mutations.
			/// </summary>
			/// <typeparam name="TNode">The type of node for the <see cref="SclConstrBlock"/> member.</typeparam>
			/// <param name="builder">The builder containing the changes.</param>
			public void SetConstrBlockBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SclConstrBlock
				=> constrBlock.SetBuilder(builder, this);
			private static MemberAccessor<SclConstrBlock, SclFunDefConstrBlock.Builder> constrBlockAccessor;
			/// <summary>
			/// Gets a <see cref="MemberProxy{SclConstrBlock}"/> that represents the slot <see cref="SclConstrBlock"/>.
			/// </summary>
			/// <returns>A instance of <see cref="MemberProxy{SclConstrBlock}"/>.</returns>
			public MemberProxy<SclConstrBlock> GetConstrBlockSlot()
				=> CreateMemberProxy(this, constrBlockAccessor ?? (constrBlockAccessor = new MemberAccessor<SclConstrBlock, SclFunDefConstrBlock.Builder>(b => ref b.constrBlock)));
			/// <summary>
			/// Builds the compound <see cref="SclFunDefConstrBlock"/>.
			/// </summary>
			/// <returns>A new instance of the class <see cref="SclFunDefConstrBlock"/>.</returns>
			protected override SclFunDefConstrBlock BuildImpl()
			{
				// Unlike the sibling builders there is no origin shortcut; a nested builder, when
				// present, takes priority over the stored value.
				try
				{
					return SclEmit.Instance.FunDefConstrBlock(
						constrBlock.Builder?.Build() ?? constrBlock.Value);
				}
				catch (ArgumentNullException ex)
				{
					// Turns a null member into the builder's missing-member error.
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
}
