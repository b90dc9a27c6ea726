/*
 * Defines two parse-tree node types, one for a shared-container block and one for a stage-types
 * block, each a fixed layout of opening and closing keyword tokens around one or two child
 * sequences. Nodes are built through validating internal constructors, a Builder that edits
 * sequences and then rebuilds, or a Serializer that restores them from a stream. All three routes
 * end in a protected constructor that only assigns fields. GetSlot, WriteChildren and CreateObject
 * each visit the members in the same fixed order, and that order has to stay identical in all of
 * them.
 */
namespace Snowflake.SnowConvert.Dsx.AST {
    /// <summary>
    /// Node made of two leading keywords, a sequence of properties, a sequence of records and two
    /// trailing keywords, all readonly once constructed.
    /// </summary>
    public class DsxSharedContainer : DsxTopLevelElement {
        public readonly DsxKeyword Begin;
        public readonly DsxKeyword DsSharedContainer;
        public readonly Zenletia.Common.AST.Sequence<DsxProperty> TopLevelProperties;
        public readonly Zenletia.Common.AST.Sequence<DsxRecord> Records;
        public readonly DsxKeyword End;
        public readonly DsxKeyword DsSharedContainerEnd;
        public const string NodeName = "SharedContainer";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serialization layer through Serializer.Key; it must
        /// differ from the key of every other serialized type, including DsxStageTypes below.
        /// </summary>
        private const long uniqueKey = 639276723401690495;
        /// <summary>
        /// Returns the child nodes (excluding tokens) of this instance.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Zenletia.Common.AST.IAst> Content {
            // Yields only the two sequences, properties before records; the four keyword tokens
            // are never part of Content, although GetSlot does expose them.
            get {
                foreach (var member in TopLevelProperties)
                    yield return member;
                foreach (var member in Records)
                    yield return member;
            }
        }
        /// <summary>
        /// Validating entry point: MemberValidation either returns true or throws, so the
        /// conditional always passes begin on. Validation therefore runs before the base
        /// constructor and before any field is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal DsxSharedContainer(DsxKeyword begin, DsxKeyword dsSharedContainer, Zenletia.Common.AST.Sequence<DsxProperty> topLevelProperties, Zenletia.Common.AST.Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsSharedContainerEnd) : 
                this(MemberValidation(begin, dsSharedContainer, topLevelProperties, records, end, dsSharedContainerEnd) ? begin : default, dsSharedContainer, topLevelProperties, records, end, dsSharedContainerEnd, 0) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(DsxKeyword begin, DsxKeyword dsSharedContainer, Zenletia.Common.AST.Sequence<DsxProperty> topLevelProperties, Zenletia.Common.AST.Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsSharedContainerEnd) {
            // Checks members in declaration order and reports only the first null one; with
            // dsSharedContainer and end both null, the exception names DsSharedContainer.
            var nullMemberName = begin is null
                ? nameof (Begin)
                : dsSharedContainer is null
                ? nameof (DsSharedContainer)
                : topLevelProperties is null
                ? nameof (TopLevelProperties)
                : records is null
                ? nameof (Records)
                : end is null
                ? nameof (End)
                : dsSharedContainerEnd is null
                ? nameof (DsSharedContainerEnd)
                : null;
            if (!(nullMemberName is null))
                throw new System.ArgumentNullException(nullMemberName, $"{nameof(DsxSharedContainer)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigning constructor with no null checks; the unused int parameter only gives it a
        /// signature distinct from the validating overload, which is how the Serializer skips
        /// validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DsxSharedContainer(DsxKeyword begin, DsxKeyword dsSharedContainer, Zenletia.Common.AST.Sequence<DsxProperty> topLevelProperties, Zenletia.Common.AST.Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsSharedContainerEnd, int __filler) : base(0) {
            this.Begin = begin;
            this.DsSharedContainer = dsSharedContainer;
            this.TopLevelProperties = topLevelProperties;
            this.Records = records;
            this.End = end;
            this.DsSharedContainerEnd = dsSharedContainerEnd;
        }
        /// <summary>
        /// Same validation as the other internal constructor, but the node also keeps the source
        /// location given by reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal DsxSharedContainer(DsxKeyword begin, DsxKeyword dsSharedContainer, Zenletia.Common.AST.Sequence<DsxProperty> topLevelProperties, Zenletia.Common.AST.Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsSharedContainerEnd, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(begin, dsSharedContainer, topLevelProperties, records, end, dsSharedContainerEnd) ? begin : default, dsSharedContainer, topLevelProperties, records, end, dsSharedContainerEnd) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DsxSharedContainer(ref Zenletia.Common.AST.LocationInfo locationInfo, DsxKeyword begin, DsxKeyword dsSharedContainer, Zenletia.Common.AST.Sequence<DsxProperty> topLevelProperties, Zenletia.Common.AST.Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsSharedContainerEnd) : base(ref locationInfo, false) {
            this.Begin = begin;
            this.DsSharedContainer = dsSharedContainer;
            this.TopLevelProperties = topLevelProperties;
            this.Records = records;
            this.End = end;
            this.DsSharedContainerEnd = dsSharedContainerEnd;
        }
        /// <summary>
        /// Error-node constructors: these leave every member field null, so code reading Begin,
        /// Records and the others on such a node must expect null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DsxSharedContainer(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal DsxSharedContainer(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal DsxSharedContainer(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DsxSharedContainer(Zenletia.Common.AST.PlainAtom node) : base(node) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType { get => DsxConstants.SharedContainer; }
        /// <summary>
        /// Maps slot indexes 0 to 5 to members in declaration order; the sequences fill the slot
        /// themselves, the keywords through slot.Fill. Any other index throws ArgumentException,
        /// and SlotCount must stay equal to the number of cases.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Begin);
                case 1: return slot.Fill(DsSharedContainer);
                case 2: return TopLevelProperties.Fill(ref slot);
                case 3: return Records.Fill(ref slot);
                case 4: return slot.Fill(End);
                case 5: return slot.Fill(DsSharedContainerEnd);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount { get => 6; }
        /// <summary>
        /// Created on first access and then reused from the static field; the NodeFactory supplies
        /// error nodes and builders for this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static new Zenletia.Common.AST.Factory<DsxSharedContainer, Builder> Factory => factory ??= new NodeFactory();
        /// <summary>
        /// A null argument keeps this node's own sequence, so Copy() with no arguments copies
        /// everything, while the four keywords are always carried over unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public DsxSharedContainer Copy(Zenletia.Common.AST.Sequence<DsxProperty> topLevelProperties = default, Zenletia.Common.AST.Sequence<DsxRecord> records = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default) {
            var result = DsxEmit.Instance.CreateSharedContainer(Begin, DsSharedContainer, topLevelProperties ?? TopLevelProperties, records ?? Records, End, DsSharedContainerEnd);
            // Records the new node as a copy of this one, with the optional token source passed
            // through.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Unlike Copy, every member including the keywords is passed through the replacer context,
        /// so a replacement can swap any of the six.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => DsxEmit.Instance.CreateSharedContainer(ctx.Apply(Begin), ctx.Apply(DsSharedContainer), ctx.Apply(TopLevelProperties), ctx.Apply(Records), ctx.Apply(End), ctx.Apply(DsSharedContainerEnd));

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        class NodeFactory : Zenletia.Common.AST.Factory<DsxSharedContainer, Builder> {
            protected override DsxSharedContainer CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new DsxSharedContainer(ref location);
            protected override DsxSharedContainer CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new DsxSharedContainer(text);
            public override Builder CreateBuilder(DsxSharedContainer node) => new Builder(node);
        }

