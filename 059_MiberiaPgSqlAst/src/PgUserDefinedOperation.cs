/*
 * Models a binary SQL expression node whose children are a left SqlExpr, a PgOperator and a right
 * SqlExpr, derived from PgBinaryOperatorBase. Constructors that take children check them for null
 * first and then hand them to a protected overload. Error-node constructors keep only a location
 * or raw text. New instances come from PgEmit in Copy, Replace and the nested Builder's BuildImpl.
 * The nested Serializer stores the children in slot order and reads them back in that same order,
 * so GetSlot, WriteChildren and CreateObject must stay in step.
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
	public class PgUserDefinedOperation : PgBinaryOperatorBase
	{
		public const string NodeName = "UserDefinedOperation";

		/// <summary>
		/// Built lazily by the Factory property and cached after the first access.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Serializer unique key. Should be a fixed distinct 64-bit integer.
		/// </summary>
		private const long uniqueKey = 639276723731987132L;

		/// <summary>
		/// Exposes the inherited Operator child under another name; it stores nothing itself.
		/// </summary>
		public PgOperator UserDefinedOperator => Operator;

		protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;

		#region constructors

		/// <summary>
		/// Validation happens in the constructor initializer: MemberValidation returns true or
		/// throws, so left always reaches the protected overload unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgUserDefinedOperation(SqlExpr left, PgOperator @operator, SqlExpr right)
			: this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr left, PgOperator @operator, SqlExpr right)
		{
			// Only the first null member is reported, in the order Left, Operator, Right; a null
			// operator and a null right yield "Operator".
			string nullArg = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
			if (nullArg != null)
				throw new ArgumentNullException(nullArg, "PgUserDefinedOperation must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter exists only to tell this overload apart from the checked one. No null
		/// check happens here, which is what the Serializer uses on deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgUserDefinedOperation(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
			: base(left, @operator, right, 0)
		{
		}

		/// <summary>
		/// Checked like the three-argument constructor, but it also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgUserDefinedOperation(SqlExpr left, PgOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgUserDefinedOperation(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
			: base(ref locationInfo, left, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgUserDefinedOperation(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PgUserDefinedOperation(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always marks the node as an error node by passing isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgUserDefinedOperation(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgUserDefinedOperation(PlainAtom node)
			: base(node)
		{
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
			=> PgConstants.UserDefinedOperation;

		/// <summary>
		/// Slots run Left (0), Operator (1), Right (2), consistent with SlotCount being 3; any
		/// index outside 0 to 2 throws ArgumentException.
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
		public static Factory<PgUserDefinedOperation, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		protected override PgBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(left, right, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		public PgUserDefinedOperation Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null arguments keep the existing children, and the operator is never replaced, so
			// Copy can swap only the expressions.
			PgUserDefinedOperation def = PgEmit.Instance.CreateUserDefinedOperation((left ?? Left), Operator, (right ?? Right));
			this.TrackCopy(def, trackerTokenSource);
			return def;
		}

		/// <summary>
		/// Every child, the operator included, goes through ctx.Apply before PgEmit creates the new
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> PgEmit.Instance.CreateUserDefinedOperation((ctx.Apply(Left)), (ctx.Apply(Operator)), (ctx.Apply(Right)));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgUserDefinedOperation, Builder>
		{
			protected override PgUserDefinedOperation CreateErrorNode(ref LocationInfo location)
				=> new PgUserDefinedOperation(ref location);

			protected override PgUserDefinedOperation CreateErrorNode(Sequence<PlainAtom> text)
				=> new PgUserDefinedOperation(text);

			public override Builder CreateBuilder(PgUserDefinedOperation node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgUserDefinedOperation>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(PgUserDefinedOperation node, SerializerContext ctx)
			{
				// CreateObject reads in this exact order and casts by position, so reordering
				// these writes would break deserialization.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			/// <summary>
			/// Rebuilds through the unchecked filler constructor, with no location attached.
			/// </summary>
			protected override PgUserDefinedOperation CreateObject(SerializerContext ctx)
				=> new PgUserDefinedOperation((SqlExpr)ctx.Read(), (PgOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgUserDefinedOperation>
		{
			/// <summary>
			/// Holds only the expression children; the operator is not a member of the builder.
			/// </summary>
			private Member<SqlExpr> left;
			private Member<SqlExpr> right;
			public Builder(PgUserDefinedOperation origin = null)
				: base(origin)
			{
				// When editing an existing node, its children become the starting values.
				if (origin != null)
				{
					this.left.Value = origin.Left;
					this.right.Value = origin.Right;
				}
			}

			public override int TypeId =>
				PgConstants.UserDefinedOperation;

			public SqlExpr Left
			{
				get { return left.Value; }
				set
				{
					// Rejects null immediately; members never assigned are reported by BuildImpl
					// instead.
					this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
				}
			}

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

			/// <summary>
			/// Returns a builder for the right child through GetBuilder on the right member field.
			/// </summary>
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

			protected override PgUserDefinedOperation BuildImpl()
			{
				// Rebuilding from an origin goes through Copy, so the origin's operator survives
				// and the copy is tracked with CopyTrackerToken.
				if (Origin != null)
					return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					return PgEmit.Instance.UserDefinedOperation(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					// Converts a null-argument failure from PgEmit into the exception that
					// GetMissingMemberException provides.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
