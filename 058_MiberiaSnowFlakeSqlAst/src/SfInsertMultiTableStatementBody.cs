/*
 * Defines the Snowflake multi-table INSERT statement body as an immutable syntax-tree node with
 * one required child, the multi-table insert values. It derives from the ANSI insert statement
 * body and hides the base NodeName, Factory, Copy, Serializer and Builder with new, so these
 * members work with the Snowflake type. Internal constructors reject a null child and protected
 * ones store it, while SfEmit creates the instances returned by Copy, Replace and the Builder.
 * Every constructor reads InitToken, which the static constructor takes from SfLanguageServices,
 * so that service is reached before any node of this type exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast {
    [SuppressMessage("ReSharper", "RedundantOverriddenMember")]
    public class SfInsertMultiTableStatementBody : SqlInsertStatementBody {
        public readonly SfMultiTableInsertValues MultiTableInsertValues;
        public new const string NodeName = "InsertMultiTableStatementBody";
        #pragma warning disable 414
        /// <summary>
        /// Assigned only in the static constructor and read with a discard in every instance
        /// constructor. Warning 414 is suppressed because the value is otherwise never used.
        /// </summary>
        new static readonly Nil InitToken;
        #pragma warning restore 414
        private const long uniqueKey = 639276724022884613L;

        /// <summary>
        /// MemberValidation runs in the initializer argument, so a null child throws
        /// ArgumentNullException before the field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfInsertMultiTableStatementBody(SfMultiTableInsertValues multiTableInsertValues): this((MemberValidation(multiTableInsertValues)? multiTableInsertValues : null), 0) {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SfMultiTableInsertValues multiTableInsertValues) {
            string nullMember = multiTableInsertValues == null ? "MultiTableInsertValues" : null;
            if (nullMember != null) throw new System.ArgumentNullException(nullMember, "SfInsertMultiTableStatementBody must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the child without a null check; used by the validating constructor and by
        /// deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfInsertMultiTableStatementBody(SfMultiTableInsertValues multiTableInsertValues, int __filler): base(0) {
            _ = InitToken;
            this.MultiTableInsertValues = multiTableInsertValues;
        }

        [ExcludeFromCodeCoverage]
        internal SfInsertMultiTableStatementBody(SfMultiTableInsertValues multiTableInsertValues, ref LocationInfo locationInfo): this(ref locationInfo, (MemberValidation(multiTableInsertValues)? multiTableInsertValues : null)) {
        }

        [ExcludeFromCodeCoverage]
        protected SfInsertMultiTableStatementBody(ref LocationInfo locationInfo, SfMultiTableInsertValues multiTableInsertValues): base(ref locationInfo, false) {
            _ = InitToken;
            this.MultiTableInsertValues = multiTableInsertValues;
        }

        /// <summary>
        /// Error-node path: isError is passed through and the child stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfInsertMultiTableStatementBody(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfInsertMultiTableStatementBody(Sequence<PlainAtom> text): base(text) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfInsertMultiTableStatementBody(ref LocationInfo locationInfo): base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfInsertMultiTableStatementBody(PlainAtom node): base(node) {
            _ = InitToken;
        }

        /// <summary>
        /// The explicit static constructor runs before the first instance is created or a static
        /// member is accessed, which makes SfLanguageServices.InitToken be read first.
        /// </summary>
        static SfInsertMultiTableStatementBody() {
            InitToken = SfLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SfConstants.InsertMultiTableStatementBody;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 is the only valid slot; SlotCount reports 1 to match.
            switch (index) {
                case 0: return slot.Fill(MultiTableInsertValues);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 1;
            }
        }

        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public new static Factory<SfInsertMultiTableStatementBody, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current child; there is no way to clear it, since the member
        /// is required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new SfInsertMultiTableStatementBody Copy(SfMultiTableInsertValues multiTableInsertValues = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = SfEmit.Instance.CreateInsertMultiTableStatementBody(multiTableInsertValues ?? MultiTableInsertValues);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateInsertMultiTableStatementBody(
                ctx.Apply(this.MultiTableInsertValues)
            );
        }

        /// <summary>
        /// Overrides the inherited services so this node reports the Snowflake language services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                return SfLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<SfInsertMultiTableStatementBody, Builder> {
            protected override SfInsertMultiTableStatementBody CreateErrorNode(ref LocationInfo location) {
                return new SfInsertMultiTableStatementBody(ref location);
            }

            protected override SfInsertMultiTableStatementBody CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfInsertMultiTableStatementBody(text);
            }

            public override Builder CreateBuilder(SfInsertMultiTableStatementBody node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer: Compound.CompoundSerializer<SfInsertMultiTableStatementBody> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes exactly one child, matching the single Read in CreateObject.
            /// </summary>
            protected override void WriteChildren(SfInsertMultiTableStatementBody node, SerializerContext ctx) {
                ctx.Write(node.MultiTableInsertValues);
            }

            protected override SfInsertMultiTableStatementBody CreateObject(SerializerContext ctx) {
                // Uses the storing constructor, so the read child is not re-validated for null.
                return new SfInsertMultiTableStatementBody((SfMultiTableInsertValues) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<SfInsertMultiTableStatementBody> {
            /// <summary>
            /// Holds either a finished child value or a nested child builder in one slot.
            /// </summary>
            Member<SfMultiTableInsertValues> multiTableInsertValues;

            public Builder(SfInsertMultiTableStatementBody origin = null): base(origin) {
                if (origin != null) {
                    multiTableInsertValues.Value = origin.MultiTableInsertValues;
                }
            }

            public override int TypeId {
                get {
                    return SfConstants.InsertMultiTableStatementBody;
                }
            }

            public SfMultiTableInsertValues MultiTableInsertValues {
                get { return multiTableInsertValues.Value; }
                set {
                    // Null is rejected here whether or not the builder has an Origin.
                    multiTableInsertValues.SetValue(value ?? throw new System.ArgumentNullException("value", "MultiTableInsertValues value can't be null."), this);
                }
            }

            /// <summary>
            /// Obtains a child builder from the given factory through the shared member field, so
            /// the value and the nested builder occupy the same slot.
            /// </summary>
            public TBuilder GetMultiTableInsertValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
    where TNode : SfMultiTableInsertValues where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref multiTableInsertValues);
            }

            /// <summary>
            /// Places a child builder in the member instead of a finished value.
            /// </summary>
            public void SetMultiTableInsertValuesBuilder<TNode>(IAstBuilder<TNode> builder)
    where TNode : SfMultiTableInsertValues {
                multiTableInsertValues.SetBuilder(builder, this);
            }

            public MemberProxy<SfMultiTableInsertValues> GetMultiTableInsertValuesSlot() {
                // The ref-returning lambda gives the proxy direct access to the builder's member
                // field.
                return CreateMemberProxy(this, m => ref m.multiTableInsertValues);
            }

            /// <summary>
            /// With an Origin the result is a Copy of it using the member's current value.
            /// Otherwise SfEmit builds a new node, and an ArgumentNullException for the missing
            /// child is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SfInsertMultiTableStatementBody BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(multiTableInsertValues.GetValue(), CopyTrackerToken);
                try {
                    return SfEmit.Instance.InsertMultiTableStatementBody(multiTableInsertValues.GetValue());
                }
                catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
