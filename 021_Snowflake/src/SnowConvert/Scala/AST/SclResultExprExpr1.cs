/*
 * Represents a Scala result expression that wraps a single Expr1 child as an immutable syntax-tree
 * node. Validating constructors reject a null child before chaining to the storing constructors,
 * while error constructors leave Expr1 null. The child is exposed as slot 0, copied or rebuilt
 * through SclEmit, and round-tripped by a MEF-exported serializer. The nested Builder edits that
 * one child and either copies an origin node or emits a new one.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
	/// <summary>
	/// SclResultExprExpr1
	/// </summary>
	public class SclResultExprExpr1 : SclResultExpr
	{
		/// <summary>
		/// The sole child; it is null on error nodes, and the validating constructors never store
		/// null here.
		/// </summary>
		public readonly SclExpr1 Expr1;
		public const string NodeName = "ResultExprExpr1";
		/// <summary>
		/// Returned as the serializer's Key and used nowhere else in this class.
		/// </summary>
		private const long uniqueKey = 637666251575080246L;
		#region Constructors and Factories
	
		/// <summary>
		/// MemberValidation runs in the initializer because C# allows no statements before
		/// this(...); it either throws ArgumentNullException naming Expr1 or returns true, so expr1
		/// is forwarded.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SclResultExprExpr1(SclExpr1 expr1) : this(MemberValidation(expr1) ? expr1 : null, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#pragma warning disable 219 // Preserve signature
		private static bool MemberValidation(SclExpr1 expr1)
		#pragma warning restore 219
		{
			string nullArgName =
						expr1 is null ? "Expr1" :
						null;
			if(nullArgName != null) throw new System.ArgumentNullException(nullArgName,"SclResultExprExpr1 must not contain null members.");
			return true;
		}

		/// <summary>
		/// Storing path reached after validation and from the serializer; the int filler only
		/// separates this signature from the validating one-argument constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#pragma warning disable 219 // Pereserve signature
		protected SclResultExprExpr1(SclExpr1 expr1, int __filler) : base(0)
		#pragma warning restore 219
		{
			Expr1 = expr1;
		}

		/// <summary>
		/// Validated variant that keeps the source location; the ref parameter comes first in the
		/// protected overload, so the two signatures differ.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SclResultExprExpr1(SclExpr1 expr1, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr1) ? expr1 : null)
		{
		
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SclResultExprExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo, SclExpr1 expr1) : base(ref locationInfo, false)
		{
			Expr1 = expr1;
		}

		/// <summary>
		/// Error constructors store no child, so Expr1 stays null; NodeFactory builds error nodes
		/// through the text overload and the ref-location overload, the latter with isError set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SclResultExprExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#pragma warning disable 219 // Preserve signature
		protected internal SclResultExprExpr1(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
		#pragma warning restore 219

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SclResultExprExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#pragma warning disable 219 // Preserve signature
		protected SclResultExprExpr1(Zenletia.Common.AST.PlainAtom node) : base(node) {}
		#pragma warning restore 219
	
		#endregion
	
		#region EntityProperties
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SclConstants.ResultExprExpr1;

		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch(index)
			{
				case 0 : return slot.Fill(Expr1);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/// <summary>
		/// Created on the first access to Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SclResultExprExpr1, SclResultExprExpr1.Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion

		#region Methods

		/// <summary>
		/// A null expr1 keeps the current child, so Copy() with no arguments produces a node with
		/// the same Expr1; TrackCopy is handed the new node and the token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SclResultExprExpr1 Copy(SclExpr1 expr1 = default(SclExpr1), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SclResultExprExpr1 result = SclEmit.Instance.CreateResultExprExpr1(expr1 ?? Expr1);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Emits a new node from ctx.Apply(Expr1); Expr1 is readonly, so this node is not changed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateResultExprExpr1(ctx.Apply(Expr1));

		}

		#endregion

		#region Factory
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SclResultExprExpr1, SclResultExprExpr1.Builder>
		{
			#region Methods

			protected override SclResultExprExpr1 CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new SclResultExprExpr1(ref location);

			protected override SclResultExprExpr1 CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new SclResultExprExpr1(text);

			public override Builder CreateBuilder(SclResultExprExpr1 node) => new Builder(node);

			#endregion
		}
		#endregion

		#region Serializer
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclResultExprExpr1>
		{
			#region Properties

			public override long Key => uniqueKey;

			#endregion

			#region Methods

			protected override void WriteChildren(SclResultExprExpr1 node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Expr1);
			}

			/// <summary>
			/// Reads the single child that WriteChildren wrote and uses the filler constructor,
			/// which skips the null check.
			/// </summary>
			protected override SclResultExprExpr1 CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SclResultExprExpr1(((SclExpr1) ctx.Read()), 0);
			}
			#endregion
		}
		#endregion

		#region Builder
		/// <summary>
		/// Builder holding one editable member, seeded from the origin node when one is given.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SclResultExprExpr1>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<SclExpr1> expr1;

			public Builder(SclResultExprExpr1 origin = null) : base(origin)
			{
				if(origin != null)
				{
					expr1.Value = origin.Expr1;
				}
			}

			public override int TypeId => SclConstants.ResultExprExpr1;

			public SclExpr1 Expr1
			{
				get => expr1.Value;
				// A null value is rejected here at assignment rather than at build time.
				set => expr1.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr1 value can't be null."), this);
			}

			public TBuilder GetExpr1Builder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclExpr1
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclExpr1, TNode, TBuilder>(factory, ref expr1);

			public void SetExpr1Builder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclExpr1 => expr1.SetBuilder(builder,this);

			public Zenletia.Common.AST.MemberProxy<SclExpr1> GetExpr1Slot() => CreateMemberProxy(this, (builder) => ref builder.expr1);

			/// <summary>
			/// With an origin, the node is copied and CopyTrackerToken is passed on. Otherwise
			/// SclEmit creates a new node, and an ArgumentNullException from it becomes the base
			/// class's missing-member exception.
			/// </summary>
			protected override SclResultExprExpr1 BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(expr1.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SclEmit.Instance.ResultExprExpr1(expr1.GetValue());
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
