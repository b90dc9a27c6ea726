/*
 * Defines the syntax-tree node for an elif clause followed by another elif clause: five required
 * children, which are the elif keyword, the condition expression, the colon, the block and the
 * nested elif statement. The public constructors check for nulls inside their constructor-chaining
 * arguments and then forward to protected constructors that hand four children to the base class
 * and keep the nested statement here. The slot accessors, Replace, the serializer and the copy
 * path all read the children in the same fixed order. Builder lets callers edit the condition,
 * block and nested statement, and then produces a node either by copying an origin node or through
 * PyEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	public partial class PyElifStatElif : PyElifStat
	{	
		/// <summary>
		/// Nested elif statement, slot 4. It is assigned only in the two protected constructors,
		/// because the base constructors receive just the first four children.
		/// </summary>
		public readonly Miberia.Python.AST.PyElifStat ElifStat;
		
		public new const string NodeName = "ElifStatElif";

		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the chaining arguments so that it happens before any base
		/// constructor. It either returns true or throws, so the conditional always passes elif
		/// through. The trailing default fills the int filler, which picks the protected overload
		/// without the location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyElifStatElif(
			Miberia.Python.AST.PyKeyword elif,
			Miberia.Python.AST.PyNamedExpr namedExpr,
			Miberia.Python.AST.PyPunctuator colon,
			Miberia.Python.AST.PyBlock block,
			Miberia.Python.AST.PyElifStat elifStat)
			:this(MemberValidation(
				elif,
				namedExpr,
				colon,
				block,
				elifStat
			) ? elif : default,
			namedExpr,
			colon,
			block,
			elifStat,
			default)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(
			Miberia.Python.AST.PyKeyword elif,
			Miberia.Python.AST.PyNamedExpr namedExpr,
			Miberia.Python.AST.PyPunctuator colon,
			Miberia.Python.AST.PyBlock block,
			Miberia.Python.AST.PyElifStat elifStat)
		{
			// The chained conditionals report the first null child in declaration order. For
			// example, if both namedExpr and block are null, nullArg is "NamedExpr". A null nested
			// statement is reported under PyElifStat.NodeName instead of a member name.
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
					? "Block" :
				elifStat ==
				null
					? Miberia.Python.AST.PyElifStat.NodeName
					: null;

			// The missing child's name goes in the exception's parameter name. The Builder's catch
			// block relies on an ArgumentNullException to report a missing member.
			if (nullArg != null) throw new System.ArgumentNullException(nullArg, "PyElifStatElif" + " must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unchecked constructor that the validating overload and the deserializer reach. The int
		/// filler only gives it a signature distinct from the public five-argument constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyElifStatElif(
			Miberia.Python.AST.PyKeyword elif,
			Miberia.Python.AST.PyNamedExpr namedExpr,
			Miberia.Python.AST.PyPunctuator colon,
			Miberia.Python.AST.PyBlock block,
			Miberia.Python.AST.PyElifStat elifStat,
			int __filler)
			: base(
			elif,
			namedExpr,
			colon,
			block,
			default)
		{
			// The base class receives default in place of a fifth child, so the nested statement
			// is stored only in this field.
			this.ElifStat = elifStat;

		}

			
		/// <summary>
		/// Location-aware counterpart of the first constructor. It validates the same way and
		/// passes locationInfo on by reference to the protected overload below.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyElifStatElif(
			Miberia.Python.AST.PyKeyword elif,
			Miberia.Python.AST.PyNamedExpr namedExpr,
			Miberia.Python.AST.PyPunctuator colon,
			Miberia.Python.AST.PyBlock block,
			Miberia.Python.AST.PyElifStat elifStat,
			ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(
			ref locationInfo,
			MemberValidation(
				elif,
				namedExpr,
				colon,
				block,
				elifStat
			) ? elif : default,
			namedExpr,
			colon,
			block,
			elifStat)
		{}

		/// <summary>
		/// Unchecked location-aware constructor. The location goes to the base by reference
		/// together with the four shared children.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyElifStatElif(
			ref Zenletia.Common.AST.LocationInfo locationInfo,
			Miberia.Python.AST.PyKeyword elif,
			Miberia.Python.AST.PyNamedExpr namedExpr,
			Miberia.Python.AST.PyPunctuator colon,
			Miberia.Python.AST.PyBlock block,
			Miberia.Python.AST.PyElifStat elifStat)
			:base(
			ref locationInfo,
			elif,
			namedExpr,
			colon,
			block)
		{
			this.ElifStat = elifStat;

		}

		// Empty or error factories
		[ExcludeFromCodeCoverage]
		protected PyElifStatElif(ref LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError) {}

		/// <summary>
		/// Builds an error node from raw text. NodeFactory.CreateErrorNode(text) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyElifStatElif(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node at a location: it always passes isError as true to the base.
		/// NodeFactory.CreateErrorNode(ref location) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyElifStatElif(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PyElifStatElif(PlainAtom node)
			: base(node) {}



		#endregion // Constructors

		/// <summary>
		/// Type id for this node. Builder.TypeId returns the same constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Miberia.Python.AST.PyConstants.ElifStatElif;

		/// <summary>
		/// Maps indexes 0 to 4 to the children in source order: elif, condition, colon, block,
		/// nested statement. WriteChildren and Replace keep this same order.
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
				case 4: return slot.Fill(ElifStat);

				default:
					// Any index outside 0 to 4, negatives included, throws.
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must stay equal to the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

	/// <summary>
	/// Supplies error nodes and builders for this type through the shared Factory base.
	/// </summary>
	[ExcludeFromCodeCoverage]
	class NodeFactory : Zenletia.Common.AST.Factory<PyElifStatElif, PyElifStatElif.Builder>
	{
		protected override PyElifStatElif CreateErrorNode(ref LocationInfo location)
			=> new PyElifStatElif(ref location);

		protected override PyElifStatElif CreateErrorNode(Sequence<PlainAtom> text)
			=> new PyElifStatElif(text);

		public override PyElifStatElif.Builder CreateBuilder(PyElifStatElif node)
			=> new Builder(node);
	}


		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyElifStatElif, PyElifStatElif.Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Lets code that holds a PyElifStat copy the node with a new condition and block while
		/// keeping the nested statement.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override
		PyElifStat CopyElifStat(PyNamedExpr namedExpr, PyBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(namedExpr: namedExpr, block: block, trackerTokenSource: trackerTokenSource);

		/// <summary>
		/// A null argument keeps the current child, so Copy(block: b) returns a node with the same
		/// Elif, NamedExpr, Colon and ElifStat and the new block b. Elif and Colon are always
		/// reused because they cannot be passed in.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyElifStatElif Copy(
			Miberia.Python.AST.PyNamedExpr namedExpr=null,
			Miberia.Python.AST.PyBlock block=null,
			Miberia.Python.AST.PyElifStat elifStat=null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Miberia.Python.AST.PyEmit.Instance.CreateElifStatElif(
				Elif,
				namedExpr ?? NamedExpr,
				Colon,
				block ?? Block,
				elifStat ?? ElifStat);
			// Records the new node as a copy of this one through the token source.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

	/// <summary>
	/// Rebuilds the node with every child, tokens included, passed through the replacer context.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(
		      Zenletia.Common.Tools.ReplacerContext ctx)
		=> Miberia.Python.AST.PyEmit.Instance.CreateElifStatElif(
				ctx.Apply(this.Elif),
				ctx.Apply(this.NamedExpr),
				ctx.Apply(this.Colon),
				ctx.Apply(this.Block),
				ctx.Apply(this.ElifStat));


		/// <summary>
		/// Exported so that composition discovers it as a serializer delegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyElifStatElif>
        {
			/// <summary>
			/// Identifies this node type in serialized data, so stored data depends on this value.
			/// </summary>
			public override long Key => uniqueKey;

			//Ensure the key is unique and never change it!
			const long uniqueKey = 637832204264875747;


			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(PyElifStatElif node, SerializerContext ctx)
			{
				ctx.Write(node.Elif);
				ctx.Write(node.NamedExpr);
				ctx.Write(node.Colon);
				ctx.Write(node.Block);
				ctx.Write(node.ElifStat);
			}

			protected override PyElifStatElif CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order they were written. The trailing default selects
				// the protected int-filler constructor, so MemberValidation does not run here.
				PyElifStatElif node = new PyElifStatElif(
				(Miberia.Python.AST.PyKeyword) ctx.Read(),
				(Miberia.Python.AST.PyNamedExpr) ctx.Read(),
				(Miberia.Python.AST.PyPunctuator) ctx.Read(),
				(Miberia.Python.AST.PyBlock) ctx.Read(),
				(Miberia.Python.AST.PyElifStat) ctx.Read(),
				default);
				
				return node;
			}
		}

		#region Builder

		/// <summary>
		/// Holds editable condition, block and nested statement members. Elif and Colon come only
		/// from the origin when copying.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyElifStatElif>
		{
			/// <summary>
			/// With an origin, the three members start from that node's values, so an unedited
			/// build reproduces it.
			/// </summary>
			public Builder(PyElifStatElif origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.namedExpr.Value = origin.NamedExpr;
					this.block.Value = origin.Block;
					this.elifStat.Value = origin.ElifStat;
				}
			}

			public override int TypeId => Miberia.Python.AST.PyConstants.ElifStatElif;
			#region NamedExpr
	    	Zenletia.Common.AST.BaseBuilder.Member<Miberia.Python.AST.PyNamedExpr> namedExpr;

			public Miberia.Python.AST.PyNamedExpr NamedExpr
			{
				get => this.namedExpr.Value;
				// The setter rejects null, since every member is required.
				set => this.namedExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(NamedExpr)} value can't be null."), this);
			}

			/// <summary>
			/// Returns a child builder that is stored in the namedExpr member. Only this
			/// factory-taking form exists for the condition.
			/// </summary>
			public TBuilder GetNamedExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.Python.AST.PyNamedExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.namedExpr);

			public void SetNamedExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.Python.AST.PyNamedExpr
				=> this.namedExpr.SetBuilder(builder, this);

	    	/// <summary>
	    	/// Exposes the member by reference so that a proxy can read or replace it in place.
	    	/// </summary>
	    	public Zenletia.Common.AST.MemberProxy<Miberia.Python.AST.PyNamedExpr> GetNamedExprSlot()
				=> CreateMemberProxy<Builder, Miberia.Python.AST.PyNamedExpr>(
				this,
				(Builder x) => ref x.namedExpr);
			#endregion // NamedExpr

			#region Block
	    	/// <summary>
	    	/// Block member. A child builder set here takes precedence over its stored value in
	    	/// BuildImpl.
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

			/// <summary>
			/// Uses PyBlock's own factory as the default.
			/// </summary>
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

			#region ElifStat
	    	/// <summary>
	    	/// Nested statement member, required like the others.
	    	/// </summary>
	    	Zenletia.Common.AST.BaseBuilder.Member<Miberia.Python.AST.PyElifStat> elifStat;

			public Miberia.Python.AST.PyElifStat ElifStat
			{
				get => this.elifStat.Value;
				set => this.elifStat.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(ElifStat)} value can't be null."), this);
			}

			public TBuilder GetElifStatBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.Python.AST.PyElifStat
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.elifStat);

			public void SetElifStatBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.Python.AST.PyElifStat
				=> this.elifStat.SetBuilder(builder, this);

	    	public Zenletia.Common.AST.MemberProxy<Miberia.Python.AST.PyElifStat> GetElifStatSlot()
				=> CreateMemberProxy<Builder, Miberia.Python.AST.PyElifStat>(
				this,
				(Builder x) => ref x.elifStat);
			#endregion // ElifStat


			/// <summary>Builds a new <see cref="PyElifStatElif"/>.</summary>
			protected override PyElifStatElif BuildImpl()
			{

				// With an origin, the node is rebuilt through Copy, which keeps its tokens. A
				// pending block builder is built first and wins over the stored block.
				if (this.Origin != null)
					return this.Origin.Copy(
						namedExpr: this.namedExpr.GetValue(),
						block: this.block.Builder?.Build() ?? this.block.Value,
						elifStat: this.elifStat.GetValue(),
						trackerTokenSource: CopyTrackerToken);

				// Without an origin, PyEmit creates the node from the members and the builder's
				// comments.
				try
				{
					return PyEmit.Instance.ElifStatElif(
						namedExpr: this.namedExpr.GetValue(),
						block: this.block.Builder?.Build() ?? this.block.Value,
						elifStat: this.elifStat.GetValue(),
						comments: Comments);
				} catch (ArgumentNullException e)
				{
					// A null required member shows up as an ArgumentNullException, which is turned
					// into the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion // Builder
	}
}
