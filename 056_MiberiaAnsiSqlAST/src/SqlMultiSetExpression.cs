/*
 * Represents a MULTISET construct in the SQL syntax tree: a keyword, an opening punctuator, a
 * comma-separated sequence of element expressions and a closing punctuator. GetSlot exposes the
 * four children in that order, the nested Serializer writes them in that order, and Copy and
 * Replace rebuild the node through SqlEmit. The Builder edits the two punctuators and the element
 * sequence, either as a whole Sequence or through a lazily created SequenceBuilder. Its BuildImpl
 * copies the origin node when there is one and otherwise asks SqlEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlMultiSetExpression : SqlExpr
    {
        /// <summary>
        /// Copy always reuses this keyword, and the Builder has no member for it.
        /// </summary>
        public readonly SqlKeyword Multiset;
        public readonly SqlLbOrLbT LeftPunctuator;
        /// <summary>
        /// Holds the elements interleaved with their comma separators; GetSlot lets this sequence
        /// fill slot 2 itself.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> ArrayElements;
        public readonly SqlRbOrRbT RightPunctuator;
        public const string NodeName = "MultiSetExpression";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723485758428L;

        /// <summary>
        /// Reports Precedence.Atomic for the whole bracketed construct.
        /// </summary>
        protected internal override Precedence Precedence => Precedence.Atomic;

        /// <summary>
        /// MemberValidation runs inside the chained-constructor arguments, so a null child throws
        /// before the base constructor runs. The ternary always yields multiset, because the check
        /// either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMultiSetExpression(SqlKeyword multiset, SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator)
            : this(MemberValidation(multiset, leftPunctuator, arrayElements, rightPunctuator) ? multiset : null, leftPunctuator, arrayElements, rightPunctuator, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword multiset, SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator)
        {
            // The first null child is reported, checked in declaration order; an empty but
            // non-null ArrayElements passes.
            string missing = multiset == null ? "Multiset"
                : leftPunctuator == null ? "LeftPunctuator"
                : arrayElements == null ? "ArrayElements"
                : rightPunctuator == null ? "RightPunctuator"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlMultiSetExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler argument separates this non-validating overload from the internal
        /// one; the Serializer rebuilds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMultiSetExpression(SqlKeyword multiset, SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator, int __filler)
            : base(0)
        {
            Multiset = multiset;
            LeftPunctuator = leftPunctuator;
            ArrayElements = arrayElements;
            RightPunctuator = rightPunctuator;
        }

        /// <summary>
        /// Same validation as the first constructor, plus the source location passed through ref
        /// LocationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMultiSetExpression(SqlKeyword multiset, SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(multiset, leftPunctuator, arrayElements, rightPunctuator) ? multiset : null, leftPunctuator, arrayElements, rightPunctuator)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMultiSetExpression(ref LocationInfo locationInfo, SqlKeyword multiset, SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements, SqlRbOrRbT rightPunctuator)
            : base(ref locationInfo, false)
        {
            Multiset = multiset;
            LeftPunctuator = leftPunctuator;
            ArrayElements = arrayElements;
            RightPunctuator = rightPunctuator;
        }

        /// <summary>
        /// This constructor and the ones after it leave all four children null; NodeFactory creates
        /// its error nodes through the ref-location overload (isError true) and the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMultiSetExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMultiSetExpression(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMultiSetExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMultiSetExpression(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.MultiSetExpression;

        /// <summary>
        /// Slot 2 is filled by ArrayElements itself rather than by slot.Fill, because that child is
        /// a separated sequence. Indexes outside 0 to 3 throw, matching SlotCount 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Multiset);
                case 1:
                    return slot.Fill(LeftPunctuator);
                case 2:
                    return ArrayElements.Fill(ref slot);
                case 3:
                    return slot.Fill(RightPunctuator);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// The NodeFactory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMultiSetExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current child, so the element list can't be cleared to null
        /// this way. Multiset is always reused, so only the punctuators and the elements can be
        /// swapped.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMultiSetExpression Copy(SqlLbOrLbT leftPunctuator = null, Sequence<SqlExpr, SqlComma> arrayElements = null, SqlRbOrRbT rightPunctuator = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlMultiSetExpression copy = SqlEmit.Instance.CreateMultiSetExpression(Multiset, leftPunctuator ?? LeftPunctuator, arrayElements ?? ArrayElements, rightPunctuator ?? RightPunctuator);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to each child, using the sequence overload of Apply for the elements, and
        /// rebuilds the node through SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateMultiSetExpression(ctx.Apply<SqlKeyword>(Multiset), ctx.Apply<SqlLbOrLbT>(LeftPunctuator), ctx.Apply<SqlExpr, SqlComma>(ArrayElements), ctx.Apply<SqlRbOrRbT>(RightPunctuator));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMultiSetExpression, Builder>
        {
            protected override SqlMultiSetExpression CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMultiSetExpression(ref location);
            }

            protected override SqlMultiSetExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMultiSetExpression(text);
            }

            public override Builder CreateBuilder(SqlMultiSetExpression node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMultiSetExpression>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in the order CreateObject reads them. The element sequence goes
            /// through SequenceExt.Serialize and comes back through Sequence.Read.
            /// </summary>
            protected override void WriteChildren(SqlMultiSetExpression node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Multiset);
                ctx.Write<SqlLbOrLbT>(node.LeftPunctuator);
                SequenceExt.Serialize<SqlExpr, SqlComma>(node.ArrayElements, ctx);
                ctx.Write<SqlRbOrRbT>(node.RightPunctuator);
            }

            protected override SqlMultiSetExpression CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation keeps the reads in write order; the __filler
                // overload skips the null check.
                return new SqlMultiSetExpression((SqlKeyword)ctx.Read(), (SqlLbOrLbT)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlRbOrRbT)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// There is no member for the MULTISET keyword. The element list has two sources, a plain
        /// Sequence and a SequenceBuilder, and the SequenceBuilder wins when both exist.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMultiSetExpression>
        {
            private BaseBuilder.Member<SqlLbOrLbT> leftPunctuator;
            /// <summary>
            /// Holds the last whole sequence assigned, or the one taken from the origin; BuildImpl
            /// uses it only while no element builder has been created.
            /// </summary>
            private Sequence<SqlExpr, SqlComma> arrayElements;
            private SequenceBuilder<SqlExpr, SqlComma> arrayElementsBuilder;
            private BaseBuilder.Member<SqlRbOrRbT> rightPunctuator;

            public Builder(SqlMultiSetExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    leftPunctuator.Value = origin.LeftPunctuator;
                    arrayElements = origin.ArrayElements;
                    rightPunctuator.Value = origin.RightPunctuator;
                }
            }

            public override int TypeId => SqlConstants.MultiSetExpression;

            public SqlLbOrLbT LeftPunctuator
            {
                get => leftPunctuator.Value;
                set => leftPunctuator.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LeftPunctuator value can't be null."), this);
            }

            public TBuilder GetLeftPunctuatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLbOrLbT
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLbOrLbT, TNode, TBuilder>(factory, ref leftPunctuator);
            }

            public void SetLeftPunctuatorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLbOrLbT
            {
                leftPunctuator.SetBuilder((IAstBuilder<SqlLbOrLbT>)builder, this);
            }

            public MemberProxy<SqlLbOrLbT> GetLeftPunctuatorSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlLbOrLbT>(this, builder => ref builder.leftPunctuator);
            }

            /// <summary>
            /// Created on first access from the current arrayElements; from then on its Build
            /// result replaces arrayElements in BuildImpl.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ArrayElementsBuilder =>
                arrayElementsBuilder ?? (arrayElementsBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(arrayElements));

            public Sequence<SqlExpr, SqlComma> ArrayElements
            {
                get => arrayElements;
                // Assigning a sequence marks the builder modified and discards any element
                // builder. Edits made through an earlier ArrayElementsBuilder are lost, and the
                // next access starts again from this value.
                set
                {
                    arrayElements = value;
                    SetModified();
                    arrayElementsBuilder = null;
                }
            }

            public SqlRbOrRbT RightPunctuator
            {
                get => rightPunctuator.Value;
                set => rightPunctuator.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RightPunctuator value can't be null."), this);
            }

            public TBuilder GetRightPunctuatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRbOrRbT
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlRbOrRbT, TNode, TBuilder>(factory, ref rightPunctuator);
            }

            public void SetRightPunctuatorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlRbOrRbT
            {
                rightPunctuator.SetBuilder((IAstBuilder<SqlRbOrRbT>)builder, this);
            }

            public MemberProxy<SqlRbOrRbT> GetRightPunctuatorSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlRbOrRbT>(this, builder => ref builder.rightPunctuator);
            }

            /// <summary>
            /// The element builder's output takes priority over the stored sequence. With an
            /// origin, Copy keeps the original keyword. Otherwise SqlEmit.MultiSetExpression
            /// receives both punctuators before the elements, then Comments. An
            /// ArgumentNullException is rethrown as the exception GetMissingMemberException
            /// returns.
            /// </summary>
            protected override SqlMultiSetExpression BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(leftPunctuator.GetValue(), arrayElementsBuilder?.Build() ?? arrayElements, rightPunctuator.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.MultiSetExpression(leftPunctuator.GetValue(), rightPunctuator.GetValue(), arrayElementsBuilder?.Build() ?? arrayElements, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
