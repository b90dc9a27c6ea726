/*
 * Defines an AST node with three children in fixed order: a left SqlExpr, a PgOperator and a right
 * SqlExpr, ranked at relational and type-testing precedence. The internal constructors reject null
 * children before chaining to protected constructors that hand them to the base class. The
 * serializer and error-node paths reach the base constructors without that check. Copy and Replace
 * rebuild the node through PgEmit. The nested Serializer writes and reads the children in the same
 * Left, Operator, Right order. The nested Builder gathers the two operands and yields either a
 * fresh node or a copy of an origin node.
 */
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
	#region PgPathAnyItemOperator Class

	public class PgPathAnyItemOperator : PgBinaryOperatorBase
	{
		public const string NodeName = @"PathAnyItemOperator";
		/// <summary>
		/// Filled by the Factory property on first access and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node type, reported through Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723731970639L;
		/// <summary>
		/// Returns the same object as the base Operator child, under a name specific to this node
		/// kind.
		/// </summary>
		public PgOperator PathAnyItem => Operator;

		#region Auto Implemented by PrecedenceResolverTransform
		protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;
		#endregion

		#region Constructors and Factory
		/// <summary>
		/// Constructs an instance of the <see cref="PgPathAnyItemOperator" /> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgPathAnyItemOperator(SqlExpr left, PgOperator @operator, SqlExpr right)
			: this(MemberValidation(left, @operator, right) ? left : default(SqlExpr), @operator, right, 0)
		{
		}

		/// <summary>
		/// Checks for errors (null nodes) on the given parameters and throws an exception
		/// if any invalid parameter is found.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlExpr left, PgOperator @operator, SqlExpr right)
		{
			// Checks Left, then Operator, then Right, and reports only the first null, so with
			// left and right both null the exception names Left.
			string paramName = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
			if (paramName != null) throw new ArgumentNullException(paramName, "PgPathAnyItemOperator must not contain null members.");
			// Returns true so the call fits inside the constructor-initializer conditional, which
			// makes the check run before any base constructor.
			return true;
		}

		/// <summary>
		/// Performs no null check; the int argument only selects this overload, and
		/// Serializer.CreateObject calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgPathAnyItemOperator(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
			: base(left, @operator, right, 0)
		{
		}

		/// <summary>
		/// Same null check as the three-argument constructor, but also forwards a source location
		/// to the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgPathAnyItemOperator(
			SqlExpr left, PgOperator @operator, SqlExpr right,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(left, @operator, right) ? left : default(SqlExpr),
				@operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgPathAnyItemOperator(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
			: base(ref locationInfo, left, @operator, right)
		{
		}

		/// <summary>
		/// Lets a subclass decide whether the located node is flagged as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgPathAnyItemOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal PgPathAnyItemOperator(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Always passes true for isError, so every node made here is an error node; NodeFactory
		/// uses it for located errors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgPathAnyItemOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PgPathAnyItemOperator(PlainAtom node) : base(node) { }

		/// <summary>
		/// Same PgConstants value as Builder.TypeId, keeping node and builder matched.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.PathAnyItemOperator;

		#region Child acessor
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Left, 1 is Operator and 2 is Right; any other index, negatives and 3
			// included, throws, so SlotCount must stay in step with these cases.
			switch (index)
			{
				case 0: return slot.Fill(Left);
				case 1: return slot.Fill(Operator);
				case 2: return slot.Fill(Right);

				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Returns the number of children of this PgPathAnyItemOperator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		#endregion

		/// <summary>
		/// Gets the class that gets used to create <see cref="PgPathAnyItemOperator"/> instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PgPathAnyItemOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Lets base-class code copy with new operands by forwarding to the typed Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override PgBinaryOperatorBase CopyBinaryOperatorBase(
			SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return Copy(left, right, trackerTokenSource);
		}

		/// <summary>
		/// Creates a copy of this <see cref="PgPathAnyItemOperator"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgPathAnyItemOperator Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps this node's child: Copy(right: x) yields this.Left,
			// this.Operator, x. The operator is always reused because it cannot be passed in.
			var result = PgEmit.Instance.CreatePathAnyItemOperator(left ?? this.Left, this.Operator, right ?? this.Right);
			// Links the new node to this one as its copy through the given token source, which may
			// be null.
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Sends all three children, the operator included, through the replacer and builds a
			// new node from the results.
			return PgEmit.Instance.CreatePathAnyItemOperator(
				ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
		}

        #endregion
        #region Builder

        #region NodeFactory Class

        /// <summary>
        /// Supplies the error-node and builder hooks for the generic factory exposed by the Factory
        /// property.
        /// </summary>
        [ExcludeFromCodeCoverage]
		class NodeFactory : Factory<PgPathAnyItemOperator, Builder>
		{
			protected override PgPathAnyItemOperator CreateErrorNode(ref LocationInfo location)
			{
				return new PgPathAnyItemOperator(ref location);
			}

			protected override PgPathAnyItemOperator CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgPathAnyItemOperator(text);
			}

			public override Builder CreateBuilder(PgPathAnyItemOperator node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer Class

		/// <summary>
		/// Export lets MEF composition find this as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgPathAnyItemOperator>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// This order must match the reads in CreateObject; swapping any two breaks a round
			/// trip.
			/// </summary>
			protected override void WriteChildren(PgPathAnyItemOperator node, SerializerContext ctx)
			{
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override PgPathAnyItemOperator CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three Read calls return Left,
				// Operator and Right in written order.
				return new PgPathAnyItemOperator((SqlExpr) ctx.Read(), (PgOperator) ctx.Read(),
					(SqlExpr) ctx.Read(), 0);
			}
		}
		#endregion
		#region Builder Class

		/// <summary>
		/// Holds only the two operands. A fresh build passes no operator to PgEmit, and a copy
		/// keeps the origin's operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgPathAnyItemOperator>
		{
			BaseBuilder.Member<SqlExpr> left;
			BaseBuilder.Member<SqlExpr> right;

			public Builder(PgPathAnyItemOperator origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.left.Value = origin.Left;
					this.right.Value = origin.Right;
				}
			}

			public override int TypeId => PgConstants.PathAnyItemOperator;

			public SqlExpr Left
			{
				get => this.left.Value;
				// Null is rejected when set rather than at build time.
				set => this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref left);
			}

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				left.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda gives the proxy direct access to this builder's live left
			/// field.
			/// </summary>
			public MemberProxy<SqlExpr> GetLeftSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.left);

			public SqlExpr Right
			{
				get => this.right.Value;
				set => this.right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref right);
			}

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				right.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetRightSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.right);

			protected override PgPathAnyItemOperator BuildImpl()
			{
				if (this.Origin == null)
				{
					try
					{
						return PgEmit.Instance.PathAnyItemOperator(left.GetValue(), right.GetValue(), Comments);
					} catch(ArgumentNullException e) {
						// A missing operand comes out of PgEmit as ArgumentNullException and is
						// rethrown as the builder's missing-member exception.
						throw GetMissingMemberException(e);
					}
				}

				// With an origin the build is a copy: an operand whose GetValue returns null falls
				// back to the origin's child through Copy, and CopyTrackerToken links the result
				// to the origin.
				return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
