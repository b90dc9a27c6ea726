/*
 * Represents an equality comparison between two SQL expressions in the syntax tree, optionally
 * followed by a quantifier alias before the right operand. The nested Builder gathers operands and
 * either copies an origin node or calls SqlEmit.Eql. Copy, Replace and the inherited copy hooks
 * create nodes through SqlEmit.CreateEql. Unlike SqlDifferent, Copy builds directly with no
 * overridable step. GetSlot and the Serializer both order the children as left, operator, alias,
 * right.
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
    public class SqlEql : SqlComparisonOperation, IDynamicGrammarElement, ISqlStringComparison
    {
        public const string NodeName = "Eql";
        /// <summary>
        /// Created by the Factory property on first access and then shared by all instances.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to tag serialized nodes of this type.
        /// </summary>
        private const long uniqueKey = 639276723486084565L;

        /// <summary>
        /// Names the inherited Operator after this comparison; it returns the same object.
        /// </summary>
        public SqlOperator Equal => Operator;

        /// <summary>
        /// Produces "=" alone, or "=" followed by a space and the alias's grammar text; an alias
        /// rendering as Q gives "= Q".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            var alias = Alias.HasValue
                ? " " + Alias.Value.GetGrammarElement(elementsContext)
                : string.Empty;
            return "=" + alias;
        }
        /// <summary>
        /// Marks this as the non-negated comparison for ISqlStringComparison callers.
        /// </summary>
        public bool IsNegativeComparison()
        {
            return false;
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
        /// MemberValidation either returns true or throws, so left is passed through unchanged; the
        /// conditional exists only to run the check ahead of base construction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlEql(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, alias, right, 0)
        {
        }

        /// <summary>
        /// Reports the first null among left, operator and right, in that order, as the
        /// ArgumentNullException parameter name; the alias may be absent.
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
                throw new ArgumentNullException(missingMember, "SqlEql must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the int only distinguishes this overload, and 0 is passed on
        /// whatever it holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlEql(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler)
            : base(left, @operator, alias, right, 0)
        {
        }

        /// <summary>
        /// Validates like the four-argument constructor and also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlEql(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, alias, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlEql(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : base(ref locationInfo, left, @operator, alias, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlEql(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlEql(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, with isError set to true; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlEql(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlEql(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Eql;

        /// <summary>
        /// Index 0 is left, 1 the operator, 2 the alias (the Option fills the slot), 3 right; other
        /// indices throw, and SlotCount has to match the four cases.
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
        /// Builds the NodeFactory lazily and returns the stored instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlEql, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Inherited copy hooks delegate to Copy, so every copy path ends in SqlEmit.CreateEql and
        /// tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias, right, trackerTokenSource);
        }

        /// <summary>
        /// No alias parameter here, so null is passed and the existing alias is kept.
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
        /// Null operands keep the current ones, and a null alias keeps the current alias, while a
        /// supplied empty Option removes it. The operator is always copied unchanged, and the new
        /// node is registered with the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlEql Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateEql(
                left ?? Left,
                Operator,
                alias.HasValue ? alias.Value : Alias,
                right ?? Right);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes every child, the operator included, through the replacer context before
        /// recreating the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateEql(
                ctx.Apply<SqlExpr>(Left),
                ctx.Apply<SqlOperator>(Operator),
                ctx.Apply<SqlQuantifierAlias>(Alias),
                ctx.Apply<SqlExpr>(Right));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlEql, Builder>
        {
            protected override SqlEql CreateErrorNode(ref LocationInfo location)
            {
                return new SqlEql(ref location);
            }

            protected override SqlEql CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlEql(text);
            }

            public override Builder CreateBuilder(SqlEql node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate for discovery through composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlEql>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The order written here is the order CreateObject reads, so both must change
            /// together.
            /// </summary>
            protected override void WriteChildren(SqlEql node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Left);
                ctx.Write<SqlOperator>(node.Operator);
                node.Alias.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Right);
            }

            /// <summary>
            /// Goes through the unvalidated constructor, so deserialized nodes are not
            /// null-checked.
            /// </summary>
            protected override SqlEql CreateObject(SerializerContext ctx)
            {
                return new SqlEql(
                    (SqlExpr)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    Option<SqlQuantifierAlias>.Read(ctx),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Mutable form of the node: it collects operands and an alias, then BuildImpl produces the
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlEql>
        {
            private BaseBuilder.Member<SqlExpr> left;
            /// <summary>
            /// Plain field, not a Member, so the alias has no nested builder or slot proxy.
            /// </summary>
            private SqlQuantifierAlias alias;
            private BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// Seeds the members from the origin so unchanged ones survive the build; without an
            /// origin alias the field keeps its default.
            /// </summary>
            public Builder(SqlEql origin = null)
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

            public override int TypeId => SqlConstants.Eql;

            public SqlExpr Left
            {
                get => left.Value;
                // Null is rejected here, so this setter cannot clear the operand.
                set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
            }

            /// <summary>
            /// Gets or creates a nested builder for the left operand through the factory and stores
            /// it in the left member by reference.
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
                // Accesses the member by reference so the proxy writes into this builder's field.
                return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.left);
            }

            public SqlQuantifierAlias Alias
            {
                get => alias;
                // Calls SetModified directly because the alias bypasses the Member tracking used
                // for the operands.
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
            /// With an origin, returns a tracked copy of it built from the current members. Without
            /// one, SqlEmit.Eql builds the node with the builder's comments, and a null-member
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SqlEql BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), (Option<SqlQuantifierAlias>)alias, right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.Eql(left.GetValue(), right.GetValue(), alias, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
