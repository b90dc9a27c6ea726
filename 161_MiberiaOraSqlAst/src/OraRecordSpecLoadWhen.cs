/*
 * Models a record-spec item made of a Load keyword, a When keyword and a condition expression as
 * an immutable tree node. Nodes come from validating constructors, from error-node constructors
 * reached through the factory, from the serializer, or from the nested Builder, whose BuildImpl
 * either copies an origin node through Copy or asks OraEmit for a new node. Generic tree walkers
 * see the children through SlotCount and GetSlot in the fixed order Load, When, Condition. The
 * serializer writes and reads them in that same order.
 */
namespace Miberia.Ora.Sql.Ast {
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class OraRecordSpecLoadWhen : OraRecordSpecItem {
        public readonly OraKeyword Load;
        public readonly SqlKeyword When;
        public readonly SqlExpr Condition;
        public const string NodeName = "RecordSpecLoadWhen";
        private static OraRecordSpecLoadWhen.NodeFactory factory;
        private const long uniqueKey = 639276723778504243L;

        /// <summary>
        /// Validating entry point: MemberValidation runs before chaining, so a null member throws
        /// before any field is set; it returns true, so the ternary always passes load through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRecordSpecLoadWhen(OraKeyword load, SqlKeyword when, SqlExpr condition)
            : this((OraRecordSpecLoadWhen.MemberValidation(load, when, condition) ? load : null), when, condition, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword load, SqlKeyword when, SqlExpr condition)
        {
            // Only the first null member in the order Load, When, Condition is named; with both
            // When and Condition null, the exception names "When".
            string missing = load is null ? "Load" : when is null ? "When" : condition is null ? "Condition" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "OraRecordSpecLoadWhen must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only picks this overload, which assigns fields without
        /// validation; the serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRecordSpecLoadWhen(OraKeyword load, SqlKeyword when, SqlExpr condition, int __filler)
            : base(0) {
            this.Load = load;
            this.When = when;
            this.Condition = condition;
        }

        /// <summary>
        /// Same validation as the plain constructor, but the source location is passed to the base
        /// and the node is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRecordSpecLoadWhen(OraKeyword load, SqlKeyword when, SqlExpr condition, ref LocationInfo locationInfo)
            : this(ref locationInfo, OraRecordSpecLoadWhen.MemberValidation(load, when, condition) ? load : null, when, condition) {
        }

        [ExcludeFromCodeCoverage]
        protected OraRecordSpecLoadWhen(ref LocationInfo locationInfo, OraKeyword load, SqlKeyword when, SqlExpr condition)
            : base(ref locationInfo, false) {
            this.Load = load;
            this.When = when;
            this.Condition = condition;
        }

        /// <summary>
        /// This constructor and the ones after it leave Load, When and Condition null; they build
        /// error or text-only nodes, so consumers must not assume the members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRecordSpecLoadWhen(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraRecordSpecLoadWhen(Sequence<PlainAtom> text)
            : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraRecordSpecLoadWhen(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected OraRecordSpecLoadWhen(PlainAtom node)
            : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return OraConstants.RecordSpecLoadWhen;
            }
        }

        /// <summary>
        /// Index order must match SlotCount and the serializer: 0 Load, 1 When, 2 Condition.
        /// Keywords are filled as atoms and the condition as a compound; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill((Atom)this.Load);
                case 1:
                    return slot.Fill((Atom)this.When);
                case 2:
                    return slot.Fill((ICompound)this.Condition);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 3;
            }
        }

        /// <summary>
        /// The factory is created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraRecordSpecLoadWhen, OraRecordSpecLoadWhen.Builder> Factory {
            get {
                return OraRecordSpecLoadWhen.factory ?? (OraRecordSpecLoadWhen.factory = new OraRecordSpecLoadWhen.NodeFactory());
            }
        }

        /// <summary>
        /// Only the condition can be swapped; both keywords are reused. Passing null keeps the
        /// current condition, so Copy cannot clear it. TrackCopy links the new node to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRecordSpecLoadWhen Copy(SqlExpr condition = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            OraRecordSpecLoadWhen compound = OraEmit.Instance.CreateRecordSpecLoadWhen(this.Load, this.When, condition ?? this.Condition);
            this.TrackCopy(compound, trackerTokenSource);
            return compound;
        }

        /// <summary>
        /// Each child goes through the replacer context and a new node is emitted, even if no child
        /// changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateRecordSpecLoadWhen(ctx.Apply<OraKeyword>(this.Load), ctx.Apply<SqlKeyword>(this.When), ctx.Apply<SqlExpr>(this.Condition));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRecordSpecLoadWhen, OraRecordSpecLoadWhen.Builder> {
            protected override OraRecordSpecLoadWhen CreateErrorNode(ref LocationInfo location) {
                return new OraRecordSpecLoadWhen(ref location);
            }

            protected override OraRecordSpecLoadWhen CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraRecordSpecLoadWhen(text);
            }

            public override OraRecordSpecLoadWhen.Builder CreateBuilder(OraRecordSpecLoadWhen node) {
                return new OraRecordSpecLoadWhen.Builder(node);
            }

            public NodeFactory() {
            }
        }

        /// <summary>
        /// Exported for composition so the serialization layer can find it; Key ties stored data to
        /// this node type.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<OraRecordSpecLoadWhen> {
            public override long Key {
                get {
                    return OraRecordSpecLoadWhen.uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the three Read calls in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraRecordSpecLoadWhen node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write<OraKeyword>(node.Load);
                ctx.Write<SqlKeyword>(node.When);
                ctx.Write<SqlExpr>(node.Condition);
            }

            protected override OraRecordSpecLoadWhen CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new OraRecordSpecLoadWhen((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Exposes only Condition; when building from an origin, the origin's Load and When are
        /// kept by Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRecordSpecLoadWhen> {
            private BaseBuilder.Member<SqlExpr> condition;

            public override int TypeId {
                get {
                    return OraConstants.RecordSpecLoadWhen;
                }
            }

            public SqlExpr Condition {
                get {
                    return this.condition.Value;
                }
                // Null is rejected here, so a condition cannot be cleared through this setter.
                set {
                    this.condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this);
                }
            }

            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.condition);
            }

            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                this.condition.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// The proxy reaches the private field through a ref-returning lambda, so writes
            /// through it change this builder's slot directly.
            /// </summary>
            public MemberProxy<SqlExpr> GetConditionSlot() {
                return BaseBuilder.CreateMemberProxy<OraRecordSpecLoadWhen.Builder, SqlExpr>(this, (OraRecordSpecLoadWhen.Builder builder) => ref builder.condition);
            }

            /// <summary>
            /// With no origin, condition stays unset and BuildImpl must rely on the emitter to
            /// report the missing member.
            /// </summary>
            public Builder(OraRecordSpecLoadWhen origin = null)
                : base(origin) {
                if (origin == null)
                    return;
                this.condition.Value = origin.Condition;
            }

            /// <summary>
            /// With an origin, the result is a tracked copy; otherwise a new node is emitted with
            /// the builder's comments. An ArgumentNullException from the emitter is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override OraRecordSpecLoadWhen BuildImpl() {
                if (this.Origin != null)
                    return this.Origin.Copy(this.condition.GetValue(), this.CopyTrackerToken);
                try {
                    return OraEmit.Instance.RecordSpecLoadWhen(this.condition.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
