/*
 * Represents a header block of the Dsx syntax tree: an opening keyword pair, a sequence of
 * properties and a closing keyword pair, with the code to validate, copy, rewrite and serialize
 * it. Callers use the internal constructors, which reject null members before protected
 * constructors assign the fields. Slot access and serialization share the order Begin, Header,
 * Properties, End, HeaderEnd. The Builder exposes only the properties, either as a plain sequence
 * or through a lazily created SequenceBuilder whose result takes priority when the node is built.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dsx.AST {
    public class DsxHeader : DsxTopLevelElement {
        public readonly DsxKeyword Begin;
        public readonly DsxKeyword Header;
        public readonly Sequence<DsxProperty> Properties;
        public readonly DsxKeyword End;
        public readonly DsxKeyword HeaderEnd;
        public const string NodeName = "Header";
        static NodeFactory factory;
        const long uniqueKey = 639276723401564774L;
        /// <summary>
        /// MemberValidation is evaluated as part of the delegating call, so the exception is thrown
        /// before the protected constructor assigns anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DsxHeader(DsxKeyword begin, DsxKeyword header, Sequence<DsxProperty> properties, DsxKeyword end, DsxKeyword headerEnd)
            : this(MemberValidation(begin, header, properties, end, headerEnd) ? begin : null, header, properties, end, headerEnd, 0) { }

        /// <summary>
        /// Reports the first null in order Begin, Header, Properties, End, HeaderEnd; a null header
        /// keyword is reported under NodeName, so the parameter name is "Header".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(DsxKeyword begin, DsxKeyword header, Sequence<DsxProperty> properties, DsxKeyword end, DsxKeyword headerEnd) {
            var nullMember = begin == null ? "Begin" : header == null ? NodeName : properties == null ? "Properties" : end == null ? "End" : headerEnd == null ? "HeaderEnd" : null;
            if(nullMember != null) {
                throw new ArgumentNullException(nullMember, "DsxHeader must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only picks this overload; the deserializer calls it with 0, so it
        /// performs no null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsxHeader(DsxKeyword begin, DsxKeyword header, Sequence<DsxProperty> properties, DsxKeyword end, DsxKeyword headerEnd, int __filler)
            : base(0) {
            Begin = begin;
            Header = header;
            Properties = properties;
            End = end;
            HeaderEnd = headerEnd;
        }
        [ExcludeFromCodeCoverage]
        internal DsxHeader(DsxKeyword begin, DsxKeyword header, Sequence<DsxProperty> properties, DsxKeyword end, DsxKeyword headerEnd, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(begin, header, properties, end, headerEnd) ? begin : null, header, properties, end, headerEnd) { }
        
        [ExcludeFromCodeCoverage]
        protected DsxHeader(ref LocationInfo locationInfo, DsxKeyword begin, DsxKeyword header, Sequence<DsxProperty> properties, DsxKeyword end, DsxKeyword headerEnd)
            : base(ref locationInfo, false) {
            Begin = begin;
            Header = header;
            Properties = properties;
            End = end;
            HeaderEnd = headerEnd;
        }
        [ExcludeFromCodeCoverage]
        protected DsxHeader(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal DsxHeader(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Builds an error node: isError is true and no member fields are set; NodeFactory uses
        /// this and the text-based constructor above for its error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DsxHeader(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected DsxHeader(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => DsxConstants.Header;
        /// <summary>
        /// Index 0 to 4 map to Begin, Header, Properties, End and HeaderEnd; any other index
        /// throws, matching SlotCount of 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0:
                    return slot.Fill(Begin);
                case 1:
                    return slot.Fill(Header);
                case 2:
                    return Properties.Fill(ref slot);
                case 3:
                    return slot.Fill(End);
                case 4:
                    return slot.Fill(HeaderEnd);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        /// <summary>
        /// Created on first use and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DsxHeader, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Only the properties can differ in a copy; a null argument keeps the current Properties,
        /// and all four keywords come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DsxHeader Copy(Sequence<DsxProperty> properties = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var node = DsxEmit.Instance.CreateHeader(Begin, Header, properties == null ? Properties : properties, End, HeaderEnd);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Rebuilds the node from ctx.Apply of every member, so keywords can be replaced here,
        /// unlike in Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return DsxEmit.Instance.CreateHeader(ctx.Apply(Begin), ctx.Apply(Header), ctx.Apply(Properties), ctx.Apply(End), ctx.Apply(HeaderEnd));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<DsxHeader, Builder> {
            protected override DsxHeader CreateErrorNode(ref LocationInfo location) => new DsxHeader(ref location);
            protected override DsxHeader CreateErrorNode(Sequence<PlainAtom> text) => new DsxHeader(text);
            public override Builder CreateBuilder(DsxHeader node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DsxHeader> {
            public override long Key => uniqueKey;
            /// <summary>
            /// The order of writes here must stay identical to the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(DsxHeader node, SerializerContext ctx) {
                ctx.Write(node.Begin);
                ctx.Write(node.Header);
                node.Properties.Serialize(ctx);
                ctx.Write(node.End);
                ctx.Write(node.HeaderEnd);
            }
            /// <summary>
            /// Reads keyword, keyword, properties, keyword, keyword, matching the write order.
            /// </summary>
            protected override DsxHeader CreateObject(SerializerContext ctx) {
                return new DsxHeader((DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), Sequence<DsxProperty>.Read(ctx), (DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DsxHeader> {
            Sequence<DsxProperty> properties;
            SequenceBuilder<DsxProperty> propertiesBuilder;
            public Builder(DsxHeader origin = null)
                : base(origin) {
                if(origin != null) {
                    properties = origin.Properties;
                }
            }
            public override int TypeId => DsxConstants.Header;
            /// <summary>
            /// The first access wraps the current properties; edits made through it are used by
            /// BuildImpl unless the Properties setter later discards it.
            /// </summary>
            public SequenceBuilder<DsxProperty> PropertiesBuilder => propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder(properties));
            public Sequence<DsxProperty> Properties {
                get => properties;
                // Clearing the SequenceBuilder ensures the value assigned here is the one built,
                // not one from an earlier PropertiesBuilder.
                set {
                    properties = value;
                    SetModified();
                    propertiesBuilder = null;
                }
            }
            /// <summary>
            /// With an origin the node is copied and the copy is tracked; without one,
            /// DsxEmit.Header builds it with the builder's Comments, and an ArgumentNullException
            /// becomes a missing-member exception.
            /// </summary>
            protected override DsxHeader BuildImpl() {
                if(Origin != null) {
                    return Origin.Copy(propertiesBuilder?.Build() ?? properties, CopyTrackerToken);
                }
                try {
                    return DsxEmit.Instance.Header(propertiesBuilder?.Build() ?? properties, Comments);
                }
                catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
