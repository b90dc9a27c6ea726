/*
 * Models a SQL greater-than-or-equal comparison as a node whose children, in order, are left
 * expression, operator, optional quantifier alias and right expression. Construction from a
 * builder or with a location validates the three required members first. The filler constructor,
 * used when deserializing, does not. Copy forwards to the protected virtual CopyGtEq, so a derived
 * type can change how copies are made, while Replace and the Builder also yield new nodes through
 * SqlEmit. Slot order, serializer write order and serializer read order are kept identical.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    [Category("Operator", true, false)]
    public class SqlGtEq : SqlComparisonOperation, IDynamicGrammarElement
    {
        public const string NodeName = "GtEq";
        /// <summary>
        /// Filled by the Factory property on first use and shared across all instances. `new` hides
        /// the inherited field of the same name.
        /// </summary>
        private static new NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key. It is distinct from the key in SqlGt.
        /// </summary>
        private const long uniqueKey = 639276723486087411L;

        /// <summary>
        /// Exposes the inherited Operator under a node-specific name.
        /// </summary>
        public SqlOperator GtEquals { get { return this.Operator; } }

        #region Methods
        #region GetGrammarElement
		/// <summary>
		/// Returns "&gt;=" alone when there is no alias. Otherwise it adds a space and the alias's
		/// grammar element, so an alias rendering as "X" gives "&gt;= X".
		/// </summary>
		public string GetGrammarElement(IElementsContext elementsContext)
        {
			var alias = Alias.HasValue ? " " + Alias.Value.GetGrammarElement(elementsContext) : string.Empty;
			return $">={alias}";
        }
        #endregion
        #endregion


		#region Constructors
		#region Builder Constructor
		/// <summary>
		/// Validation runs as part of the initializer's arguments, so a null member throws before
		/// the base constructor runs. Since MemberValidation only ever returns true, left is always
		/// what gets passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlGtEq(SqlExpr left, SqlOperator @operator,
			Option<SqlQuantifierAlias> @alias,
			SqlExpr right
			)
			: this(MemberValidation(left, @operator, right)
			? left : default, @operator, @alias, right, 0)
		{
		}
		#endregion

		#region MemberValidation
		/// <summary>
		/// Tests left, operator and right in that order and throws an ArgumentNullException naming
		/// the first null one. With a null operator and a null right, the reported name is
		/// "Operator". Returning true lets the call sit inside a ternary in the constructor
		/// initializers.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlExpr left, SqlOperator @operator,
			SqlExpr right
			)
		{
			string paramName = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "SqlGtEq must not contain null members.");
			return true;
		}
		#endregion

		#region Protected Constructor
		/// <summary>
		/// The unused int parameter only distinguishes this signature from the validating internal
		/// constructor. The serializer uses this overload to reach the base without null checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlGtEq(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> @alias,
			SqlExpr right, int __filler
			) : base(left, @operator, @alias, right, 0)
		{
		}
		#endregion

		#region LocationInfo Constructors
		/// <summary>
		/// Applies the same member checks, then passes the location on to the protected overload
		/// below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlGtEq(SqlExpr left, SqlOperator @operator,
			Option<SqlQuantifierAlias> @alias,
			SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default, @operator, @alias, right)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SqlGtEq(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator,
			Option<SqlQuantifierAlias> @alias,
			SqlExpr right)
			: base(ref locationInfo, left, @operator, @alias, right)
		{
		}
		#endregion

		#region 'Error' Constructors
		[ExcludeFromCodeCoverage]
		protected SqlGtEq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlGtEq(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Sends true to the base to mark this as an error node at the location. NodeFactory
		/// creates error nodes with this overload and the text one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlGtEq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		#endregion

		#region PlainAtom Constructor
		[ExcludeFromCodeCoverage]
		protected SqlGtEq(PlainAtom node) : base(node)
		{
		}
		#endregion

		#endregion

		#region Overridable methods
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.GtEq; } }

		/// <summary>
		/// Index 0 is Left, 1 is Operator, 2 is Alias and 3 is Right, matching SlotCount and the
		/// serializer's write order. Other indexes throw. Alias fills the slot itself because it is
		/// an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:  return slot.Fill(Left);
				case 1:  return slot.Fill(Operator);
				case 2:  return Alias.Fill(ref slot);
				case 3:  return slot.Fill(Right);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		#endregion

		#region Factory
		[ExcludeFromCodeCoverage]
		public new static Factory<SqlGtEq, Builder> Factory
		{
			// Creates the factory once, on the first read, and returns it from then on.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlGtEq, Builder>
		{
			protected override SqlGtEq CreateErrorNode(ref LocationInfo location) { return new SqlGtEq(ref location); }
			protected override SqlGtEq CreateErrorNode(Sequence<PlainAtom> text) { return new SqlGtEq(text); }

			public override Builder CreateBuilder(SqlGtEq node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Copy

		/// <summary>
		/// Each inherited copy hook forwards to Copy. Passing null for the alias in the two hooks
		/// that lack one keeps the existing alias.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlComparisonOperation CopyComparisonOperation(SqlExpr left,
			Option<SqlQuantifierAlias>? alias,
			SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)

		{
			return Copy(left, alias, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override SqlEvaluationOperation CopyEvaluationOperation(SqlExpr left,
			SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)

		{
			return Copy(left, default, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left,
			SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)

		{
			return Copy(left, default, right, trackerTokenSource);
		}

		/// <summary>
		/// Delegates to the virtual CopyGtEq, so an override there affects public copies and all
		/// three inherited copy hooks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlGtEq Copy(SqlExpr left = default,
			Option<SqlQuantifierAlias>? alias = default,
			SqlExpr right = default, ICopyTrackerTokenSource trackerTokenSource = default)

		{
			return CopyGtEq(left, alias, right, trackerTokenSource);
		}

		/// <summary>
		/// A null left or right keeps this node's value. A null alias keeps the current alias,
		/// while any provided Option replaces it, even an empty one. For example, CopyGtEq(l, null,
		/// null, t) changes only the left side. The operator is always reused, and the new node is
		/// recorded via TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected virtual SqlGtEq CopyGtEq(SqlExpr left,
			Option<SqlQuantifierAlias>? alias,
			SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			var res = SqlEmit.Instance.CreateGtEq(left ?? Left, Operator, alias.HasValue ? alias.Value : Alias, right ?? Right);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member, the operator included, is passed through the context before the new
			// node is created.
			return SqlEmit.Instance.CreateGtEq(ctx.Apply<SqlExpr>(Left),
				ctx.Apply<SqlOperator>(Operator),
				ctx.Apply<SqlQuantifierAlias>(Alias),
				ctx.Apply<SqlExpr>(Right));
		}
		#endregion

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlGtEq>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Must stay in step with the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(SqlGtEq node, SerializerContext ctx)
			{
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				node.Alias.Serialize(ctx);
				ctx.Write(node.Right);
			}

			protected override SqlGtEq CreateObject(SerializerContext ctx)
			{
				// Reads the four children in write order and uses the filler constructor, so nulls
				// are not checked here.
				return new SqlGtEq((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), Option<SqlQuantifierAlias>.Read(ctx), (SqlExpr)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlGtEq>
		{

			/// <summary>
			/// The two expressions use Member wrappers, which accept either a value or a child
			/// builder. The alias is kept as a plain field.
			/// </summary>
			Member<SqlExpr> left;
			SqlQuantifierAlias alias;
			Member<SqlExpr> right;

			/// <summary>
			/// Seeds the builder from origin when one is given, taking the alias only if the origin
			/// has one. Otherwise all members start unset.
			/// </summary>
			public Builder(SqlGtEq origin = default)
				: base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					if (origin.Alias.HasValue)
						alias = origin.Alias.Value;
					right.Value = origin.Right;
				}
			}

			public override int TypeId { get { return SqlConstants.GtEq; } }

			public SqlExpr Left
			{
				get => left.Value;
				// A null value throws immediately rather than at build time.
				set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
			}
			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref left);
			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => left.SetBuilder(builder, this);
			public MemberProxy<SqlExpr> GetLeftSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.left);
			public SqlQuantifierAlias Alias
			{
				get => alias;
				set
				{
					// Unlike the Member-backed properties, this plain field does not mark the
					// builder as changed on its own, so SetModified is called here.
					alias = value;
					SetModified();
				}
			}
			public SqlExpr Right
			{
				get => right.Value;
				set => right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
			}
			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref right);
			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => right.SetBuilder(builder, this);
			public MemberProxy<SqlExpr> GetRightSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.right);

			/// <summary>
			/// When built from an origin, the result is a copy carrying the origin's operator.
			/// Otherwise a new node is emitted from left, right, alias and Comments. An
			/// ArgumentNullException for an unset member is turned into the exception from
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlGtEq BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(left.GetValue(), alias, right.GetValue(), CopyTrackerToken);
				try { return SqlEmit.Instance.GtEq(left.GetValue(), right.GetValue(), alias, Comments); }
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
		#endregion
    }
}
