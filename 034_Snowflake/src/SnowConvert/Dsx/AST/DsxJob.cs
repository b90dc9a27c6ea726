/*
 * Represents a job block as an immutable syntax node that holds four keyword tokens around two
 * child sequences, one of job-level properties and one of records. Nodes come from the validating
 * internal constructors, which reject any null member, or from the serializer, error and
 * single-atom paths, which skip that check. The constructors, GetSlot, Replace and the serializer
 * pair all walk the members in one fixed order: Begin, DsJob, TopLevelProperties, Records, End,
 * DsJobEnd. A change to the member list must therefore be made in each of them together. The
 * nested Builder edits only the two sequences.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

// This file defines the DsxJob node (which is part of the Snowflake.SnowConvert.Dsx.AST model).

namespace Snowflake.SnowConvert.Dsx.AST {
    /// <summary>
    /// DsxJob node.
    /// </summary>
    public class DsxJob: DsxTopLevelElement {
        /// <summary>
        /// Begin member.
        /// </summary>
        public readonly DsxKeyword Begin;
        /// <summary>
        /// DsJob member.
        /// </summary>
        public readonly DsxKeyword DsJob;
        /// <summary>
        /// TopLevelProperties member.
        /// </summary>
        public readonly Sequence<DsxProperty> TopLevelProperties;
        /// <summary>
        /// Records member.
        /// </summary>
        public readonly Sequence<DsxRecord> Records;
        /// <summary>
        /// End member.
        /// </summary>
        public readonly DsxKeyword End;
        /// <summary>
        /// DsJobEnd member.
        /// </summary>
        public readonly DsxKeyword DsJobEnd;

        /// <summary>
        /// Returns an enumerable of all children nodes.
        /// </summary>
        public IEnumerable<IAst> Content {
            // Yields only the child sequences, properties first and then records, and leaves out
            // the four keyword tokens, so callers that need those must read the fields or the
            // slots. It dereferences both sequences. The validating constructors guarantee both
            // are non-null, but the error-node and single-atom constructors leave them unassigned.
            get {
                foreach (DsxProperty topLevelPropertiesItem in TopLevelProperties) {
                    yield return topLevelPropertiesItem;
                }
                foreach (DsxRecord recordsItem in Records) {
                    yield return recordsItem;
                }
                yield break;
            }
        }

        /// <summary>
        /// NodeName constant value.
        /// </summary>
        public const string NodeName = "Job";

        /// <summary>
        /// Internal constructor (for use in factory and pattern matcher only).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        internal DsxJob(DsxKeyword begin, DsxKeyword dsJob, Sequence<DsxProperty> topLevelProperties, Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsJobEnd)
            : this(MemberValidation(begin, dsJob, topLevelProperties, records, end, dsJobEnd) ? begin : default, dsJob, topLevelProperties, records, end, dsJobEnd, 0) {
        }

        /// <summary>
        /// Either returns true or throws, so it can sit inside a constructor initializer. The
        /// internal constructors use it as the condition of ? begin : default, which runs the check
        /// before delegating, because no statement may come before a : this(...) call. The default
        /// branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        private static bool MemberValidation(DsxKeyword begin, DsxKeyword dsJob, Sequence<DsxProperty> topLevelProperties, Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsJobEnd) {
            // Picks the name of the first null member in declaration order, or null when all six
            // are set. Example: with Begin set but both DsJob and Records null, the result is
            // "DsJob", and Records is not reported.
            var validationError = 
                begin == null 
                    ? "Begin" 
                    : dsJob == null 
                        ? "DsJob" 
                        : topLevelProperties == null 
                            ? "TopLevelProperties" 
                            : records == null 
                                ? "Records" 
                                : end == null ? "End" : dsJobEnd == null ? "DsJobEnd" : default(string);
            // The member name becomes the exception's parameter name, so the caller can tell which
            // member was missing, though only one is named per attempt.
            if (validationError != null) throw new System.ArgumentNullException(validationError, "DsxJob must not contain null members.");
            return true;
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        protected DsxJob(DsxKeyword begin, DsxKeyword dsJob, Sequence<DsxProperty> topLevelProperties, Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsJobEnd, int __filler) : base(0) {
            // Assigns the members with no null check. The trailing int only selects this overload
            // over the validating one that takes the same six members, and the serializer's
            // CreateObject uses it to rebuild stored nodes.
            this.Begin = begin;
            this.DsJob = dsJob;
            this.TopLevelProperties = topLevelProperties;
            this.Records = records;
            this.End = end;
            this.DsJobEnd = dsJobEnd;
        }

        /// <summary>
        /// Internal constructor (for use in factory and pattern matcher only).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        internal DsxJob(DsxKeyword begin, DsxKeyword dsJob, Sequence<DsxProperty> topLevelProperties, Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsJobEnd, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(begin, dsJob, topLevelProperties, records, end, dsJobEnd) ? begin : default, dsJob, topLevelProperties, records, end, dsJobEnd) {
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        protected DsxJob(ref LocationInfo locationInfo, DsxKeyword begin, DsxKeyword dsJob, Sequence<DsxProperty> topLevelProperties, Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsJobEnd) 
            : base(ref locationInfo, false) {
            // Performs the same assignment as the filler overload but also records a source
            // location. The false passed to the base is its error flag, whereas the missing-node
            // constructor passes true.
            this.Begin = begin;
            this.DsJob = dsJob;
            this.TopLevelProperties = topLevelProperties;
            this.Records = records;
            this.End = end;
            this.DsJobEnd = dsJobEnd;
        }

        /// <summary>
        /// Internal constructor (ONLY for use in factory for ErrorNodes).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "This"), SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "locationInfo")]
        protected DsxJob(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Internal constructor (ONLY for use in factory for ErrorNodes).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        protected internal DsxJob(Sequence<PlainAtom> text) : base(text) {
        }

        /// <summary>
        /// Internal constructor (ONLY for use in factory for MissingNodes).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "This"), SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "locationInfo")]
        protected internal DsxJob(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        
        /// <summary>
        /// Hands the atom to the base only, so all six member fields stay null, as they do in the
        /// error-node constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        protected DsxJob(PlainAtom node) : base(node) {
        }

        /// <summary>
        /// Returns node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "method should be private in final versions of node.")] get { return DsxConstants.Job; }}

        /// <summary>
        /// gets Slot given its index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Maps slot positions 0 to 5 onto the members in declaration order, matching a
            // SlotCount of 6. Keyword slots are filled directly, the two sequences fill the slot
            // through their own Fill, and the returned value is passed straight back.
            switch(index) {
                case 0 : return slot.Fill(Begin);
                case 1 : return slot.Fill(DsJob);
                case 2 : return TopLevelProperties.Fill(ref slot);
                case 3 :
                    return Records.Fill(ref slot);
                case 4 : return slot.Fill(End);
                case 5 : return slot.Fill(DsJobEnd);
                // Any index outside 0 to 5, including a negative one, throws ArgumentException.
                default : throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// returns the count of slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "method should be private in final versions of node.")] get { return 6;}}

        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DsxJob, Builder> Factory {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "method should be private in final versions of node.")]
           get {
                // Creates the NodeFactory on first access and keeps it in the static field for
                // later calls.
                return factory ?? (factory = new NodeFactory());
           }
        }
        
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "constants should be private in final versions of node.")]
        private static NodeFactory factory;

        /// <summary>
        /// Copy method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "method should be private in final versions of node.")]
        public DsxJob Copy(Sequence<DsxProperty> topLevelProperties = null, Sequence<DsxRecord> records = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps this node's current sequence, so Copy can replace a sequence
            // but cannot set it to null, while an empty sequence does replace it. The four
            // keywords are always taken unchanged from this node.
            DsxJob copy = DsxEmit.Instance.CreateJob(Begin, DsJob, topLevelProperties ?? TopLevelProperties, records ?? Records, End, DsJobEnd);
            // Links the new node to this one through the given token source before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Replace method.
        /// </summary>
        /// <param name="ctx">The replacer context.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "should be private in final versions of node.")]
        protected override Compound Replace(ReplacerContext ctx) {
            // Runs every member, keywords included, through the replacer context and builds a new
            // node from the results in constructor order, so a fresh node is returned on each
            // call.
            return DsxEmit.Instance.CreateJob(ctx.Apply<DsxKeyword>(Begin), ctx.Apply<DsxKeyword>(DsJob), ctx.Apply<DsxProperty>(TopLevelProperties), ctx.Apply<DsxRecord>(Records), ctx.Apply<DsxKeyword>(End), ctx.Apply<DsxKeyword>(DsJobEnd));
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "class should be private in final versions of node.")]
        private class NodeFactory : Factory<DsxJob, Builder> {
            /// <summary>
            /// An error node built from a location goes through the missing-node constructor, so
            /// the base gets true as its error flag. Both error forms leave every member null.
            /// </summary>
            protected override DsxJob CreateErrorNode(ref LocationInfo location) { return new DsxJob(ref location); }
            protected override DsxJob CreateErrorNode(Sequence<PlainAtom> text) { return new DsxJob(text); }
            public override Builder CreateBuilder(DsxJob node) { return new Builder(node); }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "class should be private in final versions of node.")]
        internal class Serializer: CompoundSerializer<DsxJob> {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "property should be protected in final versions of node.")]
            public override long Key { get { return uniqueKey;}}

            /// <summary>
            /// Writes the members in exactly the order CreateObject reads them back, because the
            /// reads there are positional. Changing one order without the other misaligns every
            /// later read.
            /// </summary>
            protected override void WriteChildren(DsxJob node, SerializerContext ctx) {
                ctx.Write(node.Begin);
                ctx.Write(node.DsJob);
                node.TopLevelProperties.Serialize(ctx);
                node.Records.Serialize(ctx);
                ctx.Write(node.End);
                ctx.Write(node.DsJobEnd);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the six reads consume the stream in the
            /// order WriteChildren wrote it. The filler constructor rebuilds the node without the
            /// null check.
            /// </summary>
            protected override DsxJob CreateObject(SerializerContext ctx) {
                return new DsxJob((DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), Sequence<DsxProperty>.Read(ctx), Sequence<DsxRecord>.Read(ctx), (DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The Serializer exposes this value as its Key.
        /// </summary>
        private const long uniqueKey = 639276723401567652L; // Unique key for DsxJob

        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "class should be private in final versions of node.")]
        public class Builder: CompoundBuilder<DsxJob> {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "constructor should be private in final versions of node.")]
            public Builder(DsxJob origin = null) : base(origin)  {
                // Takes only the two sequences from the origin. The builder holds no keywords, and
                // BuildImpl takes them from the origin again through Copy.
                if (origin != null) {
                    topLevelProperties = origin.TopLevelProperties;
                    records = origin.Records;
                }
            }
            
            public override int TypeId { [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "method should be private in final versions of node.")] get { return DsxConstants.Job; } }

            private Sequence<DsxProperty> topLevelProperties;
            private SequenceBuilder<DsxProperty> topLevelPropertiesBuilder;

            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "member should be private in final versions of node.")]
            public SequenceBuilder<DsxProperty> TopLevelPropertiesBuilder {
                // Created on first use from whatever sequence is set at that moment. Once it
                // exists, its built result overrides the plain field in BuildImpl.
                get { return topLevelPropertiesBuilder ?? (topLevelPropertiesBuilder = CreateSequenceBuilder<DsxProperty>(topLevelProperties)); }
            }

            public Sequence<DsxProperty> TopLevelProperties {
                get { return topLevelProperties; }
                // Setting the sequence drops any pending sequence builder, so edits made through
                // TopLevelPropertiesBuilder before this assignment are lost. Request the builder
                // again after setting a value to edit the new sequence.
                set { topLevelProperties = value; SetModified(); topLevelPropertiesBuilder = null; }
            }
            private Sequence<DsxRecord> records;
            private SequenceBuilder<DsxRecord> recordsBuilder;

            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "member should be private in final versions of node.")]
            public SequenceBuilder<DsxRecord> RecordsBuilder {
                get { return recordsBuilder ?? (recordsBuilder = CreateSequenceBuilder<DsxRecord>(records)); }
            }

            public Sequence<DsxRecord> Records {
                get { return records; }
                set { records = value; SetModified(); recordsBuilder = null; }
            }
            
            /// <summary>
            /// For each sequence, the result of an existing sequence builder is preferred over the
            /// stored field.
            /// </summary>
            protected override DsxJob BuildImpl() {
                // With an origin, Copy keeps the origin's keywords. A sequence field set to null
                // with no builder makes Copy fall back to the origin's sequence. Example: after
                // Records = null without touching RecordsBuilder, the built node still has the
                // origin's records.
                if (Origin != null) return Origin.Copy(topLevelPropertiesBuilder?.Build() ?? topLevelProperties, recordsBuilder?.Build() ?? records, CopyTrackerToken);
                // Without an origin, DsxEmit.Instance.Job receives only the two sequences and the
                // builder's Comments. Any ArgumentNullException from that call is rethrown as the
                // builder's missing-member exception.
                try { return DsxEmit.Instance.Job(topLevelPropertiesBuilder?.Build() ?? topLevelProperties, recordsBuilder?.Build() ?? records, Comments); }
                catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
