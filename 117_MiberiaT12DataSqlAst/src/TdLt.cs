/*
 * A comparison node that holds a left expression, an operator, an optional quantifier alias and a
 * right expression, and renders as "LT" plus the alias. Slot access, serialization and Replace all
 * walk the members in the same order: Left, Operator, Alias, Right. Internal constructors reject
 * null members through MemberValidation before the base constructor runs; the protected ones skip
 * that check and serve the serializer and the error-node factory. Copy and Replace rebuild through
 * TdEmit.Instance.CreateLt, while the nested Builder either copies its origin or calls
 * TdEmit.Instance.Lt.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;

    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    using Factory = Zenletia.Common.AST.Factory<TdLt, TdLt.Builder>;
    using MyBase = Zenletia.Common.AST.Compound;
    using AnsiSql.AST;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Represents a <c>TD</c> <c>dependent</c> tree element of type <c>Lt</c>.
    /// </summary>
    [CategoryAttribute("Operator", true, false)]
    public class TdLt : TdComparisonOperation, IDynamicGrammarElement
    {
        public TdOperator LTExt => Operator;

        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // The alias's own grammar text follows a single space only when an alias is present,
            // so a node without an alias yields just "LT".
            string alias = Alias.HasValue ? " " + Alias.Value.GetGrammarElement(elementsContext) : string.Empty;

            return "LT" + alias;
        }

        public const string NodeName = "Lt";

        #region Constructors

        /// <summary>
        /// Validation runs inside the chained constructor argument, so a null member throws before
        /// anything reaches the base constructor; the trailing 0 selects the protected overload
        /// that does no checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLt(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right) 
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, alias, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, TdOperator @operator, SqlExpr right)
        {
            // Members are checked in the order Left, Operator, Right, so only the first null one
            // is named; Alias is an Option and is not checked.
            string paramName = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, $"TdLt must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a different signature from the
        /// validating internal constructor with the same leading parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLt(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler) 
            : base(left, @operator, alias, right, 0)
        {
        }

        /// <summary>
        /// Same null check as the other internal constructor, for the path that also carries source
        /// location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLt(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, alias, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdLt(ref LocationInfo locationInfo, SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right) 
            : base(ref locationInfo, left, @operator, alias, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdLt(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdLt(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        /// <summary>
        /// Always builds an error node (isError true); the factory's CreateErrorNode uses this for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLt(ref LocationInfo locationInfo)
            : this(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdLt(PlainAtom node) 
            : base(node)
        {
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.Lt;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 3 match SlotCount; any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                // The alias slot is filled through the Option itself rather than through slot.Fill
                // like the other members.
                case 2: return Alias.Fill(ref slot);
                case 3: return slot.Fill(Right);
                default: throw new System.ArgumentException($"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #region Factory

        /// <summary>
        /// The factory is created on first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory
        {
            protected override TdLt CreateErrorNode(ref LocationInfo location)
            {
                return new TdLt(ref location);
            }

            protected override TdLt CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLt(text);
            }

            public override Builder CreateBuilder(TdLt node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        #endregion

        #region Serializer

        private const long uniqueKey = 639276723623823075L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLt>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject, or a round trip
            /// would hand members to the wrong constructor parameters.
            /// </summary>
            protected override void WriteChildren(TdLt node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                node.Alias.Serialize(ctx);
                ctx.Write(node.Right);
            }

            protected override TdLt CreateObject(SerializerContext ctx)
            {
                // Deserialized members go through the filler constructor, so no null validation
                // happens on this path.
                return new TdLt((SqlExpr)ctx.Read(), (TdOperator)ctx.Read(), Option<SqlQuantifierAlias>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        #endregion Serializer

        #region Copy

        /// <summary>
        /// Every copy override funnels into Copy; the evaluation and binary variants pass a null
        /// alias, which keeps the node's existing alias.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, null, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, null, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdLt Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member, and the nullable Option separates "alias
            // not given" from "an alias Option given". For example, Copy(right: x) keeps Left,
            // Operator and Alias and replaces only Right. Operator is never replaced by Copy.
            var copy = TdEmit.Instance.CreateLt(
                left ?? Left,
                Operator,
                alias.HasValue ? alias.Value : Alias,
                right ?? Right
                );

            // The new node is handed to TrackCopy with the optional token source before it is
            // returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override MyBase Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace runs the context over every member, Operator included.
            return TdEmit.Instance.CreateLt(
                ctx.Apply(Left), 
                ctx.Apply(Operator), 
                ctx.Apply(Alias), 
                ctx.Apply(Right)
            );
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLt>
        {
			/// <summary>
			/// The builder has no Operator member; the operator comes from the origin when one
			/// exists.
			/// </summary>
			public Builder(TdLt origin = null) 
				: base(origin)
			{
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    if (origin.Alias.HasValue)
                    {
                        // Only a present alias is copied, so for an origin without one the
                        // builder's alias stays null.
                        alias = origin.Alias.Value;
                    }
                    this.right.Value = origin.Right;
                }
            }

            public override int TypeId => TdConstants.Lt;

			private Member<SqlExpr> left; 
            public SqlExpr Left
            {
                get => left.Value;
                // A null Left is rejected immediately instead of when the node is built.
                set => left.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Left value can't be null."), this); 
			}
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref left);
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
                => left.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetLeftSlot() => CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);
	
			private SqlQuantifierAlias alias; 
            public SqlQuantifierAlias Alias
            {
                get => alias;
                set 
                { 
                    // Null is accepted here, and every assignment marks the builder as modified.
                    alias = value;
			        SetModified();
                }
			}

			private Member<SqlExpr> right; 
            public SqlExpr Right
            {
                get => right.Value;
                set => right.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Right value can't be null."), this); 
			}
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref right);
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
                => right.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetRightSlot() => CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);
	
			protected override TdLt BuildImpl() 
			{
				// With an origin, the node is copied with the builder's members and the copy
				// tracker token, so the origin's operator is kept.
				if (Origin != null)
					return Origin.Copy(
						left.GetValue(),
						alias, 
						right.GetValue(),
						CopyTrackerToken
					);

				try 
				{
					// Without an origin, a member that was never set surfaces as an
					// ArgumentNullException from Lt, which is turned into a missing-member
					// exception.
					return TdEmit.Instance.Lt(
						left.GetValue(),
						right.GetValue(),
						alias,
						Comments
					);
				}
				catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
        }

        #endregion
    }
}
