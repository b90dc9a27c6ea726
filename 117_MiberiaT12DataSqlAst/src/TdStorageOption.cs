/*
 * Defines an immutable syntax-tree node with a required operator Equal, a required expression, and
 * two optional parts, Bytes and Skew, plus its factory, serializer and builder. The internal
 * constructors throw on a null Equal or Expression, then delegate to protected constructors that
 * assign all four fields. GetSlot exposes the members by index, and the optional ones fill their
 * slot through Option. The Serializer stores the members in field order and rebuilds the node
 * without validation. The Builder starts from an origin node or from nothing, edits Expression,
 * Bytes and Skew, and produces a node through Copy or TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdStorageOption : TdCompound
    {
        public const string NodeName = "StorageOption";

        /// <summary>
        /// Equal and Expression must be non-null once validated. Bytes and Skew are Option values
        /// that may be empty.
        /// </summary>
        public readonly SqlOperator Equal;
        public readonly SqlExpr Expression;
        public readonly Option<TdKeyword> Bytes;
        public readonly Option<TdSkew> Skew;

        /// <summary>
        /// Validation runs inside the this(...) argument, so a null Equal or Expression throws
        /// before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdStorageOption(SqlOperator equal,
                                 SqlExpr expression,
                                 Option<TdKeyword> bytes,
                                 Option<TdSkew> skew)
            : this(MemberValidation(equal, expression) ? equal : null, expression, bytes, skew, 0) { }

        /// <summary>
        /// Equal is checked first, so when both are null the exception names Equal. It returns true
        /// only so that it can sit inside a constructor argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlOperator equal, SqlExpr expression)
        {
            var memberName = equal == null ? nameof(Equal) :
                             expression == null ? nameof(Expression) :
                             null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, $"{nameof(TdStorageOption)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. It assigns
        /// without null checks and is the overload the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdStorageOption(SqlOperator equal,
                                 SqlExpr expression,
                                 Option<TdKeyword> bytes,
                                 Option<TdSkew> skew,
                                 int __filler)
            : base(0)
        {
            Equal = equal;
            Expression = expression;
            Bytes = bytes;
            Skew = skew;
        }

        [ExcludeFromCodeCoverage]
        internal TdStorageOption(SqlOperator equal,
                                 SqlExpr expression,
                                 Option<TdKeyword> bytes,
                                 Option<TdSkew> skew,
                                 ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(equal, expression) ? equal : null, expression, bytes, skew) { }

        /// <summary>
        /// Passes isError false for a well-formed node, whereas the location-only constructor below
        /// passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdStorageOption(ref LocationInfo locationInfo, SqlOperator equal, SqlExpr expression, Option<TdKeyword> bytes, Option<TdSkew> skew)
            : base(ref locationInfo, false)
        {
            Equal = equal;
            Expression = expression;
            Bytes = bytes;
            Skew = skew;
        }

        [ExcludeFromCodeCoverage]
        protected TdStorageOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdStorageOption(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdStorageOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdStorageOption(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.StorageOption;

        /// <summary>
        /// Indexes 0 to 3 follow the field order, which must agree with SlotCount. Bytes and Skew
        /// fill their slot through Option.Fill, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Equal);
                case 1:
                    return slot.Fill(Expression);
                case 2:
                    return Bytes.Fill(ref slot);
                case 3:
                    return Skew.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        static Factory<TdStorageOption, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdStorageOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps this node's value, and Equal is always carried over unchanged. For
        /// bytes, true adds the Bytes keyword and false removes it. For skew, a supplied Option
        /// replaces Skew even when that Option is empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdStorageOption Copy(
            SqlExpr expression = null,
            Boolean? bytes = null,
            Option<TdSkew>? skew = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: if this node has Bytes, passing bytes false gives Option.Empty, and passing
            // null keeps the existing Bytes.
            TdStorageOption result = TdEmit.Instance.CreateStorageOption((this.Equal),
                              (expression ?? this.Expression), bytes.HasValue ? (bytes.Value ? (Option<TdKeyword>)((TdKeyword)Keyword.Bytes) : Option.Empty) : (Bytes), skew.HasValue ? skew.Value : (Skew));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each member in slot order. Optional members go through
        /// the Option-aware Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdEmit.Instance.CreateStorageOption(
                ctx.Apply<SqlOperator>(Equal),
                ctx.Apply<SqlExpr>(Expression),
                ctx.Apply<TdKeyword>(Bytes),
                ctx.Apply<TdSkew>(Skew));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdStorageOption, Builder>
        {
            protected override TdStorageOption CreateErrorNode(ref LocationInfo location) =>
                new TdStorageOption(ref location);

            protected override TdStorageOption CreateErrorNode(Sequence<PlainAtom> text) =>
                new TdStorageOption(text);

            public override Builder CreateBuilder(TdStorageOption node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdStorageOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Bytes and Skew write their own presence through Option.Serialize. CreateObject reads
            /// the four members in this same order, so the two methods must stay aligned.
            /// </summary>
            protected override void WriteChildren(TdStorageOption node, SerializerContext ctx)
            {
                ctx.Write(node.Equal);
                ctx.Write(node.Expression);
                node.Bytes.Serialize(ctx);
                node.Skew.Serialize(ctx);
            }

            protected override TdStorageOption CreateObject(SerializerContext ctx) =>
                new TdStorageOption((SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), Option<TdKeyword>.Read(ctx), Option<TdSkew>.Read(ctx), 0);
        }

        private const long uniqueKey = 639276723623539063L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdStorageOption>
        {
            /// <summary>
            /// Expression is always copied from the origin. bytes becomes true only when the origin
            /// has a Bytes keyword and otherwise stays null. skew is set only when the origin has a
            /// Skew.
            /// </summary>
            public Builder(TdStorageOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.expression.Value = origin.Expression;
                    if (origin.Bytes.HasValue)
                    {
                        this.bytes = origin.Bytes.HasValue;
                    }
                    if (origin.Skew.HasValue)
                    {
                        this.skew.Value = origin.Skew.Value;
                    }
                }
            }

            public override int TypeId => TdConstants.StorageOption;

            /// <summary>
            /// The setter throws on null, so a required Expression cannot be cleared through this
            /// property.
            /// </summary>
            public SqlExpr Expression
            {
                get => expression.Value;
                set => expression.SetValue((value) ?? throw new System.ArgumentNullException("value", "Expression value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for Expression, made through the given factory, so that the
            /// expression can be built lazily at build time.
            /// </summary>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref expression);

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => expression.SetBuilder(builder, this);

            public MemberProxy<SqlExpr> GetExpressionSlot() => CreateMemberProxy(this, m => ref m.expression);

            Member<SqlExpr> expression;

            /// <summary>
            /// The setter records the change through SetModified. A value of null lets Copy keep
            /// the origin's Bytes.
            /// </summary>
            public Boolean? Bytes
            {
                get => bytes;
                set
                {
                    bytes = value;
                    SetModified();
                }
            }

            Boolean? bytes;

            /// <summary>
            /// Unlike Expression, this setter does no null check of its own.
            /// </summary>
            public TdSkew Skew
            {
                get => skew.Value;
                set => skew.SetValue(value, this);
            }

            public TBuilder GetSkewBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdSkew
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref skew);

            public void SetSkewBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdSkew
                => skew.SetBuilder(builder, this);

            public MemberProxy<TdSkew> GetSkewSlot() => CreateMemberProxy(this, m => ref m.skew);

            Member<TdSkew> skew;

            /// <summary>
            /// With an origin, a pending skew builder takes priority over the stored Skew value.
            /// The result is wrapped in an Option and passed to Copy, so Skew is always replaced on
            /// that path. If expression.GetValue() yields null, Copy falls back to the origin's
            /// Expression.
            /// </summary>
            protected override TdStorageOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(expression.GetValue(), bytes, Option.New<TdSkew>(skew.Builder?.Build() ?? skew.Value), CopyTrackerToken);
                }

                // Without an origin, the node is made through TdEmit from the builder's values and
                // Comments. An ArgumentNullException raised there becomes the builder's
                // missing-member exception.
                try
                {
                    return TdEmit.Instance.StorageOption((expression.GetValue()), bytes, skew.Builder?.Build() ?? skew.Value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
