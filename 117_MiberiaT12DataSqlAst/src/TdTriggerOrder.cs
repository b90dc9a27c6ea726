/*
 * Represents a trigger ordering clause made of an Order keyword and a Number literal, as an
 * immutable compound node with two child slots. Internal constructors reject a null child and then
 * delegate to storing constructors, while error constructors leave both children null. Copy and
 * the Builder let callers replace only the number; they never take a new keyword from the caller.
 * The nested Serializer writes and reads the two children in the order Order then Number.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// TdTriggerOrder class.
    /// </summary>
    public class TdTriggerOrder : TdCompound, ISqlTriggerClause
    {
        public readonly SqlKeyword Order;
        public readonly SqlLiteral Number;

        public const string NodeName = "TriggerOrder";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723624370420L;


        [ExcludeFromCodeCoverage]
        internal TdTriggerOrder(SqlKeyword order, SqlLiteral number)
            : this(MemberValidation(order, number) ? order : null, number, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword order, SqlLiteral number)
        {
            // Only the first null child is named: with both arguments null the message names
            // "Order", and "Number" is reported only when Order is present.
            var msg = order == null ? "Order" : number == null ? "Number" : null;

            if (msg != null)
            {
                throw new ArgumentNullException(msg, "TdTriggerOrder must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter picks this overload over the validating one; it stores both
        /// children without checks, and the Serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTriggerOrder(SqlKeyword order, SqlLiteral number, int __filler) : base(0)
        {
            this.Order = order;
            this.Number = number;
        }

        [ExcludeFromCodeCoverage]
        internal TdTriggerOrder(SqlKeyword order, SqlLiteral number, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(order, number) ? order : null, number)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdTriggerOrder(ref LocationInfo locationInfo, SqlKeyword order, SqlLiteral number)
            : base(ref locationInfo, false)
        {
            this.Order = order;
            this.Number = number;
        }

        [ExcludeFromCodeCoverage]
        protected TdTriggerOrder(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal TdTriggerOrder(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag and sets no children, so Order and Number are null on this
        /// error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTriggerOrder(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdTriggerOrder(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.TriggerOrder; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Order and index 1 is Number, matching SlotCount of 2; any other index
            // throws ArgumentException.
            switch (index)
            {
                    case 0: return slot.Fill(this.Order);
                    case 1: return slot.Fill(this.Number);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static new Factory<TdTriggerOrder, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Keeps Order and replaces Number only when one is given: Copy(n) emits a node with Order
        /// and n, while Copy() or Copy(null) reuses the current Number. TrackCopy then links the
        /// clone to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTriggerOrder Copy(
            SqlLiteral number = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = TdEmit.Instance.CreateTriggerOrder(Order, number ?? Number);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and a new node is emitted from the
            // results.
            return TdEmit.Instance.CreateTriggerOrder(ctx.Apply<SqlKeyword>(Order), ctx.Apply<SqlLiteral>(Number));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTriggerOrder, Builder>
        {
            protected override TdTriggerOrder CreateErrorNode(ref LocationInfo location)
            {
                return new TdTriggerOrder(ref location);
            }

            protected override TdTriggerOrder CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTriggerOrder(text);
            }

            public override Builder CreateBuilder(TdTriggerOrder node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTriggerOrder>
        {
            public override long Key
            {
                get
                {
                    return TdTriggerOrder.uniqueKey;
                }
            }

            protected override void WriteChildren(TdTriggerOrder node, SerializerContext ctx)
            {
                // Must stay in step with CreateObject, which casts the first value read to
                // SqlKeyword and the second to SqlLiteral.
                ctx.Write<SqlKeyword>(node.Order);
                ctx.Write<SqlLiteral>(node.Number);
            }

            protected override TdTriggerOrder CreateObject(SerializerContext ctx)
            {
                return new TdTriggerOrder((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }

        }

        /// <summary>
        /// Special builder for the node TdTriggerOrder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTriggerOrder>
        {
            /// <summary>
            /// Starting from an origin copies its Number into the builder, so BuildImpl passes it
            /// back even when the caller never sets Number.
            /// </summary>
            public Builder(TdTriggerOrder origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    number = origin.Number;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.TriggerOrder;
                }
            }

            private SqlLiteral number;

            public SqlLiteral Number
            {
                get { return this.number; }
                // Null is refused only when there is no origin, since the number is then required.
                // With an origin, a null is kept and Copy falls back to the origin's Number. For
                // example, a builder made from a node whose Number is 5, with Number then set to
                // null, builds a copy still holding 5.
                set
                {
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Number value can't be null.");

                    this.number = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin the result is a tracked copy carrying the builder's number. Otherwise
            /// TdEmit builds the node from the number and the builder's comments, and any
            /// ArgumentNullException from it is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdTriggerOrder BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(number, CopyTrackerToken);
                }

                try
                {
                        return TdEmit.Instance.TriggerOrder(number, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }

        }

    }
}
