/*
 * Represents an exec-job block of the Dsx syntax tree: two opening keywords, sequences of
 * properties, records and comment lines, and two closing keywords. The internal constructors
 * reject any null member before protected constructors store the fields, while deserialization
 * goes straight to a protected constructor. One fixed member order is used by GetSlot,
 * WriteChildren and CreateObject, and Replace and Copy pass the members to DsxEmit in that same
 * order. The nested Builder can change only the three sequences. For each sequence it keeps either
 * a plain value or a lazily created SequenceBuilder, and on build it uses the SequenceBuilder's
 * result whenever one exists.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dsx.AST {
    public class DsxExecJob : DsxTopLevelElement {
        public readonly DsxKeyword Begin;
        public readonly DsxKeyword DsExecJob;
        public readonly Sequence<DsxProperty> Properties;
        public readonly Sequence<DsxRecord> Records;
        public readonly Sequence<DsxComment> CommentLines;
        public readonly DsxKeyword End;
        public readonly DsxKeyword DsExecJobEnd;
        public const string NodeName = "ExecJob";
        static NodeFactory factory;
        const long uniqueKey = 639276723401561969L;
        /// <summary>
        /// Scans Properties in order and returns the first one whose name text is exactly
        /// "Identifier", or the default value when none matches; the comparison is case-sensitive.
        /// </summary>
        public DsxProperty Identifier =>
            Properties.FirstOrDefault(p => p.Name.Text == "Identifier");
        /// <summary>
        /// Another name for CommentLines; both return the same sequence.
        /// </summary>
        public Sequence<DsxComment> Comments => CommentLines;
        /// <summary>
        /// Validation runs in the initializer arguments, so a null member throws before any field
        /// is set; passing begin through the ternary is only a way to call MemberValidation first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DsxExecJob(DsxKeyword begin, DsxKeyword dsExecJob, Sequence<DsxProperty> properties, Sequence<DsxRecord> records, Sequence<DsxComment> commentLines, DsxKeyword end, DsxKeyword dsExecJobEnd)
            : this(MemberValidation(begin, dsExecJob, properties, records, commentLines, end, dsExecJobEnd) ? begin : null, dsExecJob, properties, records, commentLines, end, dsExecJobEnd, 0) { }
        /// <summary>
        /// The chained conditionals report only the first null member in declaration order; for
        /// example, if both properties and end are null, the exception names "Properties".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(DsxKeyword begin, DsxKeyword dsExecJob, Sequence<DsxProperty> properties, Sequence<DsxRecord> records, Sequence<DsxComment> commentLines, DsxKeyword end, DsxKeyword dsExecJobEnd) {
            var nullMember = begin == null ? "Begin" : dsExecJob == null ? "DsExecJob" : properties == null ? "Properties" : records == null ? "Records" : commentLines == null ? "CommentLines" : end == null ? "End" : dsExecJobEnd == null ? "DsExecJobEnd" : null;
            if(nullMember != null) {
                throw new ArgumentNullException(nullMember, "DsxExecJob must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter separates this overload from the validating internal one;
        /// Serializer.CreateObject reaches it with 0, so deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsxExecJob(DsxKeyword begin, DsxKeyword dsExecJob, Sequence<DsxProperty> properties, Sequence<DsxRecord> records, Sequence<DsxComment> commentLines, DsxKeyword end, DsxKeyword dsExecJobEnd, int __filler)
            : base(0) {
            Begin = begin;
            DsExecJob = dsExecJob;
            Properties = properties;
            Records = records;
            CommentLines = commentLines;
            End = end;
            DsExecJobEnd = dsExecJobEnd;
        }
        [ExcludeFromCodeCoverage]
        internal DsxExecJob(DsxKeyword begin, DsxKeyword dsExecJob, Sequence<DsxProperty> properties, Sequence<DsxRecord> records, Sequence<DsxComment> commentLines, DsxKeyword end, DsxKeyword dsExecJobEnd, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(begin, dsExecJob, properties, records, commentLines, end, dsExecJobEnd) ? begin : null, dsExecJob, properties, records, commentLines, end, dsExecJobEnd) { }
        [ExcludeFromCodeCoverage]
        protected DsxExecJob(ref LocationInfo locationInfo, DsxKeyword begin, DsxKeyword dsExecJob, Sequence<DsxProperty> properties, Sequence<DsxRecord> records, Sequence<DsxComment> commentLines, DsxKeyword end, DsxKeyword dsExecJobEnd)
            : base(ref locationInfo, false) {
            Begin = begin;
            DsExecJob = dsExecJob;
            Properties = properties;
            Records = records;
            CommentLines = commentLines;
            End = end;
            DsExecJobEnd = dsExecJobEnd;
        }
        /// <summary>
        /// The single-argument location constructor below passes isError true to this chain, and
        /// the error constructors assign no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsxExecJob(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal DsxExecJob(Sequence<PlainAtom> text)
            : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal DsxExecJob(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected DsxExecJob(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => DsxConstants.ExecJob;
        /// <summary>
        /// Slots 0 to 6 follow declaration order: Begin, DsExecJob, Properties, Records,
        /// CommentLines, End, DsExecJobEnd. Sequence slots are filled by the sequence itself, and
        /// an index outside 0 to 6 throws, in step with SlotCount of 7.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0:
                    return slot.Fill(Begin);
                case 1:
                    return slot.Fill(DsExecJob);
                case 2:
                    return Properties.Fill(ref slot);
                case 3:
                    return Records.Fill(ref slot);
                case 4:
                    return CommentLines.Fill(ref slot);
                case 5:
                    return slot.Fill(End);
                case 6:
                    return slot.Fill(DsExecJobEnd);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;
        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DsxExecJob, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Each null sequence argument keeps the current sequence, and all four keywords are
        /// reused. For example, Copy(records: r) yields a node with the same properties and comment
        /// lines but with r as its records. The new node is passed to TrackCopy with the token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DsxExecJob Copy(Sequence<DsxProperty> properties = null, Sequence<DsxRecord> records = null, Sequence<DsxComment> commentLines = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var node = DsxEmit.Instance.CreateExecJob(Begin, DsExecJob, properties == null ? Properties : properties, records == null ? Records : records, commentLines == null ? CommentLines : commentLines, End, DsExecJobEnd);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Passes every member, keywords included, through ctx.Apply and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return DsxEmit.Instance.CreateExecJob(ctx.Apply(Begin), ctx.Apply(DsExecJob), ctx.Apply(Properties), ctx.Apply(Records), ctx.Apply(CommentLines), ctx.Apply(End), ctx.Apply(DsExecJobEnd));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<DsxExecJob, Builder> {
            protected override DsxExecJob CreateErrorNode(ref LocationInfo location) => new DsxExecJob(ref location);
            protected override DsxExecJob CreateErrorNode(Sequence<PlainAtom> text) => new DsxExecJob(text);
            public override Builder CreateBuilder(DsxExecJob node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DsxExecJob> {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must match the read order in CreateObject, or deserialization would
            /// cast the wrong child to DsxKeyword or read a sequence out of place.
            /// </summary>
            protected override void WriteChildren(DsxExecJob node, SerializerContext ctx) {
                ctx.Write(node.Begin);
                ctx.Write(node.DsExecJob);
                node.Properties.Serialize(ctx);
                node.Records.Serialize(ctx);
                node.CommentLines.Serialize(ctx);
                ctx.Write(node.End);
                ctx.Write(node.DsExecJobEnd);
            }
            /// <summary>
            /// Reads four keywords and three sequences in the same order WriteChildren wrote them.
            /// </summary>
            protected override DsxExecJob CreateObject(SerializerContext ctx) {
                return new DsxExecJob((DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), Sequence<DsxProperty>.Read(ctx), Sequence<DsxRecord>.Read(ctx), Sequence<DsxComment>.Read(ctx), (DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DsxExecJob> {
            /// <summary>
            /// Each sequence has a plain field and a lazily created SequenceBuilder; once the
            /// SequenceBuilder exists, BuildImpl uses its Build result in place of the field.
            /// </summary>
            Sequence<DsxProperty> properties;
            SequenceBuilder<DsxProperty> propertiesBuilder;
            Sequence<DsxRecord> records;
            SequenceBuilder<DsxRecord> recordsBuilder;
            Sequence<DsxComment> commentLines;
            SequenceBuilder<DsxComment> commentLinesBuilder;
            /// <summary>
            /// Starting from an origin copies its three sequences into the plain fields; the
            /// keywords are not held by the builder.
            /// </summary>
            public Builder(DsxExecJob origin = null)
                : base(origin) {
                if(origin != null) {
                    properties = origin.Properties;
                    records = origin.Records;
                    commentLines = origin.CommentLines;
                }
            }
            public override int TypeId => DsxConstants.ExecJob;
            /// <summary>
            /// The first access wraps the current properties in a SequenceBuilder, and later
            /// accesses return that same instance until the Properties setter clears it.
            /// </summary>
            public SequenceBuilder<DsxProperty> PropertiesBuilder => propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder(properties));
            public Sequence<DsxProperty> Properties {
                get => properties;
                set {
                    properties = value;
                    SetModified();
                    // Dropping the SequenceBuilder makes the assigned sequence win; otherwise
                    // entries added earlier through PropertiesBuilder would replace it at build
                    // time.
                    propertiesBuilder = null;
                }
            }
            public SequenceBuilder<DsxRecord> RecordsBuilder => recordsBuilder ?? (recordsBuilder = CreateSequenceBuilder(records));
            public Sequence<DsxRecord> Records {
                get => records;
                set {
                    records = value;
                    SetModified();
                    recordsBuilder = null;
                }
            }
            public SequenceBuilder<DsxComment> CommentLinesBuilder => commentLinesBuilder ?? (commentLinesBuilder = CreateSequenceBuilder(commentLines));
            public Sequence<DsxComment> CommentLines {
                get => commentLines;
                set {
                    commentLines = value;
                    SetModified();
                    commentLinesBuilder = null;
                }
            }
            /// <summary>
            /// With an origin, Copy keeps the origin's keywords; a sequence left null there keeps
            /// the origin's value.
            /// </summary>
            protected override DsxExecJob BuildImpl() {
                if(Origin != null) {
                    return Origin.Copy(propertiesBuilder?.Build() ?? properties, recordsBuilder?.Build() ?? records, commentLinesBuilder?.Build() ?? commentLines, CopyTrackerToken);
                }
                try {
                    // Without an origin, the sequences go to DsxEmit.ExecJob together with the
                    // builder's Comments, and a null-member exception is turned into a
                    // missing-member exception.
                    return DsxEmit.Instance.ExecJob(propertiesBuilder?.Build() ?? properties, recordsBuilder?.Build() ?? records, commentLinesBuilder?.Build() ?? commentLines, Comments);
                }
                catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
