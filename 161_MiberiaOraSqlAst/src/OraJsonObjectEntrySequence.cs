/*
 * Defines the Oracle syntax tree node that holds a comma-separated sequence of JSON object
 * entries, kept as its only child slot. The internal constructors run MemberValidation before
 * storing the sequence, while the protected filler constructor skips that check. The Serializer
 * writes the sequence under uniqueKey and reads it back in the same order. Copy and Replace both
 * produce new nodes through OraEmit.Instance.CreateJsonObjectEntrySequence. The nested Builder
 * keeps either a whole sequence or a lazily created sequence builder, then copies its origin or
 * emits a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
    public class OraJsonObjectEntrySequence : OraCompound, IOraJsonObjectExpr {
    #region BOILERPLATE

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes entry
        /// on unchanged. It exists only so the null check can run inside a constructor initializer.
        /// The trailing 0 picks the protected overload that does no validation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "entry"),
         ExcludeFromCodeCoverage]
        internal OraJsonObjectEntrySequence(
            Sequence<ISqlJsonObjectEntry, SqlComma> entry
            ) : this(MemberValidation(entry)? entry : null, 0) {}

        /// <summary>
        /// Throws ArgumentNullException naming "Entry" when the sequence is null, and otherwise
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Sequence<ISqlJsonObjectEntry, SqlComma> entry
            ) {
            string paramName = entry == null? "Entry" : null;
            #pragma warning disable 0252
            if (paramName != null) throw new ArgumentNullException(paramName,
                $"OraJsonObjectEntrySequence must not contain null members.");
            #pragma warning restore 0252
            return true;
        }

        /// <summary>
        /// Stores entry without any null check; the serializer's CreateObject reaches the node
        /// through this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "__filler")]

        protected OraJsonObjectEntrySequence(Sequence<ISqlJsonObjectEntry, SqlComma> entry, int __filler)
            : base(0) {
            this.Entry = entry;
        }

        /// <summary>
        /// Validates entry first, then hands it to the located constructor with isError set to
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonObjectEntrySequence(
            Sequence<ISqlJsonObjectEntry, SqlComma> entry,
            ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(entry)? entry : null) {}

        [ExcludeFromCodeCoverage]
        protected OraJsonObjectEntrySequence(
            ref LocationInfo locationInfo,
            Sequence<ISqlJsonObjectEntry, SqlComma> entry
            ) : base(ref locationInfo, false) {
            this.Entry = entry;
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonObjectEntrySequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// Builds a node from raw text, used by NodeFactory.CreateErrorNode for text-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonObjectEntrySequence(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Passes isError true, so a node built from a location alone is an error node; NodeFactory
        /// uses it for that purpose.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonObjectEntrySequence(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected OraJsonObjectEntrySequence(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.JsonObjectEntrySequence; } }

        /// <summary>
        /// Only index 0 exists and is filled from the Entry sequence, which matches SlotCount of 1;
        /// any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) return Entry.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #region Factory

        /// <summary>
        /// The NodeFactory is created on first access and is kept in the static factory field after
        /// that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraJsonObjectEntrySequence, Builder> Factory { 
            get { 
                return factory ?? (factory = new NodeFactory()); 
            } 
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraJsonObjectEntrySequence, Builder> {
            protected override OraJsonObjectEntrySequence CreateErrorNode(ref LocationInfo location) {
                return new OraJsonObjectEntrySequence(ref location);
            }

            protected override OraJsonObjectEntrySequence CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraJsonObjectEntrySequence(text);
            }

            public override Builder CreateBuilder(OraJsonObjectEntrySequence node) {
                return new Builder(node);
            }
        }

        #endregion
        #region FIELDS

        /// <summary>NodeName is the name of the OraJsonObjectEntrySequence production</summary>
        public const string NodeName = "JsonObjectEntrySequence";
        public readonly Sequence<ISqlJsonObjectEntry, SqlComma> Entry;

        private static NodeFactory factory;
        #endregion FIELDS
        /// <summary>
        /// Key under which the Serializer registers this node type.
        /// </summary>
        const long uniqueKey = 639276723779741490L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonObjectEntrySequence> {
            #region ISerializerDelegate<AstNode> Members

            public override long Key { get { return OraJsonObjectEntrySequence.uniqueKey; } }

            /// <summary>
            /// Writes only the Entry sequence, which is exactly what CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(OraJsonObjectEntrySequence node, SerializerContext ctx) {
                SequenceExt.Serialize<ISqlJsonObjectEntry, SqlComma>(node.Entry, ctx);
            }

            protected override OraJsonObjectEntrySequence CreateObject(SerializerContext ctx) {
                return new OraJsonObjectEntrySequence(Sequence<ISqlJsonObjectEntry, SqlComma>.Read(ctx), 0);
            }

            #endregion
        }

        /// <summary>
        /// A null entry argument keeps the current Entry, so Copy cannot clear it. TrackCopy then
        /// records the link between this node and the copy for the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraJsonObjectEntrySequence Copy(
            Sequence<ISqlJsonObjectEntry, SqlComma> entry = null,
            ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = OraEmit.Instance.CreateJsonObjectEntrySequence(
                entry ?? this.Entry
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to the entry sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateJsonObjectEntrySequence(
                ctx.Apply<ISqlJsonObjectEntry, SqlComma>(this.Entry)
            );
        }
        #region BUILDER

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraJsonObjectEntrySequence> {
            private Sequence<ISqlJsonObjectEntry, SqlComma> entry;
            /// <summary>
            /// Created lazily from entry by EntryBuilder. When it is set, BuildImpl takes its
            /// result instead of entry.
            /// </summary>
            private SequenceBuilder<ISqlJsonObjectEntry, SqlComma> entryBuilder;

            #region constructors

            public Builder(OraJsonObjectEntrySequence origin = null) : base(origin) {
                if (origin != null) { 
                    this.entry = origin.Entry; 
                }
            }

            #endregion
            #region members

            // TypeId is the ID of the OraJsonObjectEntrySequence node type.
            public override int TypeId { get { return OraConstants.JsonObjectEntrySequence; } }

            /// <summary>
            /// The first access seeds a sequence builder with the current entry, and later accesses
            /// return that same builder.
            /// </summary>
            public SequenceBuilder<ISqlJsonObjectEntry, SqlComma> EntryBuilder { 
                get { 
                    return entryBuilder ?? 
                        (entryBuilder = CreateSequenceBuilder<ISqlJsonObjectEntry, SqlComma>(entry)); 
                } 
            }

            public Sequence<ISqlJsonObjectEntry, SqlComma> Entry {
                get { return entry;  }
                // Clearing entryBuilder here stops an earlier builder's content from overriding
                // the newly assigned sequence in BuildImpl.
                set { entry = value; this.SetModified(); entryBuilder = null; }
            }

            /// <summary>
            /// A built entryBuilder result wins over entry. With an origin, a null result makes
            /// Copy keep the origin's Entry. Without an origin, the node is emitted fresh, and an
            /// ArgumentNullException from a missing entry is turned into a missing-member
            /// exception.
            /// </summary>
            protected override OraJsonObjectEntrySequence BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        entry: entryBuilder?.Build() ?? entry,
                        trackerTokenSource: CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.JsonObjectEntrySequence(
                        entry: entryBuilder?.Build() ?? entry
                    );
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }

        #endregion
    #endregion
    }
}
