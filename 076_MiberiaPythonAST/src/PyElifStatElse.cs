/*
 * Defines the syntax-tree node for an elif clause that ends in an optional else clause, stored as
 * an Option. The elif keyword, the condition, the colon and the block are required; the else
 * clause may be absent. Constructors check only the four required children, then forward to
 * protected constructors that give them to the base and keep the optional else here. Slots,
 * Replace and the serializer handle the else through Option's own fill, apply and read/write
 * members. Builder edits the condition, block and else, and builds either by copying an origin or
 * through PyEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	public partial class PyElifStatElse : PyElifStat
	{	
		/// <summary>
		/// Optional else clause, slot 4. It is assigned only in the protected constructors.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Miberia.Python.AST.PyElse> Else;
		
		public new const string NodeName = "ElifStatElse";

		#region Constructors

		/// <summary>
		/// Validation runs inside the chaining arguments and leaves out the else, because an empty
		/// Option is allowed. The trailing default picks the unchecked int-filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyElifStatElse(
			Miberia.Python.AST.PyKeyword elif,
			Miberia.Python.AST.PyNamedExpr namedExpr,
			Miberia.Python.AST.PyPunctuator colon,
			Miberia.Python.AST.PyBlock block,
			Zenletia.Common.AST.Option<Miberia.Python.AST.PyElse> @else)
			:this(MemberValidation(
				elif,
				namedExpr,
				colon,
				block
			) ? elif : default,
			namedExpr,
			colon,
			block,
			@else,
			default)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(
			Miberia.Python.AST.PyKeyword elif,
			Miberia.Python.AST.PyNamedExpr namedExpr,
			Miberia.Python.AST.PyPunctuator colon,
			Miberia.Python.AST.PyBlock block)
		{
			// Reports the first null among the four required children, in declaration order. For
			// example, if colon and block are both null, nullArg is "Colon".
			var nullArg = elif ==
				null
					? "Elif" :
				namedExpr ==
				null
					? "NamedExpr" :
				colon ==
				null
					? "Colon" :
				block ==
				null
					? "Block"
					: null;

			// The Builder converts this ArgumentNullException into its missing-member exception.
			if (nullArg != null) throw new System.ArgumentNullException(nullArg, "PyElifStatElse" + " must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unchecked constructor. The int filler only separates its signature from the public
		/// five-argument one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyElifStatElse(
			Miberia.Python.AST.PyKeyword elif,
			Miberia.Python.AST.PyNamedExpr namedExpr,
			Miberia.Python.AST.PyPunctuator colon,
			Miberia.Python.AST.PyBlock block,
			Zenletia.Common.AST.Option<Miberia.Python.AST.PyElse> @else,
			int __filler)
			: base(
			elif,
			namedExpr,
			colon,
			block,
			default)
		{
			// The base class receives default as a fifth child, so the else is kept only in this
			// field.
			this.Else = @else;

		}

			
		/// <summary>
		/// Location-aware counterpart of the first constructor. It validates, then passes
		/// locationInfo by reference.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyElifStatElse(
			Miberia.Python.AST.PyKeyword elif,
			Miberia.Python.AST.PyNamedExpr namedExpr,
			Miberia.Python.AST.PyPunctuator colon,
			Miberia.Python.AST.PyBlock block,
			Zenletia.Common.AST.Option<Miberia.Python.AST.PyElse> @else,
			ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(
			ref locationInfo,
			MemberValidation(
				elif,
				namedExpr,
				colon,
				block
			) ? elif : default,
			namedExpr,
			colon,
			block,
			@else)
		{}

		/// <summary>
		/// Unchecked location-aware constructor that hands the four required children to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyElifStatElse(
			ref Zenletia.Common.AST.LocationInfo locationInfo,
			Miberia.Python.AST.PyKeyword elif,
			Miberia.Python.AST.PyNamedExpr namedExpr,
			Miberia.Python.AST.PyPunctuator colon,
			Miberia.Python.AST.PyBlock block,
			Zenletia.Common.AST.Option<Miberia.Python.AST.PyElse> @else)
			:base(
			ref locationInfo,
			elif,
			namedExpr,
			colon,
			block)
		{
			this.Else = @else;

		}

		// Empty or error factories
		[ExcludeFromCodeCoverage]
		protected PyElifStatElse(ref LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError) {}

		/// <summary>
		/// Error node built from raw text, used by NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyElifStatElse(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node at a location, always flagged as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyElifStatElse(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PyElifStatElse(PlainAtom node)
			: base(node) {}



		#endregion // Constructors

		/// <summary>
		/// Builder.TypeId returns this same constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Miberia.Python.AST.PyConstants.ElifStatElse;

		/// <summary>
		/// Indexes 0 to 3 are the required children. Index 4 lets the Option fill the slot itself,
		/// so an absent else is handled there.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Elif);
				case 1: return slot.Fill(NamedExpr);
				case 2: return slot.Fill(Colon);
				case 3: return slot.Fill(Block);
				case 4: return this.Else.Fill(ref slot);

				default:
					// Any index outside 0 to 4 throws.
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Stays 5 even when the else is absent, because slot 4 is always reported.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

	/// <summary>
	/// Supplies error nodes and builders for this type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	class NodeFactory : Zenletia.Common.AST.Factory<PyElifStatElse, PyElifStatElse.Builder>
	{
		protected override PyElifStatElse CreateErrorNode(ref LocationInfo location)
			=> new PyElifStatElse(ref location);

		protected override PyElifStatElse CreateErrorNode(Sequence<PlainAtom> text)
			=> new PyElifStatElse(text);

		public override PyElifStatElse.Builder CreateBuilder(PyElifStatElse node)
			=> new Builder(node);
	}


		/// <summary>
		/// Created on the first read of Factory and then reused.
		/// </summary>
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyElifStatElse, PyElifStatElse.Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Base-typed copy that changes the condition and block and keeps the else.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override
		PyElifStat CopyElifStat(PyNamedExpr namedExpr, PyBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(namedExpr: namedExpr, block: block, trackerTokenSource: trackerTokenSource);

		/// <summary>
		/// The else parameter is a nullable Option: null keeps the current else, while a supplied
		/// empty Option replaces it. This is the only argument here that can remove a child;
		/// condition and block follow the null-keeps rule.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyElifStatElse Copy(
			Miberia.Python.AST.PyNamedExpr namedExpr=null,
			Miberia.Python.AST.PyBlock block=null,
			Zenletia.Common.AST.Option<Miberia.Python.AST.PyElse>? @else=null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Miberia.Python.AST.PyEmit.Instance.CreateElifStatElse(
				Elif,
				namedExpr ?? NamedExpr,
				Colon,
				block ?? Block,
				@else != null ? @else.Value : Else);
			// Links the copy to this node through the token source.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

	/// <summary>
	/// Rebuilds the node with each child passed through the replacer context, the Option included.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(
		      Zenletia.Common.Tools.ReplacerContext ctx)
		=> Miberia.Python.AST.PyEmit.Instance.CreateElifStatElse(
				ctx.Apply(this.Elif),
				ctx.Apply(this.NamedExpr),
				ctx.Apply(this.Colon),
				ctx.Apply(this.Block),
				ctx.Apply(this.Else));


		/// <summary>
		/// Exported as a serializer delegate for composition.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyElifStatElse>
        {
			/// <summary>
			/// Serialized data depends on this value to recognise the node type.
			/// </summary>
			public override long Key => uniqueKey;

			//Ensure the key is unique and never change it!
			const long uniqueKey = 637832197845562679;


			/// <summary>
			/// The Option writes itself, so that an absent else can be read back. The write order
			/// matches CreateObject.
			/// </summary>
			protected override void WriteChildren(PyElifStatElse node, SerializerContext ctx)
			{
				ctx.Write(node.Elif);
				ctx.Write(node.NamedExpr);
				ctx.Write(node.Colon);
				ctx.Write(node.Block);
				node.Else.Serialize(ctx);
			}

			/// <summary>
			/// Reads the four children and then the Option, in write order. The trailing default
			/// selects the unchecked constructor, so no null check runs.
			/// </summary>
			protected override PyElifStatElse CreateObject(SerializerContext ctx)
			{
				PyElifStatElse node = new PyElifStatElse(
				(Miberia.Python.AST.PyKeyword) ctx.Read(),
				(Miberia.Python.AST.PyNamedExpr) ctx.Read(),
				(Miberia.Python.AST.PyPunctuator) ctx.Read(),
				(Miberia.Python.AST.PyBlock) ctx.Read(),
				Zenletia.Common.AST.Option<Miberia.Python.AST.PyElse>.Read(ctx),
				default);
				
				return node;
			}
		}

		#region Builder

		/// <summary>
		/// Condition and block are required, while the else member may stay empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyElifStatElse>
		{
			/// <summary>
			/// The else is seeded only when the origin has one; otherwise the member stays unset.
			/// </summary>
			public Builder(PyElifStatElse origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.namedExpr.Value = origin.NamedExpr;
					this.block.Value = origin.Block;
					if (origin.Else.HasValue) this.@else.Value = origin.Else.Value;
				}
			}

			public override int TypeId => Miberia.Python.AST.PyConstants.ElifStatElse;
			#region NamedExpr
	    	Zenletia.Common.AST.BaseBuilder.Member<Miberia.Python.AST.PyNamedExpr> namedExpr;

			public Miberia.Python.AST.PyNamedExpr NamedExpr
			{
				get => this.namedExpr.Value;
				// Null is rejected because the condition is required.
				set => this.namedExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(NamedExpr)} value can't be null."), this);
			}

			public TBuilder GetNamedExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.Python.AST.PyNamedExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.namedExpr);

			public void SetNamedExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.Python.AST.PyNamedExpr
				=> this.namedExpr.SetBuilder(builder, this);

	    	public Zenletia.Common.AST.MemberProxy<Miberia.Python.AST.PyNamedExpr> GetNamedExprSlot()
				=> CreateMemberProxy<Builder, Miberia.Python.AST.PyNamedExpr>(
				this,
				(Builder x) => ref x.namedExpr);
			#endregion // NamedExpr

			#region Block
	    	/// <summary>
	    	/// A child builder set on this member wins over its stored value in BuildImpl.
	    	/// </summary>
	    	Zenletia.Common.AST.BaseBuilder.Member<Miberia.Python.AST.PyBlock> block;

			public Miberia.Python.AST.PyBlock Block
			{
				get => this.block.Value;
				set => this.block.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Block)} value can't be null."), this);
			}

			public TBuilder GetBlockBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.Python.AST.PyBlock
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.block);

			public Miberia.Python.AST.PyBlock.Builder GetBlockBuilder()
				=> this.GetBlockBuilder(Miberia.Python.AST.PyBlock.Factory);

			public void SetBlockBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.Python.AST.PyBlock
				=> this.block.SetBuilder(builder, this);

	    	public Zenletia.Common.AST.MemberProxy<Miberia.Python.AST.PyBlock> GetBlockSlot()
				=> CreateMemberProxy<Builder, Miberia.Python.AST.PyBlock>(
				this,
				(Builder x) => ref x.block);
			#endregion // Block

			#region Else
	    	Zenletia.Common.AST.BaseBuilder.Member<Miberia.Python.AST.PyElse> @else;

			/// <summary>
			/// Unlike the other setters, this one accepts null, which leaves the else empty.
			/// </summary>
			public Miberia.Python.AST.PyElse Else
			{
				get => this.@else.Value;
				set => this.@else.SetValue(value, this);
			}

			public TBuilder GetElseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.Python.AST.PyElse
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.@else);

			/// <summary>
			/// Uses PyElse's own factory as the default.
			/// </summary>
			public Miberia.Python.AST.PyElse.Builder GetElseBuilder()
				=> this.GetElseBuilder(Miberia.Python.AST.PyElse.Factory);

			public void SetElseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.Python.AST.PyElse
				=> this.@else.SetBuilder(builder, this);

	    	/// <summary>
	    	/// Proxy access to the else member by reference.
	    	/// </summary>
	    	public Zenletia.Common.AST.MemberProxy<Miberia.Python.AST.PyElse> GetElseSlot()
				=> CreateMemberProxy<Builder, Miberia.Python.AST.PyElse>(
				this,
				(Builder x) => ref x.@else);
			#endregion // Else


			/// <summary>Builds a new <see cref="PyElifStatElse"/>.</summary>
			protected override PyElifStatElse BuildImpl()
			{

				// Option.New always yields a non-null Option, so Copy takes the else from the
				// builder and not from the origin. If the builder holds no else, the origin's else
				// is replaced by the builder's empty value.
				if (this.Origin != null)
					return this.Origin.Copy(
						namedExpr: this.namedExpr.GetValue(),
						block: this.block.Builder?.Build() ?? this.block.Value,
						@else: Zenletia.Common.AST.Option.New(this.@else.Builder?.Build() ?? this.@else.Value),
						trackerTokenSource: CopyTrackerToken);

				try
				{
					// Without an origin, the raw else, possibly null, goes to PyEmit together with
					// the builder's comments.
					return PyEmit.Instance.ElifStatElse(
						namedExpr: this.namedExpr.GetValue(),
						block: this.block.Builder?.Build() ?? this.block.Value,
						@else: this.@else.Builder?.Build() ?? this.@else.Value,
						comments: Comments);
				} catch (ArgumentNullException e)
				{
					// A missing required member becomes the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion // Builder
	}
}
