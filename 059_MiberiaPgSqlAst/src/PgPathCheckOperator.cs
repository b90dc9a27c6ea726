/*
 * Defines an AST node made of a left SqlExpr, a PgOperator and a right SqlExpr, held in that slot
 * order and ranked with relational and type-testing operators. Public-facing constructors validate
 * all three children before delegating to protected constructors that pass them to the base class.
 * Error nodes and deserialized nodes take other constructor paths without that validation. New
 * instances from Copy, Replace and the Builder all come from PgEmit, and copies are registered
 * through TrackCopy. Serializer and Builder are nested types that depend on the child order and
 * the PgConstants type id used here.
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
	#region PgPathCheckOperator Class

	public class PgPathCheckOperator : PgBinaryOperatorBase
	{
		public const string NodeName = @"PathCheckOperator";
		/// <summary>
		/// Lazily created by the Factory property and cached for later calls.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723731973420L;
		/// <summary>
		/// An alias for the base Operator child.
		/// </summary>
		public PgOperator PathCheck => Operator;

		#region Auto Implemented by PrecedenceResolverTransform
		protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;
		#endregion

		#region Constructors and Factory
		/// <summary>
		/// Constructs an instance of the <see cref="PgPathCheckOperator" /> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgPathCheckOperator(SqlExpr left, PgOperator @operator, SqlExpr right)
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
			// Only the first null in the order Left, Operator, Right is named, even if several are
			// null.
			string paramName = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
			if (paramName != null) throw new ArgumentNullException(paramName, "PgPathCheckOperator must not contain null members.");
			// The true result exists so validation can run inside the this(...) initializer,
			// before the base constructor runs.
			return true;
		}

		/// <summary>
		/// The unused int only picks this overload apart from the validating one; it performs no
		/// null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgPathCheckOperator(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
			: base(left, @operator, right, 0)
		{
		}

		/// <summary>
		/// Validating constructor that also carries a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgPathCheckOperator(
			SqlExpr left, PgOperator @operator, SqlExpr right,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(left, @operator, right) ? left : default(SqlExpr),
				@operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgPathCheckOperator(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
			: base(ref locationInfo, left, @operator, right)
		{
		}

		/// <summary>
		/// isError is chosen by the caller, unlike the ref-location constructor below, which always
		/// passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgPathCheckOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Error node built from raw text, used by NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgPathCheckOperator(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal PgPathCheckOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PgPathCheckOperator(PlainAtom node) : base(node) { }

		/// <summary>
		/// Must equal Builder.TypeId, since both return PgConstants.PathCheckOperator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.PathCheckOperator;

		#region Child acessor
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0, 1 and 2 give Left, Operator and Right; any other value throws
			// ArgumentException, matching SlotCount of 3.
			switch (index)
			{
				case 0: return slot.Fill(Left);
				case 1: return slot.Fill(Operator);
				case 2: return slot.Fill(Right);

				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Returns the number of children of this PgPathCheckOperator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		#endregion

		/// <summary>
		/// Gets the class that gets used to create <see cref="PgPathCheckOperator"/> instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PgPathCheckOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Base-class copy hook that forwards to the typed Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override PgBinaryOperatorBase CopyBinaryOperatorBase(
			SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return Copy(left, right, trackerTokenSource);
		}

		/// <summary>
		/// Creates a copy of this <see cref="PgPathCheckOperator"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgPathCheckOperator Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each null argument falls back to the current child, so Copy() with no arguments
			// rebuilds the same three children; Operator is never replaced here.
			var result = PgEmit.Instance.CreatePathCheckOperator(left ?? this.Left, this.Operator, right ?? this.Right);
			// Registers the result as a copy of this node using the supplied token source.
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, the operator too, passes through ctx.Apply before PgEmit builds the
			// replacement.
			return PgEmit.Instance.CreatePathCheckOperator(
				ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
		}

        #endregion
        #region Builder

        #region NodeFactory Class

        /// <summary>
        /// Creates error nodes from a location or from text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
		class NodeFactory : Factory<PgPathCheckOperator, Builder>
		{
			protected override PgPathCheckOperator CreateErrorNode(ref LocationInfo location)
			{
				return new PgPathCheckOperator(ref location);
			}

			protected override PgPathCheckOperator CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgPathCheckOperator(text);
			}

			public override Builder CreateBuilder(PgPathCheckOperator node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer Class

		/// <summary>
		/// MEF discovers this serializer through the ISerializerDelegate export.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgPathCheckOperator>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes Left, Operator, Right; CreateObject reads in exactly this order.
			/// </summary>
			protected override void WriteChildren(PgPathCheckOperator node, SerializerContext ctx)
			{
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override PgPathCheckOperator CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads line up with WriteChildren;
				// the filler overload skips validation.
				return new PgPathCheckOperator((SqlExpr) ctx.Read(), (PgOperator) ctx.Read(),
					(SqlExpr) ctx.Read(), 0);
			}
		}
		#endregion
		#region Builder Class

		/// <summary>
		/// Collects only the left and right operands; the operator comes from the origin when
		/// copying and is not passed to PgEmit when building fresh.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgPathCheckOperator>
		{
			BaseBuilder.Member<SqlExpr> left;
			BaseBuilder.Member<SqlExpr> right;

			public Builder(PgPathCheckOperator origin = null)
				: base(origin)
			{
				// Starting from origin's operands lets a caller replace one side and keep the
				// other.
				if (origin != null)
				{
					this.left.Value = origin.Left;
					this.right.Value = origin.Right;
				}
			}

			public override int TypeId => PgConstants.PathCheckOperator;

			public SqlExpr Left
			{
				get => this.left.Value;
				// Setting null throws immediately instead of failing later in BuildImpl.
				set => this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
			}

			/// <summary>
			/// Gets a child builder for the left operand from the factory, tied to the left member
			/// by reference.
			/// </summary>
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
			/// The proxy reaches the left field through a ref lambda, so its edits land on this
			/// builder.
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

			protected override PgPathCheckOperator BuildImpl()
			{
				// No origin means a fresh node from PgEmit, with the collected Comments attached.
				if (this.Origin == null)
				{
					try
					{
						return PgEmit.Instance.PathCheckOperator(left.GetValue(), right.GetValue(), Comments);
					} catch(ArgumentNullException e) {
						// Converts PgEmit's null-argument failure into the builder's
						// missing-member exception.
						throw GetMissingMemberException(e);
					}
				}

				// Copies the origin; a null operand keeps the origin's child, and CopyTrackerToken
				// ties the copy to it.
				return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