        #region Serialization
        /// <summary>
        /// Exported as an ISerializerDelegate so that composition can discover it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DsxSharedContainer> {
            public override long Key { get => DsxSharedContainer.uniqueKey; }
            /// <summary>
            /// Write order must match the read order in CreateObject exactly; swapping two writes
            /// would cast the wrong value back to DsxKeyword or misread a sequence.
            /// </summary>
            protected override void WriteChildren(DsxSharedContainer node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Begin);
                ctx.Write(node.DsSharedContainer);
                node.TopLevelProperties.Serialize(ctx);
                node.Records.Serialize(ctx);
                ctx.Write(node.End);
                ctx.Write(node.DsSharedContainerEnd);
            }
            /// <summary>
            /// Uses the non-validating constructor, so a stream with null members yields a node
            /// with null fields instead of throwing.
            /// </summary>
            protected override DsxSharedContainer CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new DsxSharedContainer((DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<DsxProperty>.Read(ctx), Zenletia.Common.AST.Sequence<DsxRecord>.Read(ctx), (DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), 0);
        }
        #endregion

        #region Builder
        /// <summary>
        /// Mutable editor for the two sequences only; keywords come from the origin node or from
        /// DsxEmit when the node is built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<DsxSharedContainer> {
            private Zenletia.Common.AST.Sequence<DsxProperty> topLevelProperties;
            /// <summary>
            /// Each sequence has a stored value plus an optional builder; once the builder exists,
            /// it and not the stored value decides the result.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<DsxProperty> topLevelPropertiesBuilder;
            private Zenletia.Common.AST.Sequence<DsxRecord> records;
            private Zenletia.Common.AST.SequenceBuilder<DsxRecord> recordsBuilder;
            /// <summary>
            /// Without an origin both sequences start as null, and BuildImpl then passes null on to
            /// DsxEmit.
            /// </summary>
            public Builder(DsxSharedContainer origin = null) : base(origin) {
                if (!(origin is null)) {
                    this.topLevelProperties = origin.TopLevelProperties;
                    this.records = origin.Records;
                }
            }
            public override int TypeId { get => DsxConstants.SharedContainer; }
            /// <summary>
            /// Lazily seeded from the sequence stored at that moment; later reads return the same
            /// builder.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<DsxProperty> TopLevelPropertiesBuilder => this.topLevelPropertiesBuilder ?? (this.topLevelPropertiesBuilder = base.CreateSequenceBuilder(this.topLevelProperties));
            /// <summary>
            /// Setting a sequence drops any pending builder, so edits made earlier through
            /// TopLevelPropertiesBuilder are lost. For example, appending through the builder and
            /// then assigning a new sequence builds with the new sequence only.
            /// </summary>
            public Zenletia.Common.AST.Sequence<DsxProperty> TopLevelProperties { get => this.topLevelProperties; set { this.topLevelProperties = value; this.SetModified(); this.topLevelPropertiesBuilder = default; } }
            public Zenletia.Common.AST.SequenceBuilder<DsxRecord> RecordsBuilder => this.recordsBuilder ?? (this.recordsBuilder = base.CreateSequenceBuilder(this.records));
            public Zenletia.Common.AST.Sequence<DsxRecord> Records { get => this.records; set { this.records = value; this.SetModified(); this.recordsBuilder = default; } }
            /// <summary>
            /// With an origin the result is a Copy that keeps the origin's keywords and carries the
            /// copy-tracker token.
            /// </summary>
            protected override DsxSharedContainer BuildImpl() {
                if (!(this.Origin is null))
                    return this.Origin.Copy(this.topLevelPropertiesBuilder?.Build() ?? this.topLevelProperties, this.recordsBuilder?.Build() ?? this.records, this.CopyTrackerToken);
                else
                    try {
                        // Without an origin, the node is created from the sequences and the
                        // builder's comments alone.
                        return DsxEmit.Instance.SharedContainer(this.topLevelPropertiesBuilder?.Build() ?? this.topLevelProperties, this.recordsBuilder?.Build() ?? this.records, this.Comments);
                    }
                    catch (System.ArgumentNullException ex) {
                        // A null member surfaces as ArgumentNullException and is rethrown as the
                        // exception built by GetMissingMemberException.
                        throw GetMissingMemberException(ex);
                    }
            }
        }
        #endregion

    }

    /// <summary>
    /// Same layout as DsxSharedContainer but with a single records sequence between the leading and
    /// trailing keywords, giving five members instead of six.
    /// </summary>
    public class DsxStageTypes : DsxTopLevelElement {
        public readonly DsxKeyword Begin;
        public readonly DsxKeyword DsStageTypes;
        public readonly Zenletia.Common.AST.Sequence<DsxRecord> Records;
        public readonly DsxKeyword End;
        public readonly DsxKeyword DsStageTypesEnd;
        public const string NodeName = "StageTypes";
        private static NodeFactory factory;
        /// <summary>
        /// Serialization key for this type; it must differ from DsxSharedContainer's key.
        /// </summary>
        private const long uniqueKey = 639276723401693300;
        /// <summary>
        /// Validates before chaining; MemberValidation throws or returns true, so begin is always
        /// what gets passed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal DsxStageTypes(DsxKeyword begin, DsxKeyword dsStageTypes, Zenletia.Common.AST.Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsStageTypesEnd) : 
                this(MemberValidation(begin, dsStageTypes, records, end, dsStageTypesEnd) ? begin : default, dsStageTypes, records, end, dsStageTypesEnd, 0) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(DsxKeyword begin, DsxKeyword dsStageTypes, Zenletia.Common.AST.Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsStageTypesEnd) {
            // Reports the first null in the order begin, dsStageTypes, records, end,
            // dsStageTypesEnd; with only the end keyword null, the name given is End.
            var nullMemberName = begin is null
                ? nameof (Begin)
                : dsStageTypes is null
                ? nameof (DsStageTypes)
                : records is null
                ? nameof (Records)
                : end is null
                ? nameof (End)
                : dsStageTypesEnd is null
                ? nameof (DsStageTypesEnd)
                : null;
            if (!(nullMemberName is null))
                throw new System.ArgumentNullException(nullMemberName, $"{nameof(DsxStageTypes)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields without checks; the int parameter only separates this signature from the
        /// validating one and is otherwise ignored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DsxStageTypes(DsxKeyword begin, DsxKeyword dsStageTypes, Zenletia.Common.AST.Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsStageTypesEnd, int __filler) : base(0) {
            this.Begin = begin;
            this.DsStageTypes = dsStageTypes;
            this.Records = records;
            this.End = end;
            this.DsStageTypesEnd = dsStageTypesEnd;
        }
        /// <summary>
        /// Validating overload that also records a source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal DsxStageTypes(DsxKeyword begin, DsxKeyword dsStageTypes, Zenletia.Common.AST.Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsStageTypesEnd, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(begin, dsStageTypes, records, end, dsStageTypesEnd) ? begin : default, dsStageTypes, records, end, dsStageTypesEnd) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DsxStageTypes(ref Zenletia.Common.AST.LocationInfo locationInfo, DsxKeyword begin, DsxKeyword dsStageTypes, Zenletia.Common.AST.Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsStageTypesEnd) : base(ref locationInfo, false) {
            this.Begin = begin;
            this.DsStageTypes = dsStageTypes;
            this.Records = records;
            this.End = end;
            this.DsStageTypesEnd = dsStageTypesEnd;
        }
        /// <summary>
        /// Error-node constructors; the member fields remain null on nodes made this way.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DsxStageTypes(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal DsxStageTypes(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal DsxStageTypes(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected DsxStageTypes(Zenletia.Common.AST.PlainAtom node) : base(node) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType { get => DsxConstants.StageTypes; }
        /// <summary>
        /// Slots 0 to 4 follow declaration order, with the records sequence at index 2; any other
        /// index throws, matching SlotCount of 5.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Begin);
                case 1: return slot.Fill(DsStageTypes);
                case 2: return Records.Fill(ref slot);
                case 3: return slot.Fill(End);
                case 4: return slot.Fill(DsStageTypesEnd);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount { get => 5; }
        /// <summary>
        /// Cached in the static field after its first use.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static new Zenletia.Common.AST.Factory<DsxStageTypes, Builder> Factory => factory ??= new NodeFactory();
        /// <summary>
        /// A null records argument keeps the current records; the keywords are reused as they are.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public DsxStageTypes Copy(Zenletia.Common.AST.Sequence<DsxRecord> records = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default) {
            var result = DsxEmit.Instance.CreateStageTypes(Begin, DsStageTypes, records ?? Records, End, DsStageTypesEnd);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the replacer context to all five members, keywords included.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => DsxEmit.Instance.CreateStageTypes(ctx.Apply(Begin), ctx.Apply(DsStageTypes), ctx.Apply(Records), ctx.Apply(End), ctx.Apply(DsStageTypesEnd));

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        class NodeFactory : Zenletia.Common.AST.Factory<DsxStageTypes, Builder> {
            protected override DsxStageTypes CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new DsxStageTypes(ref location);
            protected override DsxStageTypes CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new DsxStageTypes(text);
            public override Builder CreateBuilder(DsxStageTypes node) => new Builder(node);
        }

        #region Serialization
        /// <summary>
        /// Discovered through its export as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DsxStageTypes> {
            public override long Key { get => DsxStageTypes.uniqueKey; }
            /// <summary>
            /// The five writes must stay in the same order as the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(DsxStageTypes node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Begin);
                ctx.Write(node.DsStageTypes);
                node.Records.Serialize(ctx);
                ctx.Write(node.End);
                ctx.Write(node.DsStageTypesEnd);
            }
            /// <summary>
            /// Reads through the non-validating constructor, so no null check is applied to
            /// deserialized members.
            /// </summary>
            protected override DsxStageTypes CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new DsxStageTypes((DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<DsxRecord>.Read(ctx), (DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), 0);
        }
        #endregion

        #region Builder
        /// <summary>
        /// Edits only the records sequence; the keywords come from the origin or from DsxEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<DsxStageTypes> {
            private Zenletia.Common.AST.Sequence<DsxRecord> records;
            private Zenletia.Common.AST.SequenceBuilder<DsxRecord> recordsBuilder;
            /// <summary>
            /// Without an origin, records stays null until it is set or RecordsBuilder is used.
            /// </summary>
            public Builder(DsxStageTypes origin = null) : base(origin) {
                if (!(origin is null)) {
                    this.records = origin.Records;
                }
            }
            public override int TypeId { get => DsxConstants.StageTypes; }
            /// <summary>
            /// Created once from the records stored at first access; assigning Records later
            /// discards it.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<DsxRecord> RecordsBuilder => this.recordsBuilder ?? (this.recordsBuilder = base.CreateSequenceBuilder(this.records));
            public Zenletia.Common.AST.Sequence<DsxRecord> Records { get => this.records; set { this.records = value; this.SetModified(); this.recordsBuilder = default; } }
            /// <summary>
            /// A non-null recordsBuilder wins over the stored records; with an origin the node is
            /// copied, otherwise DsxEmit creates it with the builder's comments.
            /// </summary>
            protected override DsxStageTypes BuildImpl() {
                if (!(this.Origin is null))
                    return this.Origin.Copy(this.recordsBuilder?.Build() ?? this.records, this.CopyTrackerToken);
                else
                    try {
                        return DsxEmit.Instance.StageTypes(this.recordsBuilder?.Build() ?? this.records, this.Comments);
                    }
                    catch (System.ArgumentNullException ex) {
                        // Turns an ArgumentNullException from node creation into the
                        // missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
            }
        }
        #endregion

    }
}
