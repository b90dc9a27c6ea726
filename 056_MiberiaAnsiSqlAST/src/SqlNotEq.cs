/*
 * Models a SQL "!=" comparison as a syntax-tree node with a left expression, an operator token, an
 * optional quantifier alias and a right expression. Through ISqlStringComparison it reports itself
 * as a negative comparison and exposes its two operands, so code can handle it without knowing the
 * concrete type. Construction, copying, slot access, serialization and the nested Builder all
 * follow one member order: Left, Operator, Alias, Right. Copies go through CopyNotEq, which
 * rebuilds the node through SqlEmit.Instance.CreateNotEq and records it with TrackCopy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	// Compound: SqlComparisonOperation
	[CategoryAttribute("Operator", true, false)]
	public class SqlNotEq : SqlComparisonOperation, Miberia.Assessment.AssessmentMode.Attributes.IDynamicGrammarElement, ISqlStringComparison
	{
		public const string NodeName = "NotEq";

		/// <summary>
		/// Returns the same Operator instance the base class holds, under the name this node uses
		/// for it.
		/// </summary>
		public SqlOperator NotEq { get { return Operator; } }

		//This implementation helps to dynamically generate human-readable models and constructs based on annotations of this node
		public string GetGrammarElement(IElementsContext elementsContext)
		{
			// Yields "!=" when there is no alias, and otherwise "!=" followed by a space and the
			// alias's own grammar text.
			var aliasString = Alias.HasValue ? " " + Alias.Value.GetGrammarElement(elementsContext) : string.Empty;
			return "!=" + aliasString;
		}

		/// <summary>
		/// Always true for this node, which is how callers of ISqlStringComparison tell "not equal"
		/// apart from positive comparisons.
		/// </summary>
		public bool IsNegativeComparison()
		{
			return true;
		}

		/// <summary>
		/// Returns the Left member unchanged; GetRightPart does the same for Right.
		/// </summary>
		public SqlExpr GetLeftPart()
		{
			return Left;
		}

		public SqlExpr GetRightPart()
		{
			return Right;
		}

		#region Copy & Visitor

		/// <summary>
		/// Copying through a base-class reference lands here, so the result keeps its concrete
		/// SqlNotEq type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlComparisonOperation CopyComparisonOperation(
			SqlExpr left,
			Option<SqlQuantifierAlias>? alias,
			SqlExpr right,
			ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(left, alias, right, trackerTokenSource);

		/// <summary>
		/// The alias is not a parameter here, so it passes as null and the existing Alias survives
		/// the copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlEvaluationOperation CopyEvaluationOperation(
			SqlExpr left,
			SqlExpr right,
			ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(left: left, right: right, trackerTokenSource: trackerTokenSource);


		[ExcludeFromCodeCoverage]
		protected override SqlBinaryOperation CopyBinaryOperation(
			SqlExpr left,
			SqlExpr right,
			ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(left: left, right: right, trackerTokenSource: trackerTokenSource);


		/// <summary>
		/// Create a partial or total copy of this node, replacing all specified properties
		/// </summary>
		/// <param name="left">If specified, replace this node's Left property in the copy</param>
		/// <param name="alias">If specified, replace this node's Alias property in the copy</param>
		/// <param name="right">If specified, replace this node's Right property in the copy</param>

		[ExcludeFromCodeCoverage]
		public SqlNotEq Copy(
			SqlExpr left = default(SqlExpr),
			Option<SqlQuantifierAlias>? alias = default(Option<SqlQuantifierAlias>?),
			SqlExpr right = default(SqlExpr),
			ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)
		)
			=> CopyNotEq(
				left: left,
				alias: alias,
				right: right,
				trackerTokenSource: trackerTokenSource
			);
		/// <summary>
		/// Create a partial or total copy of this node, replacing all specified properties
		/// </summary>
		/// <param name="left">If specified, replace this node's Left property in the copy</param>
		/// <param name="alias">If specified, replace this node's Alias property in the copy</param>
		/// <param name="right">If specified, replace this node's Right property in the copy</param>

		[ExcludeFromCodeCoverage]
		protected virtual SqlNotEq CopyNotEq(
			SqlExpr left,
			Option<SqlQuantifierAlias>? alias,
			SqlExpr right,
			ICopyTrackerTokenSource trackerTokenSource
		)
		{
			// Every member left null keeps the current value through ??, for example Copy(left: y)
			// changes only Left. Operator is always taken from this node, never from the
			// arguments.
			var result = SqlEmit.Instance.CreateNotEq(
				left: left ?? Left,
				notEq: Operator,
				alias: alias ?? Alias,
				right: right ?? Right
			);

			// Hands the new node to the copy tracker before returning it.
			TrackCopy(result, trackerTokenSource);

			return result;
		}

		#endregion


		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the initializer, ahead of the base constructor, so a null
		/// Left, Operator or Right throws an ArgumentNullException instead of producing a
		/// half-built node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlNotEq(
			SqlExpr left,
			SqlOperator @operator,
			Option<SqlQuantifierAlias> alias,
			SqlExpr right
		) : this(MemberValidation(left, @operator, right) ? left : null, @operator, alias, right, 0)
		{ }

		/// <summary>
		/// Reports only the first null member in the order Left, Operator, Right, e.g. null Left
		/// and null Right give the parameter name "Left". Alias is never checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
		{
			var nullProp = left == null ? "Left" :
						@operator == null ? "Operator" :
						right == null ? "Right" :
						null;

			if (nullProp != null)
				throw new ArgumentNullException(
					nullProp,
					$"{nameof(SqlNotEq)} must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int only keeps this signature apart from the validating overload. It is the
		/// path for deserialization and for the validating constructor, and it runs no checks
		/// itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNotEq(
			SqlExpr left,
			SqlOperator @operator,
			Option<SqlQuantifierAlias> alias,
			SqlExpr right,
			int __filler
		) : base(left, @operator, alias, right, 0)
		{
		}

		/// <summary>
		/// Applies the same null checks as the four-argument constructor and passes the source
		/// location on to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlNotEq(
			SqlExpr left,
			SqlOperator @operator,
			Option<SqlQuantifierAlias> alias,
			SqlExpr right,
			ref LocationInfo locationInfo
		) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, alias, right)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlNotEq(
			ref LocationInfo locationInfo,
			SqlExpr left,
			SqlOperator @operator,
			Option<SqlQuantifierAlias> alias,
			SqlExpr right
		) : base(ref locationInfo, left, @operator, alias, right)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlNotEq(
			ref LocationInfo locationInfo,
			bool isError
		) : base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal SqlNotEq(
			Sequence<PlainAtom> text
		) : base(text)
		{ }

		/// <summary>
		/// Passes true for the error flag; NodeFactory uses it for error nodes that have only a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlNotEq(
			ref LocationInfo locationInfo
		) : base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlNotEq(
			PlainAtom node
		) : base(node)
		{ }

		#endregion

		#region Properties

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.NotEq; } }

		#endregion

		#region Slots

		/// <summary>
		/// The slot order here must match SlotCount and the serializer's write order. Index 2 hands
		/// the slot to Alias, which may be empty, and any other index outside 0 to 3 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Left);
				case 1: return slot.Fill(Operator);
				case 2: return Alias.Fill(ref slot);
				case 3: return slot.Fill(Right);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		#endregion


		#region Factory

		/// <summary>
		/// Built on the first access to Factory and reused after that.
		/// </summary>
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static new Factory<SqlNotEq, SqlNotEq.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// The replacer is applied to every member, including Operator, which CopyNotEq never
		/// changes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateNotEq(
				left: ctx.Apply<SqlExpr>(Left),
				notEq: ctx.Apply<SqlOperator>(Operator),
				alias: ctx.Apply<SqlQuantifierAlias>(Alias),
				right: ctx.Apply<SqlExpr>(Right)
			);
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlNotEq, SqlNotEq.Builder>
		{
			protected override SqlNotEq CreateErrorNode(ref LocationInfo location)
			{
				return new SqlNotEq(ref location);
			}

			protected override SqlNotEq CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlNotEq(text);
			}

			public override Builder CreateBuilder(SqlNotEq node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// The Serializer reports this value as its Key; it differs from the value SqlLtEq uses.
		/// </summary>
		const long uniqueKey = 639276723486098487L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlNotEq>
		{

			[ExcludeFromCodeCoverage]
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// CreateObject reads the members back in exactly this order.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(SqlNotEq node, SerializerContext ctx)
			{
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				node.Alias.Serialize(ctx);
				ctx.Write(node.Right);
			}

			[ExcludeFromCodeCoverage]
			protected override SqlNotEq CreateObject(SerializerContext ctx)
			{
				var Left = (SqlExpr)ctx.Read();
				var Operator = (SqlOperator)ctx.Read();
				// The alias uses Option's own Read, the counterpart of the Serialize call in
				// WriteChildren.
				var Alias = Option<SqlQuantifierAlias>.Read(ctx);
				var Right = (SqlExpr)ctx.Read();
				// Goes through the filler constructor, so a stream with null members is not
				// rejected by MemberValidation.
				return new SqlNotEq(
						Left,
						Operator,
						Alias,
						Right,
						0);
			}
		}

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlNotEq>
		{
			/// <summary>
			/// The Member wrappers let Left and Right hold either a finished node or a nested
			/// builder; alias is a plain field that stays unset when the origin has none.
			/// </summary>
			Member<SqlExpr> left;
			SqlQuantifierAlias alias;
			Member<SqlExpr> right;

			public Builder(SqlNotEq origin = null)
			  : base(origin)
			{
				// Seeding from the origin lets BuildImpl produce a copy of it instead of a fresh
				// node.
				if (origin != null)
				{
					left.Value = origin.Left;
					if (origin.Alias.HasValue)
						alias = origin.Alias.Value;
					right.Value = origin.Right;
				}
			}

			public override int TypeId
			{
				get { return SqlConstants.NotEq; }
			}

			public SqlExpr Left
			{
				get { return left.Value; }
				set
				{
					// A null value throws at once, not when the node is built.
					left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
				}
			}
			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);
			}
			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				left.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetLeftSlot()
			{
				// The ref-returning lambda points the proxy at this builder's right field, so
				// writes through the proxy change this builder.
				return CreateMemberProxy(this, b => ref b.left);
			}

			public SqlQuantifierAlias Alias
			{
				get { return alias; }
				set
				{
					alias = value;
					// Alias has no Member wrapper to record the change, so SetModified is called
					// directly.
					SetModified();
				}
			}

			public SqlExpr Right
			{
				get { return right.Value; }
				set
				{
					right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
				}
			}
			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);
			}
			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				right.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetRightSlot()
			{
				return CreateMemberProxy(this, b => ref b.right);
			}
			protected override SqlNotEq BuildImpl()
			{
				// When the builder came from an existing node, the result is a tracked copy, and
				// members whose GetValue is null keep the origin's values.
				if (Origin != null)
					return Origin.Copy(
						 left.GetValue(),
						 alias,
						 right.GetValue(),
						 CopyTrackerToken
					 );
				try
				{
					// A fresh node is built from the members and Comments alone; the operator is
					// not supplied here.
					return SqlEmit.Instance.NotEq(
					left.GetValue(),
					right.GetValue(),
					alias,
					Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException caused by an unset member is turned into the
					// builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
