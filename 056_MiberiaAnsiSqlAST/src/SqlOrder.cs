/*
 * Represents an ORDER identity option node that holds an optional NO keyword and a required ORDER
 * keyword. Tree walkers see these as two slots. Nodes come from the validating internal
 * constructors, from the Builder (which records the NO choice as a nullable bool), or from the
 * Serializer (which writes and reads the two children in the same order). Copy and Replace both
 * return new nodes built through SqlEmit, because both members are readonly.
 */
namespace Miberia.AnsiSql.AST {
    using System;
    using Snow = Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class SqlOrder : SqlOrderIdentityOption {
        /// <summary>
        /// Returns true so the call can sit inside a constructor-initializer conditional, which
        /// lets the order check run before chaining to the storing constructor; a null order throws
        /// instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword order) {
            if (order == null) {
                throw new ArgumentNullException(NodeName, "SqlOrder must not contain null members.");
            }
            return true;
        }

        public const string NodeName = "Order";


        [ExcludeFromCodeCoverage]
        internal SqlOrder(Zenletia.Common.AST.Option<SqlKeyword> no, SqlKeyword order) : this(MemberValidation(order) ? no : default, order, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlOrder(Zenletia.Common.AST.Option<SqlKeyword> no, SqlKeyword order, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(order) ? no : default, order) { }

        [ExcludeFromCodeCoverage]
        protected SqlOrder(Zenletia.Common.AST.Option<SqlKeyword> no, SqlKeyword order, int __filler) : base(0) {
            this.No = no;
            this.Order = order;
        }

        [ExcludeFromCodeCoverage]
        protected SqlOrder(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlKeyword> no, SqlKeyword order) : base(ref locationInfo, false) {
            this.No = no;
            this.Order = order;
        }

        [ExcludeFromCodeCoverage]
        protected SqlOrder(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlOrder(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes isError true, so this location-only form builds an error node with no members
        /// set; NodeFactory uses it for errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlOrder(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlOrder(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return SqlConstants.Order; }
        }

        [ExcludeFromCodeCoverage]
        protected override  int GetSlot(int index, ref Slot slot) {
            // Slot 0 is the optional NO keyword and slot 1 the ORDER keyword; keep this indexing
            // in step with SlotCount and the Serializer order.
            if (index == 0) return this.No.Fill(ref slot);
            if (index == 1) return slot.Fill(this.Order);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 2; }
        }

        private static NodeFactory factory;
        private const long uniqueKey = 639276723485238809L;

        public readonly Zenletia.Common.AST.Option<SqlKeyword> No;
        public readonly SqlKeyword Order;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlOrder, Builder> Factory {
            // The factory is created on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlOrder, Builder> {
            [ExcludeFromCodeCoverage]
            protected override SqlOrder CreateErrorNode(ref LocationInfo location) {
                return new SqlOrder(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SqlOrder CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlOrder(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SqlOrder node) {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlOrder> {
            /// <summary>
            /// Key identifies this serializer's records; the Export attribute lets MEF composition
            /// discover it as an ISerializerDelegate.
            /// </summary>
            public override long Key {
                get { return uniqueKey; }
            }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SqlOrder node, SerializerContext ctx) {
                // NO is written before ORDER, and CreateObject must read them back in that same
                // order.
                node.No.Serialize(ctx);
                ctx.Write(node.Order);
            }

            [ExcludeFromCodeCoverage]
            protected override SqlOrder CreateObject(SerializerContext ctx) {
                return new SqlOrder(
                    Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlOrder Copy(bool? no = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null no keeps the current NO option, true sets it to the NO keyword, and false
            // clears it to Option.Empty; ORDER is always carried over. For example, Copy(false) on
            // a node that has NO yields one without it.
            var copy = SqlEmit.Instance.CreateOrder(no.HasValue ? no.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)Keyword.No : Zenletia.Common.AST.Option.Empty : this.No, this.Order);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context, and a new node is built from the
            // results.
            return SqlEmit.Instance
                .CreateOrder(ctx.Apply(No), ctx.Apply(Order));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlOrder> {
            public Builder(SqlOrder origin = null) : base(origin) {
                if (origin != null) {
                    // The flag is set only when the origin has NO, so here it becomes true or
                    // stays null, never false; a null flag makes Copy keep the origin's NO.
                    if (origin.No.HasValue) {
                        no = new bool?(origin.No.HasValue);
                    }
                }
            }

            public override int TypeId {
                get { return SqlConstants.Order; }
            }

            private bool? no;
            public bool? No {
                get { return no; }
                set {
                    no = value;
                    SetModified();
                }
            }

            [ExcludeFromCodeCoverage]
            protected override SqlOrder BuildImpl() {
                // A builder started from an existing node copies that node with the current flag
                // and copy-tracker token.
                if (Origin != null) {
                    return Origin.Copy(no, CopyTrackerToken);
                }

                try {
                    return SqlEmit.Instance.Order(no, Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
