/*
 * Represents a not-equal comparison between two SQL expressions in the syntax tree, with an
 * optional quantifier alias between the operator and the right operand. New nodes come from the
 * nested Builder, which either copies an origin node or asks SqlEmit for a fresh one. Copy,
 * Replace and every inherited copy hook end in SqlEmit.CreateDifferent. Tree walkers see four
 * children through GetSlot in the order left, operator, alias, right, and the nested Serializer
 * writes and reads them in that same order. The internal constructors reject null members before
 * chaining to protected constructors that do no checking.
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
    using Miberia.Assessment.AssessmentMode.Model;

    [Category("Operator", true, false)]
    public class SqlDifferent : SqlComparisonOperation, IDynamicGrammarElement, ISqlStringComparison
    {
        public const string NodeName = "Different";
        /// <summary>
        /// Created by the Factory property on first access and reused after that, shared by all
        /// instances.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, so it tags serialized nodes of this type; SqlEql uses
        /// a different value.
        /// </summary>
        private const long uniqueKey = 639276723486083186L;

        /// <summary>
        /// Names the inherited Operator after this comparison; it returns the same object.
        /// </summary>
        public SqlOperator Different => Operator;

        /// <summary>
        /// Builds the operator text from "&lt;&gt;" plus, when an alias is present, a space and the
        /// alias's own grammar text; for example, an alias rendering as Q gives "&lt;&gt; Q", and
        /// no alias gives just "&lt;&gt;".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            var alias = Alias.HasValue
                ? " " + Alias.Value.GetGrammarElement(elementsContext)
                : string.Empty;
            return "<>" + alias;
        }
        /// <summary>
        /// Lets ISqlStringComparison callers tell this negated comparison apart from SqlEql, which
        /// returns false.
        /// </summary>
        public bool IsNegativeComparison()
        {
            return true;
        }
        public SqlExpr GetLeftPart()
        {
            return Left;
        }

        public SqlExpr GetRightPart()
        {
            return Right;
        }

        /// <summary>
        /// The conditional only forces MemberValidation to run before the base constructor; it
        /// either returns true, so left passes through unchanged, or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDifferent(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, alias, right, 0)
        {
        }

        /// <summary>
        /// Checks left, operator and right in that order and names the first null one; for example,
        /// a null operator and a null right report "Operator". The alias is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            var missingMember = left is null ? "Left"
                : @operator is null ? "Operator"
                : right is null ? "Right"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlDifferent must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no validation; the trailing int only separates this overload from the validating
        /// four-argument one, and its value is ignored. The Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDifferent(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler)
            : base(left, @operator, alias, right, 0)
        {
        }

        /// <summary>
        /// Same null check as the four-argument constructor, but also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDifferent(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, alias, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDifferent(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : base(ref locationInfo, left, @operator, alias, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDifferent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDifferent(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, passing true as isError; NodeFactory uses it for
        /// location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDifferent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDifferent(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Different;

        /// <summary>
        /// Maps child indices for generic traversal: 0 left, 1 operator, 2 alias (filled by the
        /// Option itself), 3 right; any other index throws. SlotCount must stay equal to the number
        /// of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)Left);
                case 1:
                    return slot.Fill((Atom)Operator);
                case 2:
                    return Alias.Fill(ref slot);
                case 3:
                    return slot.Fill((ICompound)Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Creates the NodeFactory on the first read and returns the stored one afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDifferent, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each inherited copy hook routes to Copy, so a copy requested at any level of the
        /// hierarchy goes through CopyDifferent and is tracked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias, right, trackerTokenSource);
        }

        /// <summary>
        /// Evaluation and binary copies have no alias parameter; passing null keeps the node's
        /// current alias.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, null, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, null, right, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current member, so Copy() with no arguments duplicates the
        /// node; to drop the alias, pass an empty Option, not null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDifferent Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyDifferent(left, alias, right, trackerTokenSource);
        }

        /// <summary>
        /// Overridable creation step: keeps the existing operator, which Copy cannot change, builds
        /// through SqlEmit and registers the copy with the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual SqlDifferent CopyDifferent(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            var copy = SqlEmit.Instance.CreateDifferent(
                left ?? Left,
                Operator,
                alias.HasValue ? alias.Value : Alias,
                right ?? Right);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with every child, including the operator, passed through the replacer
        /// context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDifferent(
                ctx.Apply<SqlExpr>(Left),
                ctx.Apply<SqlOperator>(Operator),
                ctx.Apply<SqlQuantifierAlias>(Alias),
                ctx.Apply<SqlExpr>(Right));
        }

        /// <summary>
        /// Supplies error nodes and builders to the shared factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDifferent, Builder>
        {
            protected override SqlDifferent CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDifferent(ref location);
            }

            protected override SqlDifferent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDifferent(text);
            }

            public override Builder CreateBuilder(SqlDifferent node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so the composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDifferent>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads the children back in exactly this order, so the two methods must
            /// change together.
            /// </summary>
            protected override void WriteChildren(SqlDifferent node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Left);
                ctx.Write<SqlOperator>(node.Operator);
                node.Alias.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Right);
            }

            /// <summary>
            /// Uses the unvalidated constructor, so deserialized nodes skip the null-member check.
            /// </summary>
            protected override SqlDifferent CreateObject(SerializerContext ctx)
            {
                return new SqlDifferent(
                    (SqlExpr)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    Option<SqlQuantifierAlias>.Read(ctx),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Mutable form of the node. It starts empty or from an origin node, collects members, and
        /// BuildImpl turns them into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDifferent>
        {
            private BaseBuilder.Member<SqlExpr> left;
            /// <summary>
            /// Held as a plain value rather than a Member, so unlike left and right it has no
            /// nested builder or slot proxy.
            /// </summary>
            private SqlQuantifierAlias alias;
            private BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// Copies the origin's members so unchanged ones carry over into the built node; the
            /// alias field stays null when the origin has none.
            /// </summary>
            public Builder(SqlDifferent origin = null)
                : base(origin)
            {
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

            public override int TypeId => SqlConstants.Different;

            public SqlExpr Left
            {
                get => left.Value;
                // Rejects null before storing; clearing an operand through this setter is not
                // possible.
                set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
            }

            /// <summary>
            /// Creates or returns a nested builder for the left operand through the factory, kept
            /// in the left member by reference.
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

            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The proxy reaches the left member by reference, so writes through it update this
                // builder's field rather than a copy.
                return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.left);
            }

            public SqlQuantifierAlias Alias
            {
                get => alias;
                // Calls SetModified itself because the alias does not go through a Member.
                set
                {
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
                return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.right);
            }

            /// <summary>
            /// With an origin, builds by copying it so the result is tracked against that origin.
            /// Otherwise SqlEmit creates a new node carrying the builder's comments, and a
            /// null-argument failure there is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SqlDifferent BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), (Option<SqlQuantifierAlias>)alias, right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.Different(left.GetValue(), right.GetValue(), alias, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
