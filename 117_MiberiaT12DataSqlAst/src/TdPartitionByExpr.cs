/*
 * Represents a partitioning level defined by a single required expression, plus the optional
 * add-constant held by the TdPartitioningLevel base. Nodes come from validating constructors, from
 * the Builder (which copies an origin or creates through TdEmit), or from the Serializer, which
 * skips validation. GetSlot and the serializer both use the order Expr, then AddConstant.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdPartitionByExpr : TdPartitioningLevel
	{
		public const string NodeName = "PartitionByExpr";

		[FirstAttribute]
		public readonly SqlExpr Expr;

		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized output.
		/// </summary>
		private const long uniqueKey = 639276723624231778L;

		/// <summary>
		/// Validation sits in the chained argument because no statement may run before : this(...);
		/// a null expr throws here, otherwise expr passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdPartitionByExpr(SqlExpr expr, Option<TdAddConstant> addConstant): 
			this(MemberValidation(expr)? expr: null, addConstant, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr)
		{
			string paramName = null;
			if (expr == null)
				paramName = "Expr";

			if (paramName != null)
				throw new ArgumentNullException(paramName, "TdPartitionByExpr must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unvalidated constructor: the int parameter only separates this overload from the
		/// validating one with the same member types. CreateObject calls it, so a deserialized null
		/// Expr is not rejected.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdPartitionByExpr(SqlExpr expr, Option<TdAddConstant> addConstant, int __filler) : 
			base(addConstant, 0)
		{
			this.Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		internal TdPartitionByExpr(SqlExpr expr, Option<TdAddConstant> addConstant, ref LocationInfo locationInfo) : 
			this(ref locationInfo, MemberValidation(expr)? expr: null, addConstant)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdPartitionByExpr(ref LocationInfo locationInfo, SqlExpr expr, Option<TdAddConstant> addConstant) : 
			base(ref locationInfo, addConstant)
		{
			this.Expr = expr;
		}

		/// <summary>
		/// Error-node constructors leave Expr null. The LocationInfo-only overload passes isError
		/// true, and NodeFactory uses it and the text overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdPartitionByExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdPartitionByExpr(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdPartitionByExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdPartitionByExpr(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.PartitionByExpr;
			}
		}
		/// <summary>
		/// Slot 0 is Expr and slot 1 is AddConstant, matching SlotCount of 2; any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(this.Expr);
			else if (index == 1)
				return this.AddConstant.Fill(ref slot);
			else
				throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// Built on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdPartitionByExpr, TdPartitionByExpr.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new TdPartitionByExpr.NodeFactory());
			}
		}

		/// <summary>
		/// Changes only the add-constant; the omitted expr argument is null, which Copy reads as
		/// keeping the current Expr.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdPartitioningLevel CopyPartitioningLevel(Nullable<Option<TdAddConstant>> addConstant, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(
				addConstant: addConstant,
				trackerTokenSource: trackerTokenSource
			);
		}

		/// <summary>
		/// A null expr keeps the current one. A missing Nullable keeps the current constant, while
		/// any supplied Option, empty or not, replaces it. TrackCopy links the new node to this
		/// one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdPartitionByExpr Copy(SqlExpr expr = null, Nullable<Option<TdAddConstant>> addConstant = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdEmit.Instance.CreatePartitionByExpr(expr ?? this.Expr, addConstant.HasValue? addConstant.Value: this.AddConstant);
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreatePartitionByExpr(
				expr: ctx.Apply(Expr),
				addConstant: ctx.Apply(AddConstant)
			);
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdPartitionByExpr, TdPartitionByExpr.Builder>
		{
			protected override TdPartitionByExpr CreateErrorNode(ref LocationInfo location)
			{
				return new TdPartitionByExpr(ref location);
			}

			protected override TdPartitionByExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdPartitionByExpr(text);
			}

			public override TdPartitionByExpr.Builder CreateBuilder(TdPartitionByExpr node)
			{
				return new TdPartitionByExpr.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdPartitionByExpr>
		{
			public override long Key
			{
				get
				{
					return TdPartitionByExpr.uniqueKey;
				}
			}

			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdPartitionByExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Expr);
				node.AddConstant.Serialize(ctx);
			}

			/// <summary>
			/// Reads in the written order and builds through the unvalidated constructor.
			/// </summary>
			protected override TdPartitionByExpr CreateObject(SerializerContext ctx)
			{
				return new TdPartitionByExpr(
					(SqlExpr) ctx.Read(),
					Option<TdAddConstant>.Read(ctx),
					0
				);
			}
		}
		

		/// <summary>
		/// Expr is required, so its setter throws on null; AddConstant is optional and its setter
		/// takes null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdPartitionByExpr>
		{
			private BaseBuilder.Member<SqlExpr> expr;
			
			public SqlExpr Expr
			{
				get
				{
					return this.expr.Value;
				}
				set
				{
					this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
				}
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
			{
				this.expr.SetBuilder(builder, this);
			}

			/// <summary>
			/// The static lambda returns a ref to the field, so the proxy edits this builder's
			/// member directly.
			/// </summary>
			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return BaseBuilder.CreateMemberProxy<TdPartitionByExpr.Builder, SqlExpr>(this, static builder => ref builder.expr);
			}
			

			private BaseBuilder.Member<TdAddConstant> addConstant;
			
			public TdAddConstant AddConstant
			{
				get
				{
					return this.addConstant.Value;
				}
				set
				{
					this.addConstant.SetValue(value, this);
				}
			}
			public TBuilder GetAddConstantBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdAddConstant where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<TdAddConstant, TNode, TBuilder>(factory, ref this.addConstant);
			}

			public void SetAddConstantBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdAddConstant
			{
				this.addConstant.SetBuilder(builder, this);
			}

			public MemberProxy<TdAddConstant> GetAddConstantSlot()
			{
				return BaseBuilder.CreateMemberProxy<TdPartitionByExpr.Builder, TdAddConstant>(this, static builder => ref builder.addConstant);
			}
			

			/// <summary>
			/// Copies the origin's Expr, and its constant only when one is present.
			/// </summary>
			public Builder(TdPartitionByExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					
				this.expr.Value = origin.Expr;
				
				if (origin.AddConstant.HasValue)
				{
					this.addConstant.Value = origin.AddConstant.Value;
				}
				}
			}
			
			public override int TypeId 
			{
				get
				{
					return TdConstants.PartitionByExpr;
				}
			}

			/// <summary>
			/// With an origin, the result is a copy whose constant comes from a nested builder if
			/// set, else the stored value, and is always passed so it replaces the origin's.
			/// Otherwise TdEmit creates the node, and an ArgumentNullException for a missing Expr
			/// becomes the builder's missing-member exception.
			/// </summary>
			protected override TdPartitionByExpr BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(
						expr: this.expr.GetValue(),
						addConstant: Option.New(this.addConstant.Builder?.Build() ?? this.addConstant.Value),
						trackerTokenSource: CopyTrackerToken
					);

				try
				{
					return TdEmit.Instance.PartitionByExpr(
						expr: this.expr.GetValue(),
						addConstant: this.addConstant.Builder?.Build() ?? this.addConstant.Value
					);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
