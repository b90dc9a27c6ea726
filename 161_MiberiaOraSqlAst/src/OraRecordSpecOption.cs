/*
 * Wraps a sequence of record-spec items, of which the load-when node is one kind, into a single
 * option node with one child slot. The node is immutable: Copy and Replace create new nodes
 * through OraEmit, and the serializer writes and reads the items as one sequence. The nested
 * Builder holds either a replaced Items sequence or a lazily created SequenceBuilder over it. Its
 * BuildImpl prefers the sequence builder's result whenever one exists.
 */
namespace Miberia.Ora.Sql.Ast {
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class OraRecordSpecOption : OraCompound {
        public readonly Zenletia.Common.AST.Sequence<OraRecordSpecItem> Items;
        public const string NodeName = "RecordSpecOption";
        private static OraRecordSpecOption.NodeFactory factory;
        private const long uniqueKey = 639276723778505295L;

        /// <summary>
        /// Validates before chaining, so a null sequence throws ArgumentNullException naming
        /// "Items"; an empty sequence passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRecordSpecOption(Zenletia.Common.AST.Sequence<OraRecordSpecItem> items)
            : this((OraRecordSpecOption.MemberValidation(items) ? items : null), 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<OraRecordSpecItem> items)
        {
            string missing = items is null ? "Items" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "OraRecordSpecOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only selects this non-validating overload, used by the serializer's
        /// CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRecordSpecOption(Zenletia.Common.AST.Sequence<OraRecordSpecItem> items, int __filler)
            : base(0) {
            this.Items = items;
        }

        [ExcludeFromCodeCoverage]
        internal OraRecordSpecOption(Zenletia.Common.AST.Sequence<OraRecordSpecItem> items, ref LocationInfo locationInfo)
            : this(ref locationInfo, OraRecordSpecOption.MemberValidation(items) ? items : null) {
        }

        [ExcludeFromCodeCoverage]
        protected OraRecordSpecOption(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<OraRecordSpecItem> items)
            : base(ref locationInfo, false) {
            this.Items = items;
        }

        /// <summary>
        /// This constructor and the following ones leave Items null, so an error or text-only node
        /// has no item sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRecordSpecOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraRecordSpecOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraRecordSpecOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected OraRecordSpecOption(Zenletia.Common.AST.PlainAtom node)
            : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return OraConstants.RecordSpecOption;
            }
        }

        /// <summary>
        /// The whole sequence occupies slot 0; filling is delegated to the sequence, and its return
        /// value is passed straight back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0)
                return this.Items.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraRecordSpecOption, OraRecordSpecOption.Builder> Factory {
            get {
                return OraRecordSpecOption.factory ?? (OraRecordSpecOption.factory = new OraRecordSpecOption.NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current items, so Copy cannot clear them; the copy is linked
        /// to this node by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRecordSpecOption Copy(Zenletia.Common.AST.Sequence<OraRecordSpecItem> items = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            OraRecordSpecOption compound = OraEmit.Instance.CreateRecordSpecOption(items ?? this.Items);
            this.TrackCopy(compound, trackerTokenSource);
            return compound;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // The context is applied to the sequence as a whole, and a new node is always emitted.
            return OraEmit.Instance.CreateRecordSpecOption(ctx.Apply<OraRecordSpecItem>(this.Items));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRecordSpecOption, OraRecordSpecOption.Builder> {
            protected override OraRecordSpecOption CreateErrorNode(ref LocationInfo location) {
                return new OraRecordSpecOption(ref location);
            }

            protected override OraRecordSpecOption CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraRecordSpecOption(text);
            }

            public override OraRecordSpecOption.Builder CreateBuilder(OraRecordSpecOption node) {
                return new OraRecordSpecOption.Builder(node);
            }

            public NodeFactory() {
            }
        }

        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<OraRecordSpecOption> {
            public override long Key {
                get {
                    return OraRecordSpecOption.uniqueKey;
                }
            }

            /// <summary>
            /// Items are written as one serialized sequence; CreateObject reads them back with
            /// Sequence.Read and the non-validating constructor.
            /// </summary>
            protected override void WriteChildren(OraRecordSpecOption node, Zenletia.Common.Serialization.SerializerContext ctx) {
                node.Items.Serialize<OraRecordSpecItem>(ctx);
            }

            protected override OraRecordSpecOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new OraRecordSpecOption(Zenletia.Common.AST.Sequence<OraRecordSpecItem>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRecordSpecOption> {
            private Zenletia.Common.AST.Sequence<OraRecordSpecItem> items;
            private SequenceBuilder<OraRecordSpecItem> itemsBuilder;

            public override int TypeId {
                get {
                    return OraConstants.RecordSpecOption;
                }
            }

            /// <summary>
            /// Created on first access from the current items, so changes made through it start
            /// from that sequence.
            /// </summary>
            public SequenceBuilder<OraRecordSpecItem> ItemsBuilder {
                get {
                    return this.itemsBuilder ?? (this.itemsBuilder = this.CreateSequenceBuilder<OraRecordSpecItem>(this.items));
                }
            }

            public Zenletia.Common.AST.Sequence<OraRecordSpecItem> Items {
                get {
                    return this.items;
                }
                // Assigning Items marks the builder modified and drops any sequence builder, so
                // edits made through an earlier ItemsBuilder are lost.
                set {
                    this.items = value;
                    this.SetModified();
                    this.itemsBuilder = null;
                }
            }

            public Builder(OraRecordSpecOption origin = null)
                : base(origin) {
                if (origin == null)
                    return;
                this.items = origin.Items;
            }

            /// <summary>
            /// itemsBuilder wins when it exists; otherwise the stored items are used. With an
            /// origin the result is a tracked copy. An ArgumentNullException from the emitter
            /// becomes the builder's missing-member exception.
            /// </summary>
            protected override OraRecordSpecOption BuildImpl() {
                if (this.Origin != null)
                    return this.Origin.Copy(this.itemsBuilder?.Build() ?? this.items, this.CopyTrackerToken);
                try {
                    return OraEmit.Instance.RecordSpecOption(this.itemsBuilder?.Build() ?? this.items);
                }
                catch (ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
