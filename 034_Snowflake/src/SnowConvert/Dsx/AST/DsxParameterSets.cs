/*
 * Represents a parameter-sets block as an immutable syntax node made of four keyword tokens around
 * a single sequence of records. The validating internal constructors reject null members, while
 * the serializer, error and single-atom paths build nodes without that check. The constructors,
 * GetSlot, Replace and the serializer pair all follow the order Begin, DsParameterSets, Records,
 * End, DsParameterSetsEnd. Adding or moving a member therefore means updating all of them. The
 * nested Builder edits only Records and builds either by copying its origin or through DsxEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

// This file defines the DsxParameterSets node (which is part of the Snowflake.SnowConvert.Dsx.AST model).

namespace Snowflake.SnowConvert.Dsx.AST {
    /// <summary>
    /// DsxParameterSets node.
    /// </summary>
    public class DsxParameterSets: DsxTopLevelElement {
        /// <summary>
        /// Begin member.
        /// </summary>
        public readonly DsxKeyword Begin;
        /// <summary>
        /// DsParameterSets member.
        /// </summary>
        public readonly DsxKeyword DsParameterSets;
        /// <summary>
        /// Records member.
        /// </summary>
        public readonly Sequence<DsxRecord> Records;
        /// <summary>
        /// End member.
        /// </summary>
        public readonly DsxKeyword End;
        /// <summary>
        /// DsParameterSetsEnd member.
        /// </summary>
        public readonly DsxKeyword DsParameterSetsEnd;

        /// <summary>
        /// NodeName constant value.
        /// </summary>
        public const string NodeName = "ParameterSets";

        /// <summary>
        /// Internal constructor (for use in factory and pattern matcher only).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        internal DsxParameterSets(DsxKeyword begin, DsxKeyword dsParameterSets, Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsParameterSetsEnd)
            : this(MemberValidation(begin, dsParameterSets, records, end, dsParameterSetsEnd) ? begin : default, dsParameterSets, records, end, dsParameterSetsEnd, 0) {
        }

        /// <summary>
        /// Signals success by returning true, so the check can run inside the : this(...)
        /// initializers of both internal constructors as the condition that selects begin. A
        /// failure never returns; it throws instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        private static bool MemberValidation(DsxKeyword begin, DsxKeyword dsParameterSets, Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsParameterSetsEnd) {
            // Finds the first null member in declaration order, or null if there is none. Example:
            // with Records and End both null while Begin and DsParameterSets are set, the result
            // is "Records".
            var validationError = 
                begin == null 
                    ? "Begin" 
                    : dsParameterSets == null 
                        ? "DsParameterSets" 
                        : records == null 
                            ? "Records" 
                            : end == null 
                                ? "End" 
                                : dsParameterSetsEnd == null ? "DsParameterSetsEnd" : default(string);
            // Throws with that member name as the parameter name, so each attempt reports only the
            // first missing member.
            if (validationError != null) throw new System.ArgumentNullException(validationError, "DsxParameterSets must not contain null members.");
            return true;
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        protected DsxParameterSets(DsxKeyword begin, DsxKeyword dsParameterSets, Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsParameterSetsEnd, int __filler) : base(0) {
            // Performs no null check. The trailing int only separates this overload from the
            // validating one, and CreateObject calls it when reading a stored node.
            this.Begin = begin;
            this.DsParameterSets = dsParameterSets;
            this.Records = records;
            this.End = end;
            this.DsParameterSetsEnd = dsParameterSetsEnd;
        }

        /// <summary>
        /// Internal constructor (for use in factory and pattern matcher only).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        internal DsxParameterSets(DsxKeyword begin, DsxKeyword dsParameterSets, Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsParameterSetsEnd, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(begin, dsParameterSets, records, end, dsParameterSetsEnd) ? begin : default, dsParameterSets, records, end, dsParameterSetsEnd) {
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        protected DsxParameterSets(ref LocationInfo locationInfo, DsxKeyword begin, DsxKeyword dsParameterSets, Sequence<DsxRecord> records, DsxKeyword end, DsxKeyword dsParameterSetsEnd) 
            : base(ref locationInfo, false) {
            // Sets the members together with a location. The base receives false as its error
            // flag, whereas the missing-node constructor passes true.
            this.Begin = begin;
            this.DsParameterSets = dsParameterSets;
            this.Records = records;
            this.End = end;
            this.DsParameterSetsEnd = dsParameterSetsEnd;
        }

        /// <summary>
        /// Internal constructor (ONLY for use in factory for ErrorNodes).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "This"), SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "locationInfo")]
        protected DsxParameterSets(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Internal constructor (ONLY for use in factory for ErrorNodes).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        protected internal DsxParameterSets(Sequence<PlainAtom> text) : base(text) {
        }

        /// <summary>
        /// Internal constructor (ONLY for use in factory for MissingNodes).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "This"), SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "locationInfo")]
        protected internal DsxParameterSets(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        
        /// <summary>
        /// Only the base receives the atom, so all five members remain null, as in the error-node
        /// constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Constructor should be marked as private in final versions of node.")]
        protected DsxParameterSets(PlainAtom node) : base(node) {
        }

        /// <summary>
        /// Returns node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "method should be private in final versions of node.")] get { return DsxConstants.ParameterSets; }}

        /// <summary>
        /// gets Slot given its index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Positions 0 to 4 map to the members in declaration order, in line with a SlotCount
            // of 5. Records fills the slot through the sequence's own Fill, and the keywords go
            // through slot.Fill.
            switch(index) {
                case 0 : return slot.Fill(Begin);
                case 1 : return slot.Fill(DsParameterSets);
                case 2 :
                    return Records.Fill(ref slot);
                case 3 : return slot.Fill(End);
                case 4 : return slot.Fill(DsParameterSetsEnd);
                // An index of 5 or more, or below 0, is rejected with ArgumentException.
                default : throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// returns the count of slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "method should be private in final versions of node.")] get { return 5;}}

        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DsxParameterSets, Builder> Factory {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "method should be private in final versions of node.")]
           get {
                // The NodeFactory is created once on first use and reused from the static field
                // afterwards.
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
        public DsxParameterSets Copy(Sequence<DsxRecord> records = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Passing null for records keeps the current records, and any non-null sequence, even
            // an empty one, replaces them. The keywords are reused from this node as they are.
            DsxParameterSets copy = DsxEmit.Instance.CreateParameterSets(Begin, DsParameterSets, records ?? Records, End, DsParameterSetsEnd);
            // Registers the copy against this node through the supplied token source.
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
            // Passes all five members through the replacer context, keywords included, and always
            // returns a newly created node built from the results.
            return DsxEmit.Instance.CreateParameterSets(ctx.Apply<DsxKeyword>(Begin), ctx.Apply<DsxKeyword>(DsParameterSets), ctx.Apply<DsxRecord>(Records), ctx.Apply<DsxKeyword>(End), ctx.Apply<DsxKeyword>(DsParameterSetsEnd));
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "class should be private in final versions of node.")]
        private class NodeFactory : Factory<DsxParameterSets, Builder> {
            /// <summary>
            /// The location-based error node goes through the missing-node constructor, so its base
            /// error flag is true. Members stay null in both error forms.
            /// </summary>
            protected override DsxParameterSets CreateErrorNode(ref LocationInfo location) { return new DsxParameterSets(ref location); }
            protected override DsxParameterSets CreateErrorNode(Sequence<PlainAtom> text) { return new DsxParameterSets(text); }
            public override Builder CreateBuilder(DsxParameterSets node) { return new Builder(node); }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "class should be private in final versions of node.")]
        internal class Serializer: CompoundSerializer<DsxParameterSets> {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "property should be protected in final versions of node.")]
            public override long Key { get { return uniqueKey;}}

            /// <summary>
            /// The write order here must mirror the read order in CreateObject, because that method
            /// reads the members back strictly by position.
            /// </summary>
            protected override void WriteChildren(DsxParameterSets node, SerializerContext ctx) {
                ctx.Write(node.Begin);
                ctx.Write(node.DsParameterSets);
                node.Records.Serialize(ctx);
                ctx.Write(node.End);
                ctx.Write(node.DsParameterSetsEnd);
            }

            protected override DsxParameterSets CreateObject(SerializerContext ctx) {
                // Arguments are evaluated left to right, which lines the five reads up with the
                // writes. Rebuilding through the filler constructor skips the null validation.
                return new DsxParameterSets((DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), Sequence<DsxRecord>.Read(ctx), (DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The Serializer returns this value as its Key.
        /// </summary>
        private const long uniqueKey = 639276723401570380L; // Unique key for DsxParameterSets

        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "class should be private in final versions of node.")]
        public class Builder: CompoundBuilder<DsxParameterSets> {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "constructor should be private in final versions of node.")]
            public Builder(DsxParameterSets origin = null) : base(origin)  {
                // Only Records is taken from the origin. The keywords stay on the origin and are
                // reused when BuildImpl copies it.
                if (origin != null) {
                    records = origin.Records;
                }
            }
            
            public override int TypeId { [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "method should be private in final versions of node.")] get { return DsxConstants.ParameterSets; } }

            private Sequence<DsxRecord> records;
            private SequenceBuilder<DsxRecord> recordsBuilder;

            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "member should be private in final versions of node.")]
            public SequenceBuilder<DsxRecord> RecordsBuilder {
                // Created lazily from the records current at first access. Once it exists, its
                // built result takes precedence over the field in BuildImpl.
                get { return recordsBuilder ?? (recordsBuilder = CreateSequenceBuilder<DsxRecord>(records)); }
            }

            public Sequence<DsxRecord> Records {
                get { return records; }
                // Assigning records clears the pending RecordsBuilder, so earlier edits made
                // through it are discarded. The next RecordsBuilder access starts from the new
                // value.
                set { records = value; SetModified(); recordsBuilder = null; }
            }
            
            protected override DsxParameterSets BuildImpl() {
                // With an origin, the result is a Copy that keeps the origin's keywords. If the
                // records field was set to null and no builder exists, Copy falls back to the
                // origin's records.
                if (Origin != null) return Origin.Copy(recordsBuilder?.Build() ?? records, CopyTrackerToken);
                // With no origin, only records and Comments are handed to
                // DsxEmit.Instance.ParameterSets. Any ArgumentNullException from that call is
                // rethrown as the builder's missing-member exception.
                try { return DsxEmit.Instance.ParameterSets(recordsBuilder?.Build() ?? records, Comments); }
                catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
