/*
 * Defines the equality comparison node: its members, a null-checked way to build it, and how it is
 * copied, rewritten, serialized and built. Internal constructors reject a null Left, Operator or
 * Right, while the protected ones store the members as given. GetSlot, Serializer and Replace all
 * handle the members in the order Left, Operator, Alias, Right. Copies and builds go through
 * TdEmit.Instance. Builder either copies an origin node, falling back to its members, or builds a
 * new node and turns a missing member into the base builder's exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.T12Data.Sql.Ast
{
	[Category("Operator", true, false)]
	public class TdEql : TdComparisonOperation, IDynamicGrammarElement
	{
		public const String NodeName = "Eql";

		private static
			Factory<TdEql, TdEql.Builder>
			factory;

		/// <summary>
		/// Key the serializer reports for this node type; it sits in the file as a fixed constant.
		/// </summary>
		private const Int64 uniqueKey = 639276723623819066;

		/// <summary>
		/// Exposes the inherited Operator under another name; it does no work of its own.
		/// </summary>
		public TdOperator EQExt
		{
			get
			{
				return this.Operator;
			}
		}

		/// <summary>
		/// Renders "EQ", followed by a space and the alias element when there is one. For example,
		/// if the alias renders as A, the result is "EQ A"; with no alias it is just "EQ".
		/// </summary>
		public string GetGrammarElement(IElementsContext elementsContext)
		{
			var aliasElement = Alias.HasValue ? $" {Alias.Value.GetGrammarElement(elementsContext)}" : string.Empty;
			return $"EQ{aliasElement}";
		}

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null member throws before
		/// any base constructor runs; when it passes, left goes through unchanged.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		internal TdEql(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right) :
			this(MemberValidation(left, @operator, right) ? left : default(SqlExpr), @operator, alias, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(SqlExpr left, TdOperator @operator, SqlExpr right)
		{
			String nullNodeName
				= left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
			if (nullNodeName != null)
			{
				throw new ArgumentNullException(nullNodeName, "TdEql must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips validation; the serializer's CreateObject uses this overload, so deserialized
		/// nodes are not null-checked.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdEql(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, Int32 __filler)
			: base(left, @operator, alias, right, 0)
		{
		}

		/// <summary>
		/// Same validation as the first internal constructor, but it also records where the node
		/// came from.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		internal TdEql(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default(SqlExpr), @operator, alias, right)
		{
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdEql(ref LocationInfo locationInfo, SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
			: base(ref locationInfo, left, @operator, alias, right)
		{
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdEql(ref LocationInfo locationInfo, Boolean isError)
			: base(ref locationInfo, isError)
		{
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected internal TdEql(Sequence<PlainAtom> text) :
			base(text)
		{
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), ExcludeFromCodeCoverage]
		protected internal TdEql(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), ExcludeFromCodeCoverage]
		protected TdEql(PlainAtom node) :
			base(node)
		{
		}

		/// <summary>
		/// Returns the type id corresponding to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get { return TdConstants.Eql; }
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			// The slot order Left, Operator, Alias, Right must stay in step with SlotCount; any
			// other index throws.
			switch (index)
			{
				case 0:
					return slot.Fill(Left);
				case 1:
					return slot.Fill(this.Operator);
				case 2:
					return Alias.Fill(ref slot);
				case 3:
					return slot.Fill(Right);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount { get { return 4; } }

		/// <summary>
		/// Retrieve the factory to create nodes of this type
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdEql, TdEql.Builder> Factory
		{
			// Made on first access and kept in the static field, so later calls return the same
			// factory.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		protected override TdComparisonOperation
			CopyComparisonOperation(
				SqlExpr left,
				Option<SqlQuantifierAlias>? alias,
				SqlExpr right,
				ICopyTrackerTokenSource trackerTokenSource)
		{
			// The three overrides let callers holding the comparison, evaluation or binary base
			// type get back a TdEql copy. The evaluation and binary hooks pass a null alias, which
			// keeps the current Alias.
			return Copy(left, alias, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdEvaluationOperation
			CopyEvaluationOperation(
				SqlExpr left,
				SqlExpr right,
				ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, null, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdBinaryOperation
			CopyBinaryOperation(
				SqlExpr left,
				SqlExpr right,
				ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, null, right, trackerTokenSource);
		}

		/// <summary>
		/// Make a copy of this tree changing what is specified.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdEql Copy
			(
				SqlExpr left = null,
				Option<SqlQuantifierAlias>? alias = null,
				SqlExpr right = null,
				ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			// A null left or right keeps the current member. For alias, a null nullable keeps
			// Alias, while any given Option replaces it, even one with no value, which drops the
			// alias. Operator is always carried over.
			var newNode
				= TdEmit.Instance.CreateEql(
					left ?? Left,
					this.Operator,
					alias.HasValue ? alias.Value : Alias,
					right ?? Right
				);
			// Links the new node to this one through the token source, when one is given.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Make a copy of this tree changing what is specified.
		/// </summary>
		/// 
		/// <param name="ctx">Defines replacements to perform.</param>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to each member in slot order and builds a fresh node from the
			// results.
			return TdEmit.Instance.CreateEql(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Alias), ctx.Apply(Right));
		}

		/// <summary>
		/// Factory for <see cref="TdEql">TdEql nodes</see>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private new class NodeFactory : Factory<TdEql, TdEql.Builder>
		{
			/// <summary>
			/// These overrides give the shared factory logic its error nodes and builders for this
			/// type.
			/// </summary>
			protected override TdEql CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new TdEql(ref location);
			}

			protected override TdEql CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdEql(text);
			}

			public override TdEql.Builder CreateBuilder(TdEql node)
			{
				return new TdEql.Builder(node);
			}
		}

		/// <summary>
		/// Serializer for <see cref="TdEql">TdEql nodes</see>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<TdEql>
		{
			public override Int64 Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes in the same order that CreateObject reads; reordering either side breaks
			/// reading data already written.
			/// </summary>
			protected override void WriteChildren(TdEql node, SerializerContext ctx)
			{
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				node.Alias.Serialize(ctx);
				ctx.Write(node.Right);
			}

			protected override TdEql CreateObject(SerializerContext ctx)
			{
				// Reads Left, Operator, Alias and Right in that order and uses the unvalidated
				// constructor.
				return new TdEql((SqlExpr)ctx.Read(), (TdOperator)ctx.Read(), Option<SqlQuantifierAlias>.Read(ctx), (SqlExpr)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Builder for <see cref="TdEql">TdEql nodes</see>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<TdEql>
		{
			private BaseBuilder.Member<SqlExpr> left;
			/// <summary>
			/// Stores the alias itself rather than an Option; it is copied from the origin only
			/// when the origin has one.
			/// </summary>
			private SqlQuantifierAlias alias;
			private BaseBuilder.Member<SqlExpr> right;

			public Builder(TdEql origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.left.Value = origin.Left;
					if (origin.Alias.HasValue)
					{
						alias = origin.Alias.Value;
					}
					this.right.Value = origin.Right;
				}
			}

			public override Int32 TypeId
			{
				get
				{
					return TdConstants.Eql;
				}
			}

			public
				SqlExpr
				Left
			{
				get { return left.Value; }
				set
				{
					// Rejects null, so a builder cannot clear Left once it has been set.
					left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
				}
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref left);
			}

			public void SetLeftBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				left.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlExpr> GetLeftSlot()
			{
				// Gives a proxy that reads and writes this builder's left member through a
				// reference.
				return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);
			}

			public
				SqlQuantifierAlias
				Alias
			{
				get { return alias; }
				set
				{
					this.alias = value;
					// Marks the builder as changed, as the member setters do through SetValue.
					SetModified();
				}
			}

			public
				SqlExpr
				Right
			{
				get { return right.Value; }
				set
				{
					// Rejects null, in the same way as Left.
					right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
				}
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref right);
			}

			public void SetRightBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				right.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlExpr> GetRightSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);
			}

			protected override
				TdEql
				BuildImpl()
			{
				// Copy version
				if (Origin != null)
				{
					// When an origin exists, its Copy fills any member still null from the origin
					// and links the copy through CopyTrackerToken.
					return Origin.Copy(
						left.GetValue(),
						alias,
						right.GetValue(),
						base.CopyTrackerToken
					);
				}
				else try
				{
					// Without an origin, every member comes from the builder, together with its
					// Comments.
					return TdEmit.Instance.Eql(
						left.GetValue(),
						right.GetValue(),
						alias,
						Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					// Turns a null-member failure from the emitter into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
