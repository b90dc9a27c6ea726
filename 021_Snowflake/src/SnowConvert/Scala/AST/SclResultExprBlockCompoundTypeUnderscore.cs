/*
 * Represents a Scala result-expression block as an immutable syntax-tree node with five children:
 * Underscore, Colon, CompoundType, RightArrow and Block. Validating constructors reject null
 * members, then chain to constructors that pass Colon, CompoundType, RightArrow and Block to the
 * base class while this class stores only Underscore. Children are exposed in source order through
 * indexed slots and copied or rebuilt through SclEmit. A MEF-exported serializer writes them and
 * reads them back in that same order. The nested Builder edits only the compound type and block,
 * either re-copying an origin node or emitting a new one.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
	/// <summary>
	/// SclResultExprBlockCompoundTypeUnderscore
	/// </summary>
	public class SclResultExprBlockCompoundTypeUnderscore : SclResultExprBlockCompoundType
	{
		/// <summary>
		/// The only member declared here; both member-taking constructors pass the other four
		/// children to the base class.
		/// </summary>
		[Zenletia.Common.AST.Compound.First]
		public readonly SclPunctuator Underscore;
		public const string NodeName = "ResultExprBlockCompoundTypeUnderscore";
		/// <summary>
		/// Returned as the serializer's Key below and used nowhere else in this class.
		/// </summary>
		private const long uniqueKey = 637666250970211431L;

		#region Constructors and Factories
	
		/// <summary>
		/// MemberValidation runs inside the constructor initializer because C# allows no statements
		/// before this(...); it either throws or returns true, so the ternary forwards underscore
		/// and its null branch is never taken.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SclResultExprBlockCompoundTypeUnderscore(SclPunctuator underscore, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block) : this(MemberValidation(underscore, colon, compoundType, rightArrow, block) ? underscore : null, colon, compoundType, rightArrow, block, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#pragma warning disable 219 // Preserve signature
		private static bool MemberValidation(SclPunctuator underscore, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block)
		#pragma warning restore 219
		{
			// Members are checked in declaration order and only the first null one is reported;
			// for example, with both colon and block null the exception names Colon.
			string nullArgName =
						underscore is null ? "Underscore" :
						colon is null ? "Colon" :
						compoundType is null ? "CompoundType" :
						rightArrow is null ? "RightArrow" :
						block is null ? "Block" :
						null;
			if(nullArgName != null) throw new System.ArgumentNullException(nullArgName,"SclResultExprBlockCompoundTypeUnderscore must not contain null members.");
			return true;
		}

		/// <summary>
		/// Storing path reached after MemberValidation and from the serializer's CreateObject; the
		/// int parameter only separates this signature from the internal five-argument constructor,
		/// and 0 is passed on to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#pragma warning disable 219 // Pereserve signature
		protected SclResultExprBlockCompoundTypeUnderscore(SclPunctuator underscore, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block, int __filler) : base(colon, compoundType, rightArrow, block, 0)
		#pragma warning restore 219
		{
			Underscore = underscore;
		}

		/// <summary>
		/// Same validation as the first constructor, but it also carries source location; the ref
		/// parameter comes first in the protected overload, so the two signatures differ.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SclResultExprBlockCompoundTypeUnderscore(SclPunctuator underscore, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(underscore, colon, compoundType, rightArrow, block) ? underscore : null, colon, compoundType, rightArrow, block)
		{
		
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SclResultExprBlockCompoundTypeUnderscore(ref Zenletia.Common.AST.LocationInfo locationInfo, SclPunctuator underscore, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block) : base(ref locationInfo, colon, compoundType, rightArrow, block)
		{
			Underscore = underscore;
		}

		/// <summary>
		/// Lets a derived class set the error flag itself; no members are stored, so Underscore
		/// stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SclResultExprBlockCompoundTypeUnderscore(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode to build an error node from raw text atoms;
		/// Underscore stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#pragma warning disable 219 // Preserve signature
		protected internal SclResultExprBlockCompoundTypeUnderscore(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
		#pragma warning restore 219

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode to build an error node at a location, with isError
		/// set and Underscore left null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SclResultExprBlockCompoundTypeUnderscore(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#pragma warning disable 219 // Preserve signature
		protected SclResultExprBlockCompoundTypeUnderscore(Zenletia.Common.AST.PlainAtom node) : base(node) {}
		#pragma warning restore 219
	
		#endregion
	
		#region EntityProperties
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SclConstants.ResultExprBlockCompoundTypeUnderscore;

		/// <summary>
		/// Maps child indexes to members in source order, the same order the serializer writes
		/// them; any index outside 0 to 4, such as 5, throws ArgumentException, matching SlotCount
		/// of 5.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch(index)
			{
				case 0 : return slot.Fill(Underscore);
				case 1 : return slot.Fill(Colon);
				case 2 : return slot.Fill(CompoundType);
				case 3 : return slot.Fill(RightArrow);
				case 4 : return slot.Fill(Block);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Created on the first access to Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SclResultExprBlockCompoundTypeUnderscore, SclResultExprBlockCompoundTypeUnderscore.Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion

		#region Methods

		/// <summary>
		/// Both copy hooks delegate to Copy, so the result keeps this concrete type rather than a
		/// base type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override SclResultExprBlockCompoundType CopyResultExprBlockCompoundType(SclCompoundType compoundType, SclBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(compoundType, block, trackerTokenSource);
		}

		/// <summary>
		/// Passing null makes Copy fall back to the existing CompoundType, so only the block can
		/// change through this hook.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override SclResultExprBlock CopyResultExprBlock(SclBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, block, trackerTokenSource);
		}

		/// <summary>
		/// A null argument means keep the existing child. For example, Copy(block: b) yields a node
		/// with the same Underscore, Colon, CompoundType and RightArrow and the block b. The
		/// punctuators cannot be replaced here, and TrackCopy is handed the new node and the token
		/// source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SclResultExprBlockCompoundTypeUnderscore Copy(SclCompoundType compoundType = default(SclCompoundType), SclBlock block = default(SclBlock), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SclResultExprBlockCompoundTypeUnderscore result = SclEmit.Instance.CreateResultExprBlockCompoundTypeUnderscore(Underscore, Colon, compoundType ?? CompoundType, RightArrow, block ?? Block);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Emits a new node from the five children, each passed through ctx.Apply in source order;
		/// the fields are readonly, so this node itself is not changed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateResultExprBlockCompoundTypeUnderscore(ctx.Apply(Underscore), ctx.Apply(Colon), ctx.Apply(CompoundType), ctx.Apply(RightArrow), ctx.Apply(Block));

		}

		#endregion

		#region Factory
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SclResultExprBlockCompoundTypeUnderscore, SclResultExprBlockCompoundTypeUnderscore.Builder>
		{
			#region Methods

			protected override SclResultExprBlockCompoundTypeUnderscore CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new SclResultExprBlockCompoundTypeUnderscore(ref location);

			protected override SclResultExprBlockCompoundTypeUnderscore CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new SclResultExprBlockCompoundTypeUnderscore(text);

			public override Builder CreateBuilder(SclResultExprBlockCompoundTypeUnderscore node) => new Builder(node);

			#endregion
		}
		#endregion

		#region Serializer
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a composition container can discover
		/// it; WriteChildren and CreateObject must keep the same member order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclResultExprBlockCompoundTypeUnderscore>
		{
			#region Properties

			public override long Key => uniqueKey;

			#endregion

			#region Methods

			protected override void WriteChildren(SclResultExprBlockCompoundTypeUnderscore node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Underscore);
				ctx.Write(node.Colon);
				ctx.Write(node.CompoundType);
				ctx.Write(node.RightArrow);
				ctx.Write(node.Block);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the five Read calls consume values in the
			/// order WriteChildren wrote them. The filler overload skips MemberValidation, so a
			/// null child read back is stored as is.
			/// </summary>
			protected override SclResultExprBlockCompoundTypeUnderscore CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SclResultExprBlockCompoundTypeUnderscore(((SclPunctuator) ctx.Read()), ((SclPunctuator) ctx.Read()), ((SclCompoundType) ctx.Read()), ((SclOperator) ctx.Read()), ((SclBlock) ctx.Read()), 0);
			}
			#endregion
		}
		#endregion

		#region Builder
		/// <summary>
		/// Mutable counterpart of the node in which only CompoundType and Block can be set;
		/// Underscore, Colon and RightArrow come from the origin node when there is one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SclResultExprBlockCompoundTypeUnderscore>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<SclCompoundType> compoundType;
			private Zenletia.Common.AST.BaseBuilder.Member<SclBlock> block;

			/// <summary>
			/// When editing an existing node, its current children seed the two members, so
			/// unchanged parts carry over.
			/// </summary>
			public Builder(SclResultExprBlockCompoundTypeUnderscore origin = null) : base(origin)
			{
				if(origin != null)
				{
					compoundType.Value = origin.CompoundType;
					block.Value = origin.Block;
				}
			}

			public override int TypeId => SclConstants.ResultExprBlockCompoundTypeUnderscore;

			public SclCompoundType CompoundType
			{
				get => compoundType.Value;
				// A null value is rejected here at assignment rather than later at build time.
				set => compoundType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "CompoundType value can't be null."), this);
			}

			/// <summary>
			/// Delegates to the base builder's GetBuilder with this member's storage; unlike Block,
			/// no overload supplies a default factory.
			/// </summary>
			public TBuilder GetCompoundTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclCompoundType
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclCompoundType, TNode, TBuilder>(factory, ref compoundType);

			public void SetCompoundTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclCompoundType => compoundType.SetBuilder(builder,this);

			/// <summary>
			/// The lambda returns the field by ref, so edits through the proxy change this
			/// builder's own member.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<SclCompoundType> GetCompoundTypeSlot() => CreateMemberProxy(this, (builder) => ref builder.compoundType);

			public SclBlock Block
			{
				get => block.Value;
				set => block.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Block value can't be null."), this);
			}

			public TBuilder GetBlockBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclBlock
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclBlock, TNode, TBuilder>(factory, ref block);

			// Overload for default factory so it's not required to specify it
			public SclBlock.Builder GetBlockBuilder()
			{
				return GetBlockBuilder<SclBlock, SclBlock.Builder>(SclBlock.Factory);
			}

			public void SetBlockBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclBlock => block.SetBuilder(builder,this);

			public Zenletia.Common.AST.MemberProxy<SclBlock> GetBlockSlot() => CreateMemberProxy(this, (builder) => ref builder.block);

			/// <summary>
			/// With an origin, the node is copied so the origin's punctuators are reused and
			/// CopyTrackerToken is passed on; otherwise a new node is emitted with the builder's
			/// comments. A nested block builder, if set, is built and takes priority over a plain
			/// block value. An ArgumentNullException from emission is turned into the base class's
			/// missing-member exception.
			/// </summary>
			protected override SclResultExprBlockCompoundTypeUnderscore BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(compoundType.GetValue(), block.Builder?.Build() ?? block.Value, CopyTrackerToken);
				}
				try
				{
					return SclEmit.Instance.ResultExprBlockCompoundTypeUnderscore(compoundType.GetValue(), block.Builder?.Build() ?? block.Value, Comments);
				}
				catch(System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}
}
