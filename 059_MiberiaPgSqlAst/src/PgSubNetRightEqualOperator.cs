/*
 * Represents a binary SQL expression node with three children (a left SqlExpr, a PgOperator and a
 * right SqlExpr) on top of PgBinaryOperatorBase. The validating constructors reject null children
 * before delegating to protected overloads. The error-node constructors wrap only a location or
 * raw text. Copy and Replace create new nodes through PgEmit, and the nested Builder either copies
 * its origin or asks PgEmit for a fresh node. GetSlot, the Serializer's WriteChildren and
 * CreateObject all use the order Left, Operator, Right, and they must keep agreeing on it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
	public class PgSubNetRightEqualOperator : PgBinaryOperatorBase
	{
		public const string NodeName = "SubNetRightEqualOperator";

		/// <summary>
		/// Created on the first read of Factory and then reused for every later read.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Serializer unique key. Should be a fixed distinct 64-bit integer.
		/// </summary>
		private const long uniqueKey = 639276723731985025L;

		/// <summary>
		/// Alias of the inherited Operator child, with no storage of its own.
		/// </summary>
		public PgOperator SubNetRightEqual => Operator;

		protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;

		#region constructors

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes left
		/// through unchanged, and the base constructor runs only when all three children are
		/// non-null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgSubNetRightEqualOperator(SqlExpr left, PgOperator @operator, SqlExpr right)
			: this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr left, PgOperator @operator, SqlExpr right)
		{
			// Names only the first null member, checked in the order Left, Operator, Right; with
			// both left and right null, for example, the exception names Left.
			string nullArg = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
			if (nullArg != null)
				throw new ArgumentNullException(nullArg, "PgSubNetRightEqualOperator must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart from the validating one with the same
		/// children. It skips the null check, and the Serializer relies on it when rebuilding nodes
		/// from stored children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgSubNetRightEqualOperator(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
			: base(left, @operator, right, 0)
		{
		}

		/// <summary>
		/// Runs the same null check as the three-argument constructor but also passes the parse
		/// location to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgSubNetRightEqualOperator(SqlExpr left, PgOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgSubNetRightEqualOperator(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
			: base(ref locationInfo, left, @operator, right)
		{
		}

		/// <summary>
		/// Passes isError through as given; the location-only constructor below always passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgSubNetRightEqualOperator(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PgSubNetRightEqualOperator(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PgSubNetRightEqualOperator(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgSubNetRightEqualOperator(PlainAtom node)
			: base(node)
		{
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
			=> PgConstants.SubNetRightEqualOperator;

		/// <summary>
		/// Index 0 is Left, 1 is Operator and 2 is Right, matching SlotCount of 3; any other index,
		/// negative ones included, throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) => index switch
		{
			0 => slot.Fill(Left),
			1 => slot.Fill(Operator),
			2 => slot.Fill(Right),
			_ => throw new ArgumentException("Index out of bounds"),
		};

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<PgSubNetRightEqualOperator, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		protected override PgBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(left, right, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		public PgSubNetRightEqualOperator Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null left or right means keep the current child, so calling Copy() with no
			// arguments rebuilds a node with the same children. The operator is always carried
			// over unchanged.
			PgSubNetRightEqualOperator def = PgEmit.Instance.CreateSubNetRightEqualOperator((left ?? Left), Operator, (right ?? Right));
			this.TrackCopy(def, trackerTokenSource);
			return def;
		}

		/// <summary>
		/// Unlike Copy, Replace passes all three children through the context, the operator
		/// included.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> PgEmit.Instance.CreateSubNetRightEqualOperator((ctx.Apply(Left)), (ctx.Apply(Operator)), (ctx.Apply(Right)));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgSubNetRightEqualOperator, Builder>
		{
			protected override PgSubNetRightEqualOperator CreateErrorNode(ref LocationInfo location)
				=> new PgSubNetRightEqualOperator(ref location);

			protected override PgSubNetRightEqualOperator CreateErrorNode(Sequence<PlainAtom> text)
				=> new PgSubNetRightEqualOperator(text);

			public override Builder CreateBuilder(PgSubNetRightEqualOperator node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgSubNetRightEqualOperator>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(PgSubNetRightEqualOperator node, SerializerContext ctx)
			{
				// This write order must match CreateObject, which reads back two SqlExpr values
				// around one PgOperator in the same sequence.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			/// <summary>
			/// Uses the filler constructor, so a deserialized node skips the null check and gets no
			/// location.
			/// </summary>
			protected override PgSubNetRightEqualOperator CreateObject(SerializerContext ctx)
				=> new PgSubNetRightEqualOperator((SqlExpr)ctx.Read(), (PgOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgSubNetRightEqualOperator>
		{
			/// <summary>
			/// Only the two expression children are held here; the builder offers no way to set the
			/// operator.
			/// </summary>
			private Member<SqlExpr> left;
			private Member<SqlExpr> right;
			public Builder(PgSubNetRightEqualOperator origin = null)
				: base(origin)
			{
				// Seeds the members from the origin, so any child left untouched keeps its
				// original value when built.
				if (origin != null)
				{
					this.left.Value = origin.Left;
					this.right.Value = origin.Right;
				}
			}

			public override int TypeId =>
				PgConstants.SubNetRightEqualOperator;

			public SqlExpr Left
			{
				get { return left.Value; }
				set
				{
					// Null is rejected at once; a member that is never set is caught later in
					// BuildImpl.
					this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns a nested builder for the left child through GetBuilder on the left member
			/// field.
			/// </summary>
			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
					=> GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				left.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetLeftSlot()
				=> CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);

			public SqlExpr Right
			{
				get { return right.Value; }
				set
				{
					this.right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
				}
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
					=> GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				right.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetRightSlot()
				=> CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);

			protected override PgSubNetRightEqualOperator BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy, which keeps the origin's
				// operator and hands CopyTrackerToken to TrackCopy.
				if (Origin != null)
					return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					return PgEmit.Instance.SubNetRightEqualOperator(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException from the emitter, such as one caused by an unset
					// member, is rethrown as the exception built by GetMissingMemberException.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
