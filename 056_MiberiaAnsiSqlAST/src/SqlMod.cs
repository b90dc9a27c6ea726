/*
 * Represents a SQL multiplication-style modulo expression written with % as an immutable node with
 * three children: left operand, operator token and right operand. Nodes come from the validating
 * constructors, from SqlEmit through Copy and Replace, from the nested Serializer when reading a
 * stream, or from the nested Builder. The Builder collects operands and then either copies an
 * origin node or asks SqlEmit for a new one. The child order Left, Operator, Right is shared by
 * GetSlot, the serializer's write and read and the constructors, so these must change together.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;

    [Category("Operator", true, false), GrammarElement("%", true, false)]
    public class SqlMod : SqlCalculationOperation
    {
		public const string NodeName = "Mod";

		private static NodeFactory factory;

		/// <summary>
		/// Returned as Serializer.Key so serialized data can be matched to this node type; SqlMult
		/// uses a different value.
		/// </summary>
		private const long uniqueKey = 639276723486073776L;

		public SqlOperator Modulo => Operator;

		/// <summary>
		/// Puts % on the same level as *, since SqlMult returns the same value.
		/// </summary>
		protected internal override Precedence Precedence => Precedence.Multiplicative;

		/// <summary>
		/// Rejects any null member before chaining to the filler constructor. The ternary always
		/// yields left, because MemberValidation either returns true or throws. Placing the check
		/// inside the argument list lets it run before the base constructor, since a constructor
		/// initializer cannot hold statements.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlMod(SqlExpr left, SqlOperator @operator, SqlExpr right)
		    : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }

		/// <summary>
		/// Checks Left, Operator and Right in that order and names only the first null one; for
		/// example, with left and right both null the exception reports "Left".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
		{
			var name = left == null ? "Left"
			               : @operator == null ? "Operator"
			               : right == null ? "Right"
			               : default(string);
			if (name != null)
			    throw new ArgumentNullException(name, "SqlMod must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only separates this signature from the validating one. It skips the
		/// null check, which is why the serializer can use it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMod(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler)
		    : base(left, @operator, right, 0)
		{ }

		/// <summary>
		/// Applies the same validation as the three-argument constructor but keeps the source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlMod(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
		    : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlMod(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right)
		    : base(ref locationInfo, left, @operator, right)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlMod(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// NodeFactory uses this to make error nodes from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlMod(Sequence<PlainAtom> text)
		    : base(text)
		{ }

		/// <summary>
		/// Always passes true as the error flag; NodeFactory uses it for error nodes made from a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlMod(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlMod(PlainAtom node)
		    : base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
		    get { return (int)SqlConstants.Mod; }
		}

		/// <summary>
		/// Maps the slot index to a child in fixed order: 0 is Left, 1 is Operator, 2 is Right. Any
		/// index outside 0..2, the range SlotCount reports, throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(Left);
			case 1:
				return slot.Fill(Operator);
			case 2:
				return slot.Fill(Right);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
		    get { return 3; }
		}

		/// <summary>
		/// Created on first access and kept in the static field, so later reads return that
		/// instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlMod, Builder> Factory
		    => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Both copy overrides forward to Copy, so base-class copy paths still produce a SqlMod.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		    => Copy(left, right, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		    => Copy(left, right, trackerTokenSource);

		/// <summary>
		/// A null left or right keeps the current child, so Copy cannot clear a child, and the
		/// operator is always reused. For example, Copy(right: x) gives Left % x. TrackCopy then
		/// records the copy against the token source, which may be null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlMod Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateMod(
				left ?? Left, Operator, right ?? Right);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Unlike Copy, this passes all three children, the operator included, through the replacer
		/// context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		    => SqlEmit.Instance.CreateMod(
			ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Right));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlMod, Builder>
		{
			protected override SqlMod CreateErrorNode(ref LocationInfo location)
			    => new SqlMod(ref location);
			protected override SqlMod CreateErrorNode(Sequence<PlainAtom> text)
			    => new SqlMod(text);
			public override Builder CreateBuilder(SqlMod node)
			    => new Builder(node);
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlMod>
		{
		    public override long Key => uniqueKey;

		    protected override void WriteChildren(SqlMod node, SerializerContext ctx)
		    {
			    ctx.Write<SqlExpr>(node.Left);
			    ctx.Write<SqlOperator>(node.Operator);
			    ctx.Write<SqlExpr>(node.Right);
		    }
		    /// <summary>
		    /// C# evaluates arguments left to right, so the three reads fill Left, Operator and
		    /// Right, mirroring WriteChildren. It uses the non-validating constructor, so no null
		    /// check happens here.
		    /// </summary>
		    protected override SqlMod CreateObject(SerializerContext ctx)
		        => new SqlMod((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlMod>
		{
			/// <summary>
			/// Shared by all builders and created on the first call to GetLeftSlot or GetRightSlot.
			/// </summary>
			private static MemberAccessor<SqlExpr, Builder> leftAccessor;
			private static MemberAccessor<SqlExpr, Builder> rightAccessor;

			/// <summary>
			/// With an origin, starts from its operands, so unassigned members keep the origin's
			/// values; without one, both members start empty.
			/// </summary>
			public Builder(SqlMod origin = null)
			    : base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}
		    public override int TypeId => (int)SqlConstants.Mod;

			#region AST Members

			#region SqlExpr Left

			private Member<SqlExpr> left;
			public SqlExpr Left
			{
				get { return left.Value; }
				set
				{
					// Null is rejected, so Left can only be missing if it was never assigned.
					left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
				}
			}
			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : SqlExpr
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			        => ((IBaseBuilder)this).GetBuilder(factory, ref left);

			/// <summary>
			/// Assigns the Builder for SqlExpr Left that is encapsulated
			/// for delayed execution.
			/// </summary>
			/// <param name = "builder"> The builder. </param>
			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : SqlExpr
			        => left.SetBuilder(builder, this);

			/// <summary>
			/// The lambda returns a reference to the builder's own field, so the proxy acts on that
			/// field rather than on a copy.
			/// </summary>
			public MemberProxy<SqlExpr> GetLeftSlot()
			    => CreateMemberProxy(
				       this,
				       leftAccessor ?? (leftAccessor = new MemberAccessor<SqlExpr, Builder>(b => ref b.left)));

			#endregion
			#region SqlExpr Right

			private Member<SqlExpr> right;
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
			        => ((IBaseBuilder)this).GetBuilder(factory, ref right);

			/// <summary>
			/// Assigns the Builder for SqlExpr Right that is encapsulated
			/// for delayed execution.
			/// </summary>
			/// <param name = "builder"> The builder. </param>
			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : SqlExpr
			        => right.SetBuilder(builder, this);

			public MemberProxy<SqlExpr> GetRightSlot()
			    => CreateMemberProxy(
				       this,
				       rightAccessor ?? (rightAccessor = new MemberAccessor<SqlExpr, Builder>(b => ref b.right)));

			#endregion

			#endregion

			/// <summary>
			/// With an origin, the result is a copy of it that keeps its operator and carries the
			/// builder's copy tracker token. Otherwise SqlEmit creates a new node with the
			/// builder's comments. An ArgumentNullException from that call is replaced by the
			/// exception that GetMissingMemberException returns.
			/// </summary>
			protected override SqlMod BuildImpl()
			{
				if (Origin != null)
				    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
				    return SqlEmit.Instance.Mod(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
				    throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
