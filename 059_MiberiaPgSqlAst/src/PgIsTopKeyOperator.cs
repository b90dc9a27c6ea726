/*
 * Holds one binary expression node in a PostgreSQL syntax tree: a left SqlExpr, a PgOperator and a
 * right SqlExpr, which generic tree walkers see as three ordered slots. New nodes come from the
 * validating constructors, from Copy and Replace (both hand creation to PgEmit), or from the
 * nested Builder. Builder.BuildImpl either copies its origin node or asks PgEmit for a fresh node.
 * The nested Serializer writes the three children in slot order and reads them back in that same
 * order. The lazily created NodeFactory makes error nodes and builders. Copy and the Builder keep
 * the operator child as it is, and only Replace can swap it.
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
    public class PgIsTopKeyOperator : PgBinaryOperatorBase
    {
        public const string NodeName = "IsTopKeyOperator";
        /// <summary>
        /// Key the Serializer reports for this node kind; PgLeftContainedOperator carries a
        /// different value, so the two kinds are kept apart.
        /// </summary>
        private const long uniqueKey = 639276723731953614L;

        /// <summary>
        /// Alias that returns the same instance as Operator; there is no separate field behind it.
        /// </summary>
        public PgOperator QuestionMark => Operator;

        /// <summary>
        /// Binding level reported to the base class; both operator kinds in this document use
        /// RelationalAndTypeTesting.
        /// </summary>
        protected override AnsiSql.AST.Precedence Precedence => AnsiSql.AST.Precedence.RelationalAndTypeTesting;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// the base constructor sees any argument. Because it returns true or throws, the
        /// conditional always passes left through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgIsTopKeyOperator(SqlExpr left, PgOperator @operator, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, PgOperator @operator, SqlExpr right)
        {
            string message = null;
            // Members are checked in the order Left, Operator, Right, and only the first null one
            // is named: with both left and right null, ParamName is "Left".
            if (object.ReferenceEquals(left, null)) message = "Left";
            else if (object.ReferenceEquals(@operator, null)) message = "Operator";
            else if (object.ReferenceEquals(right, null)) message = "Right";
            if (message != null) throw new System.ArgumentNullException(message, "PgIsTopKeyOperator must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument only separates this overload from the internal
        /// three-argument one. It skips MemberValidation, and it is the constructor that
        /// Serializer.CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgIsTopKeyOperator(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
            :
            base(left, @operator, right, 0)
        {
        }
        /// <summary>
        /// Same null check as the plain internal constructor, but the source location is also
        /// carried to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgIsTopKeyOperator(SqlExpr left, PgOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgIsTopKeyOperator(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
            :
            base(ref locationInfo, left, @operator, right)
        {
        }
        /// <summary>
        /// Takes an explicit isError flag, whereas the location-only constructor below fixes it to
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgIsTopKeyOperator(ref LocationInfo locationInfo, bool isError)
            :
            base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node made from raw text; NodeFactory uses it for
        /// CreateErrorNode(Sequence&lt;PlainAtom&gt;).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgIsTopKeyOperator(Sequence<PlainAtom> text)
            :
            base(text)
        {
        }


        /// <summary>
        /// Error node that has only a location, with isError always true; NodeFactory uses it for
        /// CreateErrorNode(ref LocationInfo).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgIsTopKeyOperator(ref LocationInfo locationInfo)
            :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgIsTopKeyOperator(PlainAtom node)
            :
            base(node)
        {
        }

        /// <summary>
        /// Builder.TypeId returns the same PgConstants value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.IsTopKeyOperator; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Maps slot index to child in source order: 0 is Left, 1 is Operator, 2 is Right. Any
            // other index, including a negative one, throws ArgumentException, so SlotCount has to
            // stay at 3 to match.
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
        private static PgIsTopKeyOperator.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgIsTopKeyOperator, PgIsTopKeyOperator.Builder> Factory
        {
            // The factory is built on the first read of Factory, and later reads return that same
            // instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgIsTopKeyOperator, PgIsTopKeyOperator.Builder>
        {
            protected override PgIsTopKeyOperator CreateErrorNode(ref LocationInfo location)
            {
                return new PgIsTopKeyOperator(ref location);
            }

            protected override PgIsTopKeyOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgIsTopKeyOperator(text);
            }

            public override PgIsTopKeyOperator.Builder CreateBuilder(PgIsTopKeyOperator node)
            {
                return new PgIsTopKeyOperator.Builder(node);
            }

        }

        /// <summary>
        /// Lets base-class code copy any binary operator with new sides while getting back this
        /// concrete type through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PgBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgIsTopKeyOperator>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PgIsTopKeyOperator node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order Left, Operator, Right has to match the read order in
                // CreateObject.
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override PgIsTopKeyOperator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads return Left, Operator,
                // Right in the order WriteChildren wrote them. The filler constructor is used, so
                // MemberValidation does not run here.
                return new PgIsTopKeyOperator((SqlExpr)ctx.Read(), (PgOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A null left or right keeps the current side, so Copy cannot clear a side, and Operator
        /// is always carried over. For example, Copy(right: x) gives the same Left, the same
        /// Operator and x as Right. The result and trackerTokenSource then go to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgIsTopKeyOperator Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateIsTopKeyOperator(left ?? Left, this.Operator, right ?? Right);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this runs the replacer over all three children, so the operator can be
            // replaced as well.
            return PgEmit.Instance.CreateIsTopKeyOperator(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgIsTopKeyOperator>
        {
            public Builder(PgIsTopKeyOperator origin = null)
                : base(origin)
            {
                // Seeds both sides from origin. The operator is not a builder member; BuildImpl
                // takes it from Origin through Copy.
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }
            public override int TypeId { get { return PgConstants.IsTopKeyOperator; } }
            private Member<SqlExpr> left;
            public SqlExpr Left
            {
                get { return left.Value; }
                set
                {
                    // Null is refused at once, rather than at build time.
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
                // The static lambda returns a ref to the left field, so the proxy reads and writes
                // the builder's own member storage.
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
                return CreateMemberProxy(this, static builder => ref builder.right);
            }
            protected override PgIsTopKeyOperator BuildImpl()
            {
                // With an origin, the result is that node copied with the current sides, keeping
                // its operator and passing CopyTrackerToken.
                if (this.Origin != null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                // Without an origin, PgEmit builds the node from the two sides and Comments, with
                // no operator given here. Any ArgumentNullException from that call is replaced by
                // the exception GetMissingMemberException returns.
                try
                {
                    return PgEmit.Instance.IsTopKeyOperator(left.GetValue(), right.GetValue(), Comments);
                }
                catch (System.ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
