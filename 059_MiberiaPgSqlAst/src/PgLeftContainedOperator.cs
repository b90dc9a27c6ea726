/*
 * Models a PostgreSQL binary operator node whose children are a left SqlExpr, a PgOperator and a
 * right SqlExpr, exposed as three ordered slots for generic traversal. The public constructors
 * null-check all three members before anything reaches the base class. Copy and Replace rebuild
 * nodes through PgEmit, and the nested Builder either copies its origin or creates a new node from
 * two sides plus comments. The nested Serializer keeps one child order for both writing and
 * reading. The cached NodeFactory supplies error nodes and builders. Only Replace can change the
 * operator; Copy and the Builder keep it.
 */
#nullable disable

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class PgLeftContainedOperator : PgBinaryOperatorBase
    {
        public const string NodeName = "LeftContainedOperator";
        /// <summary>
        /// Serializer key for this node kind; it differs from the key of PgIsTopKeyOperator.
        /// </summary>
        private const long uniqueKey = 639276723731955621L;

        /// <summary>
        /// Returns the very same object as Operator under a second name.
        /// </summary>
        public PgOperator LeftContained => Operator;

        /// <summary>
        /// Same RelationalAndTypeTesting binding level as PgIsTopKeyOperator.
        /// </summary>
        protected override AnsiSql.AST.Precedence Precedence => AnsiSql.AST.Precedence.RelationalAndTypeTesting;

        /// <summary>
        /// The validation call sits in the initializer so a null member fails before any base
        /// constructor runs. Since MemberValidation returns true or throws, left is always what
        /// gets passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgLeftContainedOperator(SqlExpr left, PgOperator @operator, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, PgOperator @operator, SqlExpr right)
        {
            string message = null;
            // Checks stop at the first null in the order Left, Operator, Right. Example: a null
            // operator and a null right give ParamName "Operator".
            if (object.ReferenceEquals(left, null)) message = "Left";
            else if (object.ReferenceEquals(@operator, null)) message = "Operator";
            else if (object.ReferenceEquals(right, null)) message = "Right";
            if (message != null) throw new System.ArgumentNullException(message, "PgLeftContainedOperator must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler is ignored and only makes this overload distinct from the validating one. No
        /// null check happens on this path, which the Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLeftContainedOperator(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
            :
            base(left, @operator, right, 0)
        {
        }
        /// <summary>
        /// Validating constructor that also carries the parse location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgLeftContainedOperator(SqlExpr left, PgOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgLeftContainedOperator(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
            :
            base(ref locationInfo, left, @operator, right)
        {
        }
        /// <summary>
        /// isError is passed through as given; the location-only constructor below always sets it
        /// to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLeftContainedOperator(ref LocationInfo locationInfo, bool isError)
            :
            base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Text-only error node, created by NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgLeftContainedOperator(Sequence<PlainAtom> text)
            :
            base(text)
        {
        }


        /// <summary>
        /// Location-only error node with isError fixed to true, created by
        /// NodeFactory.CreateErrorNode(ref LocationInfo).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgLeftContainedOperator(ref LocationInfo locationInfo)
            :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgLeftContainedOperator(PlainAtom node)
            :
            base(node)
        {
        }

        /// <summary>
        /// Matches Builder.TypeId, which reads the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.LeftContainedOperator; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 gives Left, 1 gives Operator, 2 gives Right. Every other value throws
            // ArgumentException, which is why SlotCount reports 3.
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return slot.Fill(Right);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        private static PgLeftContainedOperator.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgLeftContainedOperator, PgLeftContainedOperator.Builder> Factory
        {
            // The NodeFactory is built on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgLeftContainedOperator, PgLeftContainedOperator.Builder>
        {
            protected override PgLeftContainedOperator CreateErrorNode(ref LocationInfo location)
            {
                return new PgLeftContainedOperator(ref location);
            }

            protected override PgLeftContainedOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgLeftContainedOperator(text);
            }

            public override PgLeftContainedOperator.Builder CreateBuilder(PgLeftContainedOperator node)
            {
                return new PgLeftContainedOperator.Builder(node);
            }

        }

        /// <summary>
        /// Base-level copy hook that forwards to Copy, so callers typed as PgBinaryOperatorBase
        /// still get a PgLeftContainedOperator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PgBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgLeftContainedOperator>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PgLeftContainedOperator node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Children are written in slot order; CreateObject reads them back in exactly this
                // sequence.
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override PgLeftContainedOperator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are evaluated left to right in C#, so the reads line up with Left,
                // Operator, Right. The filler constructor used here does not validate members.
                return new PgLeftContainedOperator((SqlExpr)ctx.Read(), (PgOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Null arguments mean "keep the current side", and the operator is never changed. For
        /// example, Copy(left: a) gives a as Left, the same Operator and the old Right. TrackCopy
        /// then receives the new node and trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLeftContainedOperator Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateLeftContainedOperator(left ?? Left, this.Operator, right ?? Right);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children go through ctx.Apply, so this path, unlike Copy, can also
            // substitute the operator.
            return PgEmit.Instance.CreateLeftContainedOperator(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgLeftContainedOperator>
        {
            public Builder(PgLeftContainedOperator origin = null)
                : base(origin)
            {
                // Only the two sides are copied into the builder; the origin's operator reaches
                // the result through Origin.Copy in BuildImpl.
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }
            public override int TypeId { get { return PgConstants.LeftContainedOperator; } }
            private Member<SqlExpr> left;
            public SqlExpr Left
            {
                get { return left.Value; }
                set
                {
                    // A null value is rejected immediately with ArgumentNullException.
                    left.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Left value can't be null."), this);
                }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                left.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The ref-returning static lambda gives the proxy direct access to the builder's
                // left field storage.
                return CreateMemberProxy(this, static builder => ref builder.left);
            }
            private Member<SqlExpr> right;
            public SqlExpr Right
            {
                get { return right.Value; }
                set
                {
                    right.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Right value can't be null."), this);
                }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                right.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot()
            {
                // Same ref-based access as GetLeftSlot, here for the right field.
                return CreateMemberProxy(this, static builder => ref builder.right);
            }
            protected override PgLeftContainedOperator BuildImpl()
            {
                // When the builder was made from a node, building copies that node with the
                // current sides and CopyTrackerToken, so the operator comes from the origin.
                if (this.Origin != null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                // Otherwise PgEmit creates the node from the two sides and Comments; no operator
                // is passed here. An ArgumentNullException from that call is rethrown as the
                // exception GetMissingMemberException produces.
                try
                {
                    return PgEmit.Instance.LeftContainedOperator(left.GetValue(), right.GetValue(), Comments);
                }
                catch (System.ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
