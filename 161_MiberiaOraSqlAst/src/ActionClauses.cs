/*
 * Defines two syntax tree nodes that each hold one child: a sequence of in-memory column items,
 * and a choice among a mapping table clause, a percent-threshold integer and prefix compression.
 * Nodes come either from internal constructors, which reject a null child with
 * ArgumentNullException, or from protected ones that skip that check and serve deserialization and
 * error nodes. Tree walkers reach the child through GetSlot and SlotCount, and the MEF-exported
 * Serializer writes and reads it under a fixed key. Copy, Replace and the nested Builder never
 * change a node, because the child fields are readonly; they create a new one through
 * OraEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast {
    #pragma warning disable 1591

    /// <summary>
    /// Node wrapping the sequence of in-memory column items; it has one child slot.
    /// </summary>
    public class OraInmemoryTableClause : OraClause {
        public const string NodeName = "InmemoryTableClause";

        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data, so data written
        /// under one value is matched to this serializer only while the value stays the same.
        /// </summary>
        private const long uniqueKey = 639276723778755078L;

        /// <summary>Gets the node containing the [InmemoryColumns] flag.</summary>
        public readonly Sequence<OraInmemoryColumItem> InmemoryColumns;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null sequence throws
        /// before the base constructor runs. Because it either returns true or throws, the
        /// conditional always passes the argument on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInmemoryTableClause(Sequence<OraInmemoryColumItem> inmemoryColumns) 
            : this(MemberValidation(inmemoryColumns) ? inmemoryColumns : null, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<OraInmemoryColumItem> inmemoryColumns) {
            // The member name becomes the ArgumentNullException parameter name; null here means no
            // member is missing.
            var __nullMember = inmemoryColumns is null ? "InmemoryColumns" : null;
            if(__nullMember != null) throw new ArgumentNullException(__nullMember, $"{nameof(OraInmemoryTableClause)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor; the unused int only gives it a signature distinct from the
        /// validating one. Serializer.CreateObject uses it, so a deserialized node gets no null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryTableClause(Sequence<OraInmemoryColumItem> inmemoryColumns, int __filler) 
            : base(0) {
            this.InmemoryColumns = inmemoryColumns;
        }

        /// <summary>
        /// Same check as the plain internal constructor, then the node is recorded with its source
        /// location and flagged as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInmemoryTableClause(Sequence<OraInmemoryColumItem> inmemoryColumns, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(inmemoryColumns) ? inmemoryColumns : null) {}

        [ExcludeFromCodeCoverage]
        protected OraInmemoryTableClause(ref LocationInfo locationInfo, Sequence<OraInmemoryColumItem> inmemoryColumns) 
            : base(ref locationInfo, false) {
            this.InmemoryColumns = inmemoryColumns;
        }

        /// <summary>
        /// Error constructors, including this one, leave InmemoryColumns null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryTableClause(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError) {}

        /// <summary>
        /// Builds an error node from raw text atoms;
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraInmemoryTableClause(Sequence<PlainAtom> text)
            : base(text) {}

        /// <summary>
        /// Builds an error node at a location with the error flag forced to true; NodeFactory uses
        /// it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraInmemoryTableClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected OraInmemoryTableClause(PlainAtom node)
            : base(node) {}

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.InmemoryTableClause; } }

        /// <summary>
        /// Index 0 is the only slot, which matches SlotCount of 1. The sequence fills the slot
        /// itself and its return value is passed back; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if(index == 0) {
                return this.InmemoryColumns.Fill(ref slot);
            } else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {get { return 1; } }
        #endregion Overrides

        /// <summary>
        /// Marked with Export so MEF composition can find it as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraInmemoryTableClause>  {
            public override long Key {get { return uniqueKey; } }

            /// <summary>
            /// Writes the one child; CreateObject must read in the same order for a round trip to
            /// work.
            /// </summary>
            protected override void WriteChildren(OraInmemoryTableClause node, SerializerContext ctx) {
                node.InmemoryColumns.Serialize(ctx);
            }

            /// <summary>
            /// Reads the sequence back and uses the unchecked constructor, so the null check is
            /// skipped.
            /// </summary>
            protected override OraInmemoryTableClause CreateObject(SerializerContext ctx) {
                return new OraInmemoryTableClause(Sequence<OraInmemoryColumItem>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Created on first access and kept in the static field, so later reads return the same
        /// NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraInmemoryTableClause, OraInmemoryTableClause.Builder> Factory => factory
            ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current InmemoryColumns, so Copy() with no arguments clones
        /// the node. The new node comes from OraEmit and is then passed to TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraInmemoryTableClause Copy(Sequence<OraInmemoryColumItem> inmemoryColumns = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var __node__ = OraEmit.Instance.CreateInmemoryTableClause(inmemoryColumns ?? InmemoryColumns);
            TrackCopy(__node__, trackerTokenSource);
            return __node__;
        }

        /// <summary>
        /// Applies the replacer context to the child and builds a fresh node from the result
        /// instead of changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateInmemoryTableClause(ctx.Apply(this.InmemoryColumns));
        }

        /// <summary>
        /// Connects the generic factory to this type: error nodes go through the error
        /// constructors, and CreateBuilder starts a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraInmemoryTableClause, OraInmemoryTableClause.Builder> {
            protected override OraInmemoryTableClause CreateErrorNode(ref LocationInfo location) {
                return new OraInmemoryTableClause(ref location);
            }

            protected override OraInmemoryTableClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraInmemoryTableClause(text);
            }

            public override OraInmemoryTableClause.Builder CreateBuilder(OraInmemoryTableClause node){
                return new OraInmemoryTableClause.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraInmemoryTableClause> {
            /// <summary>
            /// With an origin, the builder starts from the origin's column sequence; without one,
            /// the field stays null until it is set.
            /// </summary>
            public Builder(OraInmemoryTableClause origin = null) : base(origin)
            {
                if(!(origin is null)) {
                    this.inmemoryColumns = origin.InmemoryColumns;
                }
            }

            public override int TypeId { get { return OraConstants.InmemoryTableClause; } }

            SequenceBuilder<OraInmemoryColumItem> inmemoryColumnsBuilder;
            /// <summary>
            /// Created on first access from the current sequence; BuildImpl prefers its built
            /// result over the plain field.
            /// </summary>
            public SequenceBuilder<OraInmemoryColumItem> InmemoryColumnsBuilder => inmemoryColumnsBuilder
                ?? (inmemoryColumnsBuilder = CreateSequenceBuilder(inmemoryColumns));
            Sequence<OraInmemoryColumItem> inmemoryColumns;
            public Sequence<OraInmemoryColumItem> InmemoryColumns {
                get { return this.inmemoryColumns; }
                // Setting a whole sequence discards any sequence builder, so a later build uses
                // this value instead of earlier builder edits.
                set {
                    this.inmemoryColumns = value;
                    SetModified();
                    inmemoryColumnsBuilder = null;
                }
            }
            /// <summary>
            /// With an origin the result comes from Origin.Copy, so it keeps the origin's copy
            /// tracking. Without one the node is created from scratch, and an ArgumentNullException
            /// for a null member is turned into the builder's missing-member exception.
            /// </summary>
            protected override OraInmemoryTableClause BuildImpl() {
                if(!(Origin is null)) {
                    return Origin.Copy(this.inmemoryColumnsBuilder?.Build() ?? inmemoryColumns, CopyTrackerToken);
                } else {
                    try {
                        return OraEmit.Instance.InmemoryTableClause(this.inmemoryColumnsBuilder?.Build() ?? inmemoryColumns);
                    } 
                    catch(ArgumentNullException exn) {
                        throw GetMissingMemberException(exn);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Node holding exactly one of three alternative clauses in a Choice; it has one child slot.
    /// </summary>
    public class OraMappingPctthresholdPrefix : OraCompound {
        public const string NodeName = "MappingPctthresholdPrefix";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723778756596L;

        /// <summary>Gets the node containing the [IndexOrgTableClauseItem] flag.</summary>
        public readonly Choice<OraMappingTableClause, OraPctthresholdInteger,
            OraPrefixCompression> IndexOrgTableClauseItem;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Choice<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression> indexOrgTableClauseItem) {
            // The choice is checked through its Value, so a Choice that holds no alternative is
            // rejected here like a null member.
            var __nullMember = indexOrgTableClauseItem.Value is null ? "IndexOrgTableClauseItem" : null;
            if(__nullMember != null) throw new ArgumentNullException(__nullMember, $"{nameof(OraMappingPctthresholdPrefix)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validates in the constructor initializer before delegating; if it does not throw, the
        /// original choice is passed on, never default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraMappingPctthresholdPrefix(Choice<OraMappingTableClause, OraPctthresholdInteger,
                OraPrefixCompression> indexOrgTableClauseItem) : this(MemberValidation(indexOrgTableClauseItem) ? indexOrgTableClauseItem : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraMappingPctthresholdPrefix(Choice<OraMappingTableClause, OraPctthresholdInteger,
                OraPrefixCompression> indexOrgTableClauseItem, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(indexOrgTableClauseItem) ? indexOrgTableClauseItem : default) { }

        /// <summary>
        /// Unchecked constructor used by the Serializer; the int only sets its signature apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMappingPctthresholdPrefix(
            Choice<OraMappingTableClause, OraPctthresholdInteger,
                OraPrefixCompression> indexOrgTableClauseItem, int __filler) 
            : base(0) {
            this.IndexOrgTableClauseItem = indexOrgTableClauseItem;
        }

        [ExcludeFromCodeCoverage]
        protected OraMappingPctthresholdPrefix(ref LocationInfo locationInfo,
            Choice<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression> indexOrgTableClauseItem) 
            : base(ref locationInfo, false) {
            this.IndexOrgTableClauseItem = indexOrgTableClauseItem;
        }

        [ExcludeFromCodeCoverage]
        protected OraMappingPctthresholdPrefix(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal OraMappingPctthresholdPrefix(Sequence<PlainAtom> text)
            : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal OraMappingPctthresholdPrefix(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected OraMappingPctthresholdPrefix(PlainAtom node)
            : base(node) {}

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.MappingPctthresholdPrefix; } }

        /// <summary>
        /// The single slot is filled by the choice itself, so the slot receives whichever
        /// alternative is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if(index == 0) {
                return this.IndexOrgTableClauseItem.Fill(ref slot);
            } else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {get { return 1; } }
        #endregion Overrides

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraMappingPctthresholdPrefix>  {
            public override long Key {get { return uniqueKey; } }

            /// <summary>
            /// Writes the choice, which CreateObject reads back in the same position.
            /// </summary>
            protected override void WriteChildren(OraMappingPctthresholdPrefix node, SerializerContext ctx) {
                node.IndexOrgTableClauseItem.Serialize(ctx);
            }

            protected override OraMappingPctthresholdPrefix CreateObject(SerializerContext ctx) {
                return new OraMappingPctthresholdPrefix(Choice<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraMappingPctthresholdPrefix, OraMappingPctthresholdPrefix.Builder> Factory => factory
            ?? (factory = new NodeFactory());

        /// <summary>
        /// Copy treats a choice of Kind 0 as not given and keeps the current item, so Copy() with
        /// no arguments clones the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraMappingPctthresholdPrefix Copy(
            Choice<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression> indexOrgTableClauseItem = default,
            ICopyTrackerTokenSource trackerTokenSource = null) {
            var __node__ = OraEmit.Instance.CreateMappingPctthresholdPrefix(indexOrgTableClauseItem.Kind == 0 ? IndexOrgTableClauseItem : indexOrgTableClauseItem);
            TrackCopy(__node__, trackerTokenSource);
            return __node__;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer context to the choice and builds a new node from the replaced
            // value.
            return OraEmit.Instance.CreateMappingPctthresholdPrefix(ctx.Apply(this.IndexOrgTableClauseItem));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraMappingPctthresholdPrefix, OraMappingPctthresholdPrefix.Builder> {
            protected override OraMappingPctthresholdPrefix CreateErrorNode(ref LocationInfo location) {
                return new OraMappingPctthresholdPrefix(ref location);
            }

            protected override OraMappingPctthresholdPrefix CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraMappingPctthresholdPrefix(text);
            }

            public override OraMappingPctthresholdPrefix.Builder CreateBuilder(OraMappingPctthresholdPrefix node){
                return new OraMappingPctthresholdPrefix.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraMappingPctthresholdPrefix> {
            /// <summary>
            /// With an origin the builder starts from the origin's choice; without one it starts
            /// from the default choice.
            /// </summary>
            public Builder(OraMappingPctthresholdPrefix origin = null) : base(origin)
            {
                if(!(origin is null)) {
                    this.indexOrgTableClauseItem = origin.IndexOrgTableClauseItem;
                }
            }

            public override int TypeId { get { return OraConstants.MappingPctthresholdPrefix; } }

            ChoiceBuilder<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression> indexOrgTableClauseItemBuilder;
            public ChoiceBuilder<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression> IndexOrgTableClauseItemBuilder => indexOrgTableClauseItemBuilder
                ?? (indexOrgTableClauseItemBuilder = CreateChoiceBuilder(indexOrgTableClauseItem));
            Choice<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression> indexOrgTableClauseItem;
            public Choice<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression> IndexOrgTableClauseItem {
                get { return this.indexOrgTableClauseItem; }
                set {
                    // Without an origin an empty choice is rejected at once. With an origin it is
                    // accepted, because Copy then falls back to the origin's item when Kind is 0.
                    if(Origin is null && value.Value is null) throw new ArgumentNullException(nameof(value), "IndexOrgTableClauseItem value can't be null.");
                    this.indexOrgTableClauseItem = value;
                    SetModified();
                    indexOrgTableClauseItemBuilder = null;
                }
            }
            protected override OraMappingPctthresholdPrefix BuildImpl() {
                if(!(Origin is null)) {
                    // If a choice builder exists, its result is stored back into the field before
                    // use, so the property afterwards returns the value that was built.
                    return Origin.Copy(indexOrgTableClauseItemBuilder != null ? indexOrgTableClauseItem = indexOrgTableClauseItemBuilder.Build() : this.indexOrgTableClauseItem
                    ,                CopyTrackerToken);
                } else {
                    try {
                        // Without an origin the node is created directly, and a null member is
                        // reported through GetMissingMemberException.
                        return OraEmit.Instance.MappingPctthresholdPrefix(indexOrgTableClauseItemBuilder != null ? indexOrgTableClauseItem = indexOrgTableClauseItemBuilder.Build() : this.indexOrgTableClauseItem
                        );
                    } 
                    catch(ArgumentNullException exn) {
                        throw GetMissingMemberException(exn);
                    }
                }
            }
        }
    }
    #pragma warning restore 1591
}
