// Added: the first commit uses this node class (PgEmit, the delegate provider, the matchers and the
// parser take it) but does not hold it; written from its callers, in the form of its sibling PgIsAboveOperator.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
	#region Node

	/// <summary>
	/// Binary node for the "right contained" operator: a left expression, the operator token and a right
	/// expression, none of which may be null when built through the validating constructors.
	/// </summary>
	public class PgRightContainedOperator
		:PgBinaryOperatorBase
	{
		/// <summary>
		/// Name of the equivalent AST node type, derived from the original class name
		/// </summary>
		public const string NodeName = "RightContainedOperator";
		/// <summary>
		/// Created on the first read of Factory and kept for every later read; it stays null until
		/// then.
		/// </summary>
		private static PgRightContainedOperator.NodeFactory factory;
		/// <summary>
		/// Serves as the Serializer's Key, linking stored data to this node type. The sibling
		/// classes here each hold a different value, and the values must stay distinct.
		/// </summary>
		private const long uniqueKey = 639276723706323441L;

		/// <summary>
		/// Returns the same token as Operator, under the operator's own name.
		/// </summary>
		public PgOperator RightContained
		{
			get { return this.Operator; }
		}

		/// Basic operator precedence
		protected override AnsiSql.AST.Precedence Precedence
		{
			// Shares the RelationalAndTypeTesting precedence level; changing it alters where
			// parentheses are needed when the node is printed next to other operators.
			get { return AnsiSql.AST.Precedence.RelationalAndTypeTesting; }
		}

		/// <summary>
		/// PgRightContainedOperator constructor.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// At least one of the parameters is null.
		/// </exception>
		[ExcludeFromCodeCoverage]
		internal PgRightContainedOperator(SqlExpr left, PgOperator @operator, SqlExpr right)
			:
			this(MemberValidation(left, @operator, right) ? left : default(SqlExpr), @operator, right, 0)
		{
		}

		/// <summary>
		/// Either throws or returns true. It runs inside a conditional in the this(...)
		/// initializer, which is the only place checks can run before chaining. Because the result
		/// is always true, left is passed on as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr left, PgOperator @operator, SqlExpr right)
		{
			// Tests the members in the fixed order Left, Operator, Right and names the first null
			// only. For example, when all three are null, the exception names "Left".
			var paramName =
				left is null ? "Left"
				: @operator is null ? "Operator"
				: right is null ? "Right"
				: default;
			if(!(paramName is null))
			{
				throw new ArgumentNullException(paramName, "PgRightContainedOperator must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument is ignored and only separates this signature from the validating
		/// three-argument one. No null check runs here, and the Serializer relies on that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgRightContainedOperator(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler) : base(left, @operator, right, 0)
		{
		}

		/// <summary>
		/// Validates and then chains to the overload that takes the location first. The swapped
		/// order is what tells the two four-argument constructors apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgRightContainedOperator(SqlExpr left, PgOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
			:
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default(SqlExpr), @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgRightContainedOperator(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right) : base(ref locationInfo, left, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgRightContainedOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// NodeFactory builds error nodes from raw text through this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgRightContainedOperator(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Always passes true for isError, so the result is an error node; NodeFactory calls it for
		/// a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgRightContainedOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected PgRightContainedOperator(PlainAtom node) : base(node)
		{
		}

		#region Children

		/// <summary>
		/// Must equal Builder.TypeId so a node and its builder agree on the type number.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.RightContainedOperator; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Left, 1 is Operator and 2 is Right, matching both SlotCount and the order
			// the Serializer writes.
			switch(index)
			{
				case 0:
					return slot.Fill(this.Left);
				case 1:
					return slot.Fill(this.Operator);
				case 2:
					return slot.Fill(this.Right);
				// Any index outside 0 to 2, such as 3, throws an ArgumentException.
				default :
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PgRightContainedOperator, Builder> Factory
		{
			// Creates the factory lazily on first use and returns the same instance afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgRightContainedOperator, Builder>
		{
			protected override PgRightContainedOperator CreateErrorNode(ref LocationInfo location)
			{
				return new PgRightContainedOperator(ref location);
			}

			protected override PgRightContainedOperator CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgRightContainedOperator(text);
			}

			public override Builder CreateBuilder(PgRightContainedOperator node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Behavior

		/// <summary>
		/// Lets base-class code replace the operands and still get a PgRightContainedOperator back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override PgBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, right, trackerTokenSource);
		}

		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		public PgRightContainedOperator Copy(SqlExpr left = default(SqlExpr), SqlExpr right = default(SqlExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// Each null argument falls back to the current child, so Copy() alone reproduces the
			// node and cannot clear a child. The operator token is never replaced here.
			var copy = PgEmit.Instance.CreateRightContainedOperator(left ?? this.Left, this.Operator, right ?? this.Right);
			// Passes the copy and the token source, which defaults to null, to the base TrackCopy.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer is also applied to the operator, which Copy never changes.
			return PgEmit.Instance.CreateRightContainedOperator(
				ctx.Apply(this.Left),
				ctx.Apply(this.Operator),
				ctx.Apply(this.Right)
			);
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Marked for MEF export as an ISerializerDelegate so a composition container can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgRightContainedOperator>
		{
			#region ISerializerDelegateMembers

			public override long Key
			{
				get { return uniqueKey; }
			}

			#endregion
			/// <summary>
			/// The write order Left, Operator, Right must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(PgRightContainedOperator node, SerializerContext ctx)
			{
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override PgRightContainedOperator CreateObject(SerializerContext ctx)
			{
				// Reads back in write order and goes through the constructor taking the trailing
				// 0, which skips MemberValidation.
				return new PgRightContainedOperator(
					(SqlExpr) ctx.Read(),
					(PgOperator) ctx.Read(),
					(SqlExpr) ctx.Read(),
					0
);
			}
		}

		#endregion

		/// <summary>
		/// PgRightContainedOperator builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgRightContainedOperator>
		{
			/// <summary>
			/// The builder tracks only the operands; it holds no member for the operator token.
			/// </summary>
			private Member<SqlExpr> left;
			private Member<SqlExpr> right;

			/// <summary>
			/// Seeds both members from a given origin, so anything not changed afterwards keeps the
			/// origin's child.
			/// </summary>
			public Builder(PgRightContainedOperator origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{
				get { return PgConstants.RightContainedOperator; }
			}

			public SqlExpr Left
			{
				get { return left.Value; }
				set
				{
					// Null fails immediately here instead of when the node is built.
					left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
				}
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by ref so the base can set the nested builder on this field
				// itself.
				return GetBuilder(factory, ref left);
			}

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				left.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetLeftSlot()
			{
				// The static lambda yields a ref to the field, giving the proxy direct access to
				// this builder's member without capturing state.
				return CreateMemberProxy(this, static builder => ref builder.left);
			}

			public SqlExpr Right
			{
				get { return right.Value; }
				set
				{
					right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
				}
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref right);
			}

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				right.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetRightSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.right);
			}

			protected override PgRightContainedOperator BuildImpl()
			{
				// With an origin the node is copied. Since Copy treats null as keep, an empty
				// member yields the origin's child, and the origin's operator stays.
				if(Origin != null)
				{
					/* Copy */
					return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				}

				/* Emit */
				try
				{
					// Without an origin the node comes from PgEmit, which is given the two
					// operands and Comments but no operator.
					return PgEmit.Instance.RightContainedOperator(left.GetValue(), right.GetValue(), Comments);
				}
				catch(ArgumentNullException ex)
				{
					// Turns the ArgumentNullException into the base builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	#endregion
}
