/*
 * Represents a GtEq comparison node in the SQL syntax tree. It holds four children in a fixed
 * order: Left, Operator, an optional Alias and Right. Public construction checks that the three
 * required children are not null, while the serializer and error paths bypass that check. The same
 * child order is used by slot traversal, Replace, and the serializer's write and read steps. New
 * or changed nodes come from TdEmit, either directly or through Copy, and the nested Builder
 * collects members before handing them to one of those paths.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Stands for compound of type: queryExpression queryOrOperator GtEq as expression.
    /// </summary>
    [Category("Operator", true, false)]
    public class TdGtEq: TdComparisonOperation, IDynamicGrammarElement
    {
        public const string NodeName = "GtEq";
        /// <summary>
        /// Returned as the serializer's Key below, so it is the value that ties serialized data to
        /// this node type.
        /// </summary>
        private const long uniqueKey = 639276723623821748L;
        /// <summary>
        /// Exposes the same operator node as the inherited Operator property, without copying it.
        /// </summary>
        public TdOperator GEExt
        {
            get
            {
                return Operator;
            }
        }
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // Emits "GE" alone when there is no alias; if the alias renders as X, the result is
            // "GE X".
            var aliasValue = Alias.HasValue ? " " + Alias.Value.GetGrammarElement(elementsContext) : string.Empty;

            return $"GE{aliasValue}";
        }


        #region Constructors
        /// <summary>
        /// The validation runs inside the argument list so that nulls are rejected before any base
        /// constructor executes. The ternary always yields left, because MemberValidation either
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdGtEq(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, alias, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr left, TdOperator @operator, SqlExpr right)
        {
            // Reports only the first null member, checked in the order Left, Operator, Right. For
            // example, a non-null left with a null operator and a null right gives "Operator".
            // Alias is an Option and is not checked.
            string memberName = left==null? "Left" : (@operator==null? "Operator" : (right==null? "Right" : null));

            if(memberName != null)
            {
                throw new ArgumentNullException(memberName, "TdGtEq must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int only picks this overload. It reaches the base without MemberValidation,
        /// which the serializer's CreateObject relies on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdGtEq(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler)
            : base(left, @operator, alias, right, 0)
        {
        }

        /// <summary>
        /// Location-carrying counterpart of the validating constructor; it applies the same null
        /// check before delegating.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdGtEq(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left :null, @operator, alias, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdGtEq(ref LocationInfo locationInfo, SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : base(ref locationInfo, left, @operator, alias, right)
        {
        }

        /// <summary>
        /// Error-node constructor; the flag passes straight to the base, with no members supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdGtEq(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it for unparsable input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdGtEq(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with location only; isError is fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdGtEq(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdGtEq(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Factory & ReadOnlyCollection classes
        /// <summary>
        /// Supplies the shared Factory with error nodes built from a location or from text, and
        /// with Builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<TdGtEq, Builder>
        {
            protected override TdGtEq CreateErrorNode(ref LocationInfo location)
            {
                return new TdGtEq(ref location);
            }

            protected override TdGtEq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdGtEq(text);
            }

            public override Builder CreateBuilder(TdGtEq node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Traversal methods
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.GtEq; } }

        /// <summary>
        /// Slot indexes 0 to 3 follow the same member order as Replace and the serializer.
        /// Alias.Fill lets the Option decide how an absent alias fills its slot.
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
                // Any index outside 0 to 3, the range given by SlotCount, throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion

        #region Rebuilders
        /// <summary>
        /// Created on first access of Factory and reused afterwards.
        /// </summary>
        static Factory<TdGtEq, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdGtEq, Builder> Factory
        {
            get
            {
                if(factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// Each base-level copy hook funnels into Copy. The evaluation and binary variants pass no
        /// alias, so the current one is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left: left, right: right, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left: left, right: right, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null argument means "keep the current member". Alias is a nullable Option, so null
        /// keeps the existing alias, while an explicit empty Option clears it. Operator is always
        /// carried over, and the new node is recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdGtEq Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdGtEq copy = TdEmit.Instance.CreateGtEq(
                left ?? Left,
                this.Operator,
                alias.HasValue ? alias.Value : Alias,
                right ?? Right
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace also sends Operator through the context, so all four children
            // can be substituted.
            return TdEmit.Instance.CreateGtEq(
                ctx.Apply(Left),
                ctx.Apply(Operator),
                ctx.Apply(Alias),
                ctx.Apply(Right)
            );
        }
        #endregion

        #region Serializer
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdGtEq>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order must stay identical to the read order in CreateObject; swapping two
            /// writes would cast the wrong child on reading.
            /// </summary>
            protected override void WriteChildren(TdGtEq node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                node.Alias.Serialize(ctx);
                ctx.Write(node.Right);
            }

            protected override TdGtEq CreateObject(SerializerContext ctx)
            {
                // Reads in write order and uses the filler constructor, so deserialized members
                // skip the null validation.
                return new TdGtEq((SqlExpr)ctx.Read(), (TdOperator)ctx.Read(), Option<SqlQuantifierAlias>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdGtEq>
        {
            /// <summary>
            /// Left and right are Member wrappers that can hold either a value or a child builder.
            /// Alias is a plain field, and there is no operator field, because BuildImpl takes the
            /// operator from the origin or from TdEmit.
            /// </summary>
            BaseBuilder.Member<SqlExpr> left;
            SqlQuantifierAlias alias;
            BaseBuilder.Member<SqlExpr> right;

            public Builder(TdGtEq origin = null)
                : base(origin)
            {
                // With an origin, the members are seeded from it. An empty origin alias leaves the
                // field at its default.
                if(origin != null)
                {
                    left.Value = origin.Left;
                    if (origin.Alias.HasValue)
                    {
                        alias = origin.Alias.Value;
                    }
                    right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.GtEq;
                }
            }
            public SqlExpr Left
            {
                get
                {
                    return left.Value;
                }
                set
                {
                    // Rejects null at assignment so that an invalid Left is reported where it was
                    // set.
                    left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a typed builder for the left member from the given factory, working through
            /// the member's storage by reference.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                left.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// The accessor returns the field by reference, so the proxy reads and writes this
            /// builder's own left member.
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(
                    this,
                    new BaseBuilder.MemberAccessor<SqlExpr, Builder>((builder) => ref builder.left)
                );
            }
            public SqlQuantifierAlias Alias
            {
                get
                {
                    return alias;
                }
                // Alias is not a Member wrapper, so the setter marks the builder modified itself.
                set
                {
                    this.alias = value;
                    SetModified();
                }
            }
            public SqlExpr Right
            {
                get
                {
                    return right.Value;
                }
                set
                {
                    right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
                }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                right.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(
                    this,
                    new BaseBuilder.MemberAccessor<SqlExpr, Builder>((builder) => ref builder.right)
                );
            }
            protected override TdGtEq BuildImpl()
            {
                // When built from an origin, Copy keeps the origin's operator and records copy
                // tracking with CopyTrackerToken.
                if (Origin != null)
                {
                    return Origin.Copy(
                    left.GetValue(),
                    alias,
                    right.GetValue(),
                    trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TdEmit creates a fresh node and receives the collected
                    // comments.
                    return TdEmit.Instance.GtEq(left.GetValue(), right.GetValue(), alias, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing required member, such as a Right that was never set, is converted
                    // into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
