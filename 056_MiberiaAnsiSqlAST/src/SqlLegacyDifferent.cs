/*
 * Represents a SQL not-equal comparison whose operator is written as two separate tokens: the
 * inherited Operator holds the first and GreaterThan holds the second, alongside the inherited
 * Left, Right and optional quantifier Alias. The public internal constructors check members for
 * null before the base constructor runs, while the protected overloads skip that check and are
 * used for deserialization and error nodes. GetSlot, Serializer.WriteChildren and
 * Serializer.CreateObject all walk the children in the same order (Left, Operator, GreaterThan,
 * Alias, Right), so that order must change in all three together. Copy, Replace and the nested
 * Builder all produce new nodes through SqlEmit rather than changing an existing node.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    [Category("Operator", true, false)]
    [GrammarElement("<>", true, false)]
    public class SqlLegacyDifferent : SqlDifferent, Miberia.AnsiSql.AST.Interfaces.ISqlLegacyOperation, ISqlCompound
    {
        /// <summary>
        /// Second token of the comparison, kept after Operator; it is readonly and assigned only by
        /// the constructors that take it, so error and text-based nodes leave it null.
        /// </summary>
        [After("Operator")]
        public readonly SqlOperator GreaterThan;

        #region Derived Elements
        /// <summary>
        /// Returns the same object as the inherited Operator; there is no separate storage for it.
        /// </summary>
        public SqlOperator LessThan => Operator;
        #endregion

        #region Get Grammar
        /// <summary>
        /// Renders only the operator and any alias, never the operands: without an alias the result
        /// is "&lt;&gt;", and with an alias whose grammar text is X it is "&lt;&gt; X".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            string aliasPart = Alias.HasValue ? $" {Alias.Value.GetGrammarElement(elementsContext)}" : string.Empty;
            return $"<>{aliasPart}";
        }
        #endregion

        /// <summary>
        /// Always true for this node.
        /// </summary>
        public bool IsNegativeComparison() => true;

        public SqlExpr GetLeftPart()
        {
            return Left;
        }

        public SqlExpr GetRightPart()
        {
            return Right;
        }

        #region Construction

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so null members are rejected
        /// before the base constructor runs; it either throws or returns true, so left is always
        /// passed through, and the trailing 0 selects the protected overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal SqlLegacyDifferent(SqlExpr left, SqlOperator @operator, SqlOperator greaterThan, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : this(MemberValidation(left, @operator, greaterThan, right) ? left : null, @operator, greaterThan, alias, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Miberia.AnsiSql.AST")]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlOperator greaterThan, SqlExpr right)
        {
            // The first null member in the order Left, Operator, GreaterThan, Right names the
            // exception parameter; for example, a non-null left with a null operator throws with
            // parameter "Operator". Alias is an Option and is not checked.
            var param = left is null ? "Left" :
                @operator is null ? "Operator" :
                greaterThan is null ? "GreaterThan" :
                right is null ? "Right" :
                default(string);
            if (param != null)
            {
                throw new System.ArgumentNullException(param, "SqlLegacyDifferent must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "float")]
        protected SqlLegacyDifferent(SqlExpr left, SqlOperator @operator, SqlOperator greaterThan, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler)
            : base(left, @operator, alias, right, 0)
        {
            GreaterThan = greaterThan;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but it also passes location info on
        /// to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "float")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal SqlLegacyDifferent(SqlExpr left, SqlOperator @operator, SqlOperator greaterThan, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, greaterThan, right) ? left : null, @operator, greaterThan, alias, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlLegacyDifferent(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlOperator greaterThan, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : base(ref locationInfo, left, @operator, alias, right)
        {
            this.GreaterThan = greaterThan;
        }

        /// <summary>
        /// Error-node path; GreaterThan is left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLegacyDifferent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLegacyDifferent(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for error nodes built from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLegacyDifferent(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }


        [ExcludeFromCodeCoverage]
        protected SqlLegacyDifferent(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region General
        public const string NodeName = "LegacyDifferent";
        /// <summary>
        /// Returned as Serializer.Key, so it identifies which serializer handles this node type.
        /// </summary>
        private const long uniqueKey = 639276723486089037L;
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.LegacyDifferent;
        #endregion

        #region Slot Handling
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index order here must match the order in Serializer.WriteChildren and CreateObject.
			switch (index)
			{
				case 0: return slot.Fill((ICompound)Left);
				case 1: return slot.Fill((Atom)Operator);
				case 2: return slot.Fill((Atom)GreaterThan);
				// The optional alias fills the slot itself, which handles the case where no alias
				// is present.
				case 3: return Alias.Fill(ref slot);
				case 4: return slot.Fill((ICompound)Right);
				// Valid indexes are 0 to 4, matching SlotCount of 5.
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        #endregion

        #region Factory
        /// <summary>
        /// Created on the first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlLegacyDifferent, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlLegacyDifferent, Builder>
        {
            protected override SqlLegacyDifferent CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLegacyDifferent(ref location);
            }

            protected override SqlLegacyDifferent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLegacyDifferent(text);
            }

            public override Builder CreateBuilder(SqlLegacyDifferent node) => new Builder(node);

        }
        #endregion

        #region Copy

        /// <summary>
        /// All inherited copy hooks route to Copy, so both operator tokens are always carried over
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlDifferent CopyDifferent(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // A null nullable alias tells Copy to keep the current alias.
            var alias = default(Option<SqlQuantifierAlias>?);
            var newleft = left;
            var newright = right;
            var trackerTokenSource1 = trackerTokenSource;
            return Copy(newleft, alias, newright, trackerTokenSource1);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            var alias = default(Option<SqlQuantifierAlias>?);
            var newleft = left;
            var newright = right;
            var trackerTokenSource1 = trackerTokenSource;
            return Copy(newleft, alias, newright, trackerTokenSource1);
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "float")]
        public SqlLegacyDifferent Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null left or right falls back to this node's value, so Copy cannot clear an
            // operand; a null alias keeps the existing one, while a supplied Option without a
            // value removes it.
            var newNode = SqlEmit.Instance.CreateLegacyDifferent(left ?? this.Left, this.Operator, this.GreaterThan, alias.HasValue ? alias.Value : this.Alias, right ?? this.Right);
            // Records the new node as a copy of this one, using the given token source.
            this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
        }
        #endregion

        #region Visitation
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this applies the replacer to all five children, including both operator
            // tokens.
            return SqlEmit.Instance.CreateLegacyDifferent(ctx.Apply(this.Left),
                ctx.Apply(Operator), 
                ctx.Apply(GreaterThan),
                ctx.Apply(this.Alias),
                ctx.Apply(this.Right));
        }
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate)), SuppressMessage("Microsoft.Usage", "CA1812")]
        internal class Serializer : CompoundSerializer<SqlLegacyDifferent>
        {
            public override long Key => uniqueKey;

			protected override void WriteChildren(SqlLegacyDifferent node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.GreaterThan);
				node.Alias.Serialize(ctx);
				ctx.Write(node.Right);
			}

			protected override SqlLegacyDifferent CreateObject(SerializerContext ctx)
            {
                // Reads in the write order and uses the unvalidated protected constructor; the
                // trailing 0 selects that overload.
                return new SqlLegacyDifferent((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOperator)ctx.Read(), Option<SqlQuantifierAlias>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        #endregion
        #region SqlLegacyDifferent Builder
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public class Builder : CompoundBuilder<SqlLegacyDifferent>
        {
            /// <summary>
            /// Only the operands and alias live in the builder; the operator tokens come from
            /// Origin when building by copy.
            /// </summary>
            private Member<SqlExpr> left;
            private SqlQuantifierAlias alias;
            private Member<SqlExpr> right;
            public Builder(SqlLegacyDifferent origin = null) : base(origin)
            {
                // When created from an existing node, the builder starts with its operands and
                // with the alias only if one is present; otherwise alias stays null.
                if (origin is not null)
                {
                    left.Value = origin.Left;
                    if (origin.Alias.HasValue)
                    {
                        alias = origin.Alias.Value;
                    }
                    right.Value = origin.Right;
                }
            }

			public override int TypeId { get { return SqlConstants.LegacyDifferent; } }

			#region SqlDifferent

			#region Left


			public SqlExpr Left
			{
				get { return left.Value; }
				set
				{
					// Null is rejected here, so a missing operand can only come from never setting
					// it.
					left.SetValue(value ?? throw new System.ArgumentNullException("value", "Left value can't be null."), this);
				}
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets a child builder for the left operand through the shared member slot, so
				// changes made through it show up in left.
				return GetBuilder(factory, ref this.left);
			}

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				left.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetLeftSlot()
			{
				// The proxy reads and writes the builder's own left field through a ref.
				return CreateMemberProxy(this, static builder => ref builder.left);
			}
			#endregion

			#region ComparisonQuantifier

			public SqlQuantifierAlias Alias
			{
				get { return alias; }
				// Unlike Left and Right, this accepts null and marks the builder modified
				// directly, without a null check.
				set
				{
					this.alias = value;
					SetModified();
				}
			}
			#endregion

			#region Right


			public SqlExpr Right
			{
				get { return right.Value; }
				set
				{
					right.SetValue(value ?? throw new System.ArgumentNullException("value", "Right value can't be null."), this);
				}
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.right);
			}

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				right.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetRightSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.right);
			}
			#endregion

			#endregion			

			/// <summary>
			/// With an origin, the result is a copy that keeps the origin's operator tokens;
			/// without one, a fresh node is emitted from the operands, alias and comments.
			/// </summary>
			protected override SqlLegacyDifferent BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), alias, right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // A null operand causes SqlEmit to throw ArgumentNullException, which is
                    // converted into the builder's missing-member exception.
                    return SqlEmit.Instance.LegacyDifferent(left.GetValue(), right.GetValue(), alias, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
