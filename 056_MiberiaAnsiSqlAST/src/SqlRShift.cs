/*
 * Represents a ">>" binary operator node in the SQL syntax tree with Left, Operator and Right
 * children. It keeps the same slot layout and serialization as SqlPlus but offers no evaluation.
 * The validating constructors throw on any null child before reaching the base. The filler and
 * location overloads pass children straight through for the serializer and error nodes. Copy,
 * Replace and the Builder all obtain new nodes from SqlEmit.Instance, and none of these paths
 * changes the existing node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
	[Category("Operator", true, false)]
	[GrammarElement(">>", true, false)]
	public class SqlRShift : SqlCalculationOperation
	{
        public const string NodeName = "RShift";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723486077858L;

        /// <summary>
        /// Another name for the inherited Operator child; no separate field backs it.
        /// </summary>
        public SqlOperator DoubleGT => Operator;

        protected internal override Precedence Precedence => Precedence.Additive;

        /// <summary>
        /// MemberValidation runs as part of the this(...) argument list, so a null child throws
        /// before any base construction happens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRShift(SqlExpr left, SqlOperator @operator, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            // The first null in Left, Operator, Right order wins. With a null left and a null
            // right, only "Left" is reported.
            string missingMember = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlRShift must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// No validation happens here. The unused int only tells this overload apart from the
        /// checking one, and the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRShift(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal SqlRShift(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRShift(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRShift(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlRShift(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Constructor for an error node from a bare location. It always forwards isError as true,
        /// unlike the protected overload where the caller chooses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRShift(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRShift(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.RShift;

        /// <summary>
        /// Slot 0 is Left, 1 is the Operator as an Atom, and 2 is Right. Indexes outside 0 to 2
        /// throw, which keeps the method consistent with SlotCount.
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
                    return slot.Fill((ICompound)Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Creates the NodeFactory lazily on first read and reuses it afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlRShift, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Sends base-typed copy requests to Copy, so the result keeps the SqlRShift type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Does the same forwarding for copies requested at the SqlBinaryOperation level.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Each null argument keeps the existing child, so Copy(null, y) keeps Left and puts y in
        /// as Right. The Operator is reused unchanged, and TrackCopy records the copy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRShift Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlRShift copy = SqlEmit.Instance.CreateRShift(left ?? Left, Operator, right ?? Right);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the children the replacer context maps, the Operator included,
        /// instead of editing this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateRShift(ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Right));
        }

        /// <summary>
        /// Error nodes are made from either a location or a text sequence; CreateBuilder starts a
        /// Builder from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRShift, Builder>
        {
            protected override SqlRShift CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRShift(ref location);
            }

            protected override SqlRShift CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRShift(text);
            }

            public override Builder CreateBuilder(SqlRShift node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlRShift>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order Left, Operator, Right is the order in which CreateObject reads the
            /// values back.
            /// </summary>
            protected override void WriteChildren(SqlRShift node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Left);
                ctx.Write<SqlOperator>(node.Operator);
                ctx.Write<SqlExpr>(node.Right);
            }

            protected override SqlRShift CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads follow the written order.
                // The filler overload skips null checks on deserialized children.
                return new SqlRShift((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRShift>
        {
            private BaseBuilder.Member<SqlExpr> left;
            private BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// An origin gives the starting values for the Left and Right members; the builder
            /// holds no operator.
            /// </summary>
            public Builder(SqlRShift origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => SqlConstants.RShift;

            public SqlExpr Left
            {
                get => left.Value;
                // A null value throws immediately instead of being stored.
                set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
            }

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
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);
            }

            public SqlExpr Right
            {
                get => right.Value;
                set => right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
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
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);
            }

            /// <summary>
            /// When copying from Origin, the node keeps Origin's Operator and, through Copy's null
            /// fallback, any child the builder left null. Otherwise SqlEmit.Instance.RShift builds
            /// the node with the collected Comments. An ArgumentNullException from that call is
            /// rethrown as the exception GetMissingMemberException builds from it.
            /// </summary>
            protected override SqlRShift BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.RShift(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
