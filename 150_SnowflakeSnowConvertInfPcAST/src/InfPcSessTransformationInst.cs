/*
 * Models one session transformation instance element as an immutable syntax-tree node and moves it
 * between XML, a binary serialized form and editable builders. ReadFrom turns the element's
 * attributes into literals and its child elements into five typed lists, then hands them to
 * InfPcEmit to create the node; WriteTo writes the same shape back out. The internal constructors
 * null-check the required members and then chain to protected constructors that only assign
 * fields. GetSlot, the Serializer, the Builder, Copy and Replace all walk the same twelve members
 * in one fixed order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Three literals are required and must be non-null, four literals are optional and held as
    /// Option values, and five child lists are required but may be empty.
    /// </summary>
    public class InfPcSessTransformationInst : InfPcCompound
    {
        public readonly InfPcLiteral SInstanceName;
        public readonly InfPcLiteral TransformationName;
        public readonly InfPcLiteral TransformationType;
        /// <summary>
        /// An Option here is empty when the XML element had no such attribute, and WriteTo then
        /// leaves that attribute out.
        /// </summary>
        public readonly Option<InfPcLiteral> PartitionType;
        public readonly Option<InfPcLiteral> IsRepartitionPoint;
        public readonly Option<InfPcLiteral> Stage;
        public readonly Option<InfPcLiteral> Pipeline;
        /// <summary>
        /// Children are stored by kind, not in document order, so the relative order between
        /// different kinds of child elements is not kept.
        /// </summary>
        public readonly Sequence<InfPcSessTransformationGroup> SessTransformationGroups;
        public readonly Sequence<InfPcPartition> Partitions;
        public readonly Sequence<InfPcHashKey> HashKeys;
        public readonly Sequence<InfPcFlatFile> FlatFiles;
        public readonly Sequence<InfPcAttribute> Attributes;

        public const string NodeName = "SessTransformationInst";
        /// <summary>
        /// Expects the reader to be on the element's start tag, and leaves it just past the
        /// element's end, or past the self-closing tag if the element is empty.
        /// </summary>
        public static InfPcSessTransformationInst ReadFrom(XmlReader reader)
        {
            // Attributes that never appear stay null; for the three required ones, ReadFrom itself
            // makes no check.
            InfPcLiteral? sInstanceName = null;
            InfPcLiteral? transformationName = null;
            InfPcLiteral? transformationType = null;
            InfPcLiteral? partitionType = null;
            InfPcLiteral? isRepartitionPoint = null;
            InfPcLiteral? stage = null;
            InfPcLiteral? pipeline = null;

            // Each attribute is read by index, so every attribute on the element is visited
            // exactly once.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // The value is turned into a literal before the name is checked, so an unknown
                // attribute still goes through LiteralFromString before the default case throws.
                var literal = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "SINSTANCENAME": sInstanceName = literal; break;
                    case "TRANSFORMATIONNAME": transformationName = literal; break;
                    case "TRANSFORMATIONTYPE": transformationType = literal; break;
                    case "PARTITIONTYPE": partitionType = literal; break;
                    case "ISREPARTITIONPOINT": isRepartitionPoint = literal; break;
                    case "STAGE": stage = literal; break;
                    case "PIPELINE": pipeline = literal; break;
                    // Attribute names are matched exactly and in upper case, so a name in any
                    // other case fails here.
                    default: throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Moves the reader back from the last attribute to the element node, so that
            // IsEmptyElement and Read below act on the element and not on an attribute.
            reader.MoveToElement();

            var sessTransformationGroups = new System.Collections.Generic.List<InfPcSessTransformationGroup>();
            var partitions = new System.Collections.Generic.List<InfPcPartition>();
            var hashKeys = new System.Collections.Generic.List<InfPcHashKey>();
            var flatFiles = new System.Collections.Generic.List<InfPcFlatFile>();
            var attributes = new System.Collections.Generic.List<InfPcAttribute>();
            // A self-closing element has no content and no separate end tag, so it takes the short
            // branch that does a single Read.
            if (!reader.IsEmptyElement) {
                // Steps past the start tag onto the first content node.
                reader.Read();
                // The loop relies on each child ReadFrom consuming its whole element, including
                // the end tag; otherwise the reader would not advance and the loop would never
                // reach the parent's EndElement.
                while (reader.NodeType != XmlNodeType.EndElement) {
                    if (reader.NodeType == XmlNodeType.Element) {
                        switch (reader.Name) {
                            // Child elements of the same kind keep their document order within
                            // their own list. For example, PARTITION, ATTRIBUTE, PARTITION gives
                            // two partitions and one attribute.
                            case "SESSTRANSFORMATIONGROUP": sessTransformationGroups.Add(InfPcSessTransformationGroup.ReadFrom(reader)); break;
                            case "PARTITION": partitions.Add(InfPcPartition.ReadFrom(reader)); break;
                            case "HASHKEY": hashKeys.Add(InfPcHashKey.ReadFrom(reader)); break;
                            case "FLATFILE": flatFiles.Add(InfPcFlatFile.ReadFrom(reader)); break;
                            case "ATTRIBUTE": attributes.Add(InfPcAttribute.ReadFrom(reader)); break;
                            // Any child element outside the five known names stops parsing with an
                            // exception, rather than being skipped.
                            default: throw new InvalidOperationException("Unexpected element " + reader.Name);
                        }
                    } else {
                        // Whitespace, comments, text and other non-element nodes are stepped over
                        // one at a time.
                        reader.Read();
                    }
                }
                // Consumes the parent's closing tag, so the caller's reader is left on whatever
                // follows.
                reader.ReadEndElement();
            } else {
                // Moves past the self-closing tag so both branches leave the reader in the same
                // place.
                reader.Read();
            }
            // Optional attributes that were never seen become Option.Empty, and a found literal is
            // passed in their place. The null-forgiving marks on the required literals only
            // silence compiler warnings and do not add a check.
            return InfPcEmit.Instance.CreateSessTransformationInst(sInstanceName!, transformationName!, transformationType!, partitionType != null ? partitionType : Option<InfPcLiteral>.Empty, isRepartitionPoint != null ? isRepartitionPoint : Option<InfPcLiteral>.Empty, stage != null ? stage : Option<InfPcLiteral>.Empty, pipeline != null ? pipeline : Option<InfPcLiteral>.Empty, sessTransformationGroups.ToArray(), partitions.ToArray(), hashKeys.ToArray(), flatFiles.ToArray(), attributes.ToArray());
        }
        public override void WriteTo(XmlWriter writer)
        {
            // Writes the element name in upper case, which matches what ReadFrom's caller is
            // expected to find.
            writer.WriteStartElement("SESSTRANSFORMATIONINST");
            // All attributes must be written before any child element, because XmlWriter cannot
            // add attributes once content has started; that is why the child loops come after this
            // block.
            writer.WriteAttributeString("SINSTANCENAME", SInstanceName.Value.AsString());
            writer.WriteAttributeString("TRANSFORMATIONNAME", TransformationName.Value.AsString());
            writer.WriteAttributeString("TRANSFORMATIONTYPE", TransformationType.Value.AsString());
            // Empty options write nothing, so a node read from XML without the attribute
            // round-trips without gaining it.
            PartitionType.IfSome(pt => writer.WriteAttributeString("PARTITIONTYPE", pt.Value.AsString()));
            IsRepartitionPoint.IfSome(irp => writer.WriteAttributeString("ISREPARTITIONPOINT", irp.Value.AsString()));
            Stage.IfSome(s => writer.WriteAttributeString("STAGE", s.Value.AsString()));
            Pipeline.IfSome(p => writer.WriteAttributeString("PIPELINE", p.Value.AsString()));
            // Children are written grouped by kind in a fixed order. For example, input PARTITION,
            // ATTRIBUTE, PARTITION comes back as PARTITION, PARTITION, ATTRIBUTE.
            foreach (InfPcSessTransformationGroup sessTransformationGroup in SessTransformationGroups) { sessTransformationGroup.WriteTo(writer); }
            foreach (InfPcPartition partition in Partitions) { partition.WriteTo(writer); }
            foreach (InfPcHashKey hashKey in HashKeys) { hashKey.WriteTo(writer); }
            foreach (InfPcFlatFile flatFile in FlatFiles) { flatFile.WriteTo(writer); }
            foreach (InfPcAttribute attribute in Attributes) { attribute.WriteTo(writer); }
            // Closes the element; XmlWriter writes it as self-closing when no children were
            // written.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Validates before assigning. Because a chained constructor call allows no statements
        /// before it, MemberValidation runs inside the argument list; it either throws or returns
        /// true, so sInstanceName is always the value passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSessTransformationInst(
            InfPcLiteral sInstanceName,
            InfPcLiteral transformationName,
            InfPcLiteral transformationType,
            Option<InfPcLiteral> partitionType,
            Option<InfPcLiteral> isRepartitionPoint,
            Option<InfPcLiteral> stage,
            Option<InfPcLiteral> pipeline,
            Sequence<InfPcSessTransformationGroup> sessTransformationGroups,
            Sequence<InfPcPartition> partitions,
            Sequence<InfPcHashKey> hashKeys,
            Sequence<InfPcFlatFile> flatFiles,
            Sequence<InfPcAttribute> attributes
            )
            : this(
                MemberValidation(sInstanceName, transformationName, transformationType, sessTransformationGroups, partitions, hashKeys, flatFiles, attributes) ? sInstanceName : null,
                transformationName,
                transformationType,
                partitionType,
                isRepartitionPoint,
                stage,
                pipeline,
                sessTransformationGroups,
                partitions,
                hashKeys,
                flatFiles,
                attributes,
                0
            )
        {
        }

        /// <summary>
        /// Checks only the required literals and the five sequences; the four Option members are
        /// not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            InfPcLiteral? sInstanceName,
            InfPcLiteral? transformationName,
            InfPcLiteral? transformationType,
            Sequence<InfPcSessTransformationGroup>? sessTransformationGroups,
            Sequence<InfPcPartition>? partitions,
            Sequence<InfPcHashKey>? hashKeys,
            Sequence<InfPcFlatFile>? flatFiles,
            Sequence<InfPcAttribute>? attributes
            )
        {
            // The checks run in a fixed order, and only the first null member is reported. For
            // example, if both transformationName and partitions are null, the exception names
            // TransformationName.
            var messageFormat = (
                sInstanceName is null ? "SInstanceName" :
                transformationName is null ? "TransformationName" :
                transformationType is null ? "TransformationType" :
                sessTransformationGroups is null ? "SessTransformationGroups" :
                partitions is null ? "Partitions" :
                hashKeys is null ? "HashKeys" :
                flatFiles is null ? "FlatFiles" :
                attributes is null ? "Attributes" :
                null
            );
            // The name found above is used as the exception's parameter name, with a fixed
            // message.
            if (messageFormat is not null) { throw new ArgumentNullException(messageFormat, "InfPcSessTransformationInst must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Assigns fields with no validation. The extra Int32 parameter only gives this constructor
        /// a signature distinct from the internal validating one, which otherwise has the same
        /// parameter list; callers pass 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSessTransformationInst(
            InfPcLiteral sInstanceName,
            InfPcLiteral transformationName,
            InfPcLiteral transformationType,
            Option<InfPcLiteral> partitionType,
            Option<InfPcLiteral> isRepartitionPoint,
            Option<InfPcLiteral> stage,
            Option<InfPcLiteral> pipeline,
            Sequence<InfPcSessTransformationGroup> sessTransformationGroups,
            Sequence<InfPcPartition> partitions,
            Sequence<InfPcHashKey> hashKeys,
            Sequence<InfPcFlatFile> flatFiles,
            Sequence<InfPcAttribute> attributes,
            Int32 __filler
        ) : base(0)
        {
            SInstanceName = sInstanceName;
            TransformationName = transformationName;
            TransformationType = transformationType;
            PartitionType = partitionType;
            IsRepartitionPoint = isRepartitionPoint;
            Stage = stage;
            Pipeline = pipeline;
            SessTransformationGroups = sessTransformationGroups;
            Partitions = partitions;
            HashKeys = hashKeys;
            FlatFiles = flatFiles;
            Attributes = attributes;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it also carries source-location
        /// information to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSessTransformationInst(
            InfPcLiteral sInstanceName,
            InfPcLiteral transformationName,
            InfPcLiteral transformationType,
            Option<InfPcLiteral> partitionType,
            Option<InfPcLiteral> isRepartitionPoint,
            Option<InfPcLiteral> stage,
            Option<InfPcLiteral> pipeline,
            Sequence<InfPcSessTransformationGroup> sessTransformationGroups,
            Sequence<InfPcPartition> partitions,
            Sequence<InfPcHashKey> hashKeys,
            Sequence<InfPcFlatFile> flatFiles,
            Sequence<InfPcAttribute> attributes,
            ref LocationInfo locationInfo
            )
            : this(
                ref locationInfo,
                MemberValidation(sInstanceName, transformationName, transformationType, sessTransformationGroups, partitions, hashKeys, flatFiles, attributes) ? sInstanceName : null,
                transformationName,
                transformationType,
                partitionType,
                isRepartitionPoint,
                stage,
                pipeline,
                sessTransformationGroups,
                partitions,
                hashKeys,
                flatFiles,
                attributes
            )
        {
        }

        /// <summary>
        /// Assigns fields with no checks; location info goes to the base, and the false argument
        /// marks the node as not an error node, matching the isError parameter in the constructor
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSessTransformationInst(
            ref LocationInfo locationInfo,
            InfPcLiteral sInstanceName,
            InfPcLiteral transformationName,
            InfPcLiteral transformationType,
            Option<InfPcLiteral> partitionType,
            Option<InfPcLiteral> isRepartitionPoint,
            Option<InfPcLiteral> stage,
            Option<InfPcLiteral> pipeline,
            Sequence<InfPcSessTransformationGroup> sessTransformationGroups,
            Sequence<InfPcPartition> partitions,
            Sequence<InfPcHashKey> hashKeys,
            Sequence<InfPcFlatFile> flatFiles,
            Sequence<InfPcAttribute> attributes
        ) : base(ref locationInfo, false)
        {
            SInstanceName = sInstanceName;
            TransformationName = transformationName;
            TransformationType = transformationType;
            PartitionType = partitionType;
            IsRepartitionPoint = isRepartitionPoint;
            Stage = stage;
            Pipeline = pipeline;
            SessTransformationGroups = sessTransformationGroups;
            Partitions = partitions;
            HashKeys = hashKeys;
            FlatFiles = flatFiles;
            Attributes = attributes;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves; no members are assigned, so all
        /// fields keep their default null or empty values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSessTransformationInst(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text atoms. The factory uses it to create an error node when the
        /// input could not be parsed into members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSessTransformationInst(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at a location, passing true as the error flag; member fields stay
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSessTransformationInst(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single raw atom; as with the other error-style constructors, no member fields
        /// are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSessTransformationInst(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Identifies this node kind to the base class; the Builder's TypeId returns the same
        /// constant so that builder and node agree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType => InfPcConstants.SessTransformationInst;

        /// <summary>
        /// Exposes the members to generic tree walkers by index. The index order must match
        /// SlotCount, and adding a member means updating this switch, SlotCount, the Serializer,
        /// the Builder, Copy and Replace together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(SInstanceName);
                case 1: return slot.Fill(TransformationName);
                case 2: return slot.Fill(TransformationType);
                // Option and Sequence members fill the slot themselves, which lets an empty option
                // or list report its own shape instead of a plain node.
                case 3: return PartitionType.Fill(ref slot);
                case 4: return IsRepartitionPoint.Fill(ref slot);
                case 5: return Stage.Fill(ref slot);
                case 6: return Pipeline.Fill(ref slot);
                case 7: return SessTransformationGroups.Fill(ref slot);
                case 8: return Partitions.Fill(ref slot);
                case 9: return HashKeys.Fill(ref slot);
                case 10: return FlatFiles.Fill(ref slot);
                case 11: return Attributes.Fill(ref slot);
                // Any index outside 0 to 11 throws an ArgumentException, so callers must stay
                // below SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot, which is twelve.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 12;

        /// <summary>
        /// Connects this node type to the generic factory machinery: it creates error nodes for
        /// failed parses, and builders for editing existing nodes.
        /// </summary>
        private class NodeFactory : Factory<InfPcSessTransformationInst, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override InfPcSessTransformationInst CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcSessTransformationInst(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override InfPcSessTransformationInst CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcSessTransformationInst(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(InfPcSessTransformationInst node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        public static Factory<InfPcSessTransformationInst, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// The Export attribute lets composition discover this serializer as an
        /// ISerializerDelegate, without registering it by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcSessTransformationInst>
        {
            /// <summary>
            /// Reports the constant declared below as this node type's serializer key.
            /// </summary>
            public override Int64 Key => InfPcSessTransformationInst.uniqueKey;

            /// <summary>
            /// The write order (three literals, four options, five sequences) must match
            /// CreateObject's read order exactly, since the reads are positional.
            /// </summary>
            protected override void WriteChildren(InfPcSessTransformationInst node, SerializerContext ctx)
            {
                ctx.Write(node.SInstanceName);
                ctx.Write(node.TransformationName);
                ctx.Write(node.TransformationType);
                node.PartitionType.Serialize(ctx);
                node.IsRepartitionPoint.Serialize(ctx);
                node.Stage.Serialize(ctx);
                node.Pipeline.Serialize(ctx);
                node.SessTransformationGroups.Serialize(ctx);
                node.Partitions.Serialize(ctx);
                node.HashKeys.Serialize(ctx);
                node.FlatFiles.Serialize(ctx);
                node.Attributes.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members in the same order they were written and calls the filler
            /// constructor, so deserialized nodes are assigned directly and skip MemberValidation.
            /// </summary>
            protected override InfPcSessTransformationInst CreateObject(SerializerContext ctx)
            {
                return new InfPcSessTransformationInst(
                    (InfPcLiteral)ctx.Read(),
                    (InfPcLiteral)ctx.Read(),
                    (InfPcLiteral)ctx.Read(),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Sequence<InfPcSessTransformationGroup>.Read(ctx),
                    Sequence<InfPcPartition>.Read(ctx),
                    Sequence<InfPcHashKey>.Read(ctx),
                    Sequence<InfPcFlatFile>.Read(ctx),
                    Sequence<InfPcAttribute>.Read(ctx),
                    0
                );
            }
        }

        private const Int64 uniqueKey = 639276723730864617L;

        /// <summary>
        /// A mutable working copy of a node: each literal member holds either a value or a nested
        /// builder, and each list holds either a sequence or a lazily created sequence builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcSessTransformationInst>
        {
            /// <summary>
            /// Member fields can hold a plain value or a child builder; BuildImpl prefers the child
            /// builder's output when one is set.
            /// </summary>
            private Member<InfPcLiteral> sInstanceName;
            private Member<InfPcLiteral> transformationName;
            private Member<InfPcLiteral> transformationType;
            private Member<InfPcLiteral> partitionType;
            private Member<InfPcLiteral> isRepartitionPoint;
            private Member<InfPcLiteral> stage;
            private Member<InfPcLiteral> pipeline;
            /// <summary>
            /// Each list is stored both as a sequence and as an optional sequence builder. Once the
            /// builder exists, it takes over from the stored sequence at build time.
            /// </summary>
            private Sequence<InfPcSessTransformationGroup> sessTransformationGroups;
            private SequenceBuilder<InfPcSessTransformationGroup> sessTransformationGroupsBuilder;
            private Sequence<InfPcPartition> partitions;
            private SequenceBuilder<InfPcPartition> partitionsBuilder;
            private Sequence<InfPcHashKey> hashKeys;
            private SequenceBuilder<InfPcHashKey> hashKeysBuilder;
            private Sequence<InfPcFlatFile> flatFiles;
            private SequenceBuilder<InfPcFlatFile> flatFilesBuilder;
            private Sequence<InfPcAttribute> attributes;
            private SequenceBuilder<InfPcAttribute> attributesBuilder;

            /// <summary>
            /// With an origin, it starts from that node's members. Optional members are copied only
            /// when present, so absent ones stay unset in the builder.
            /// </summary>
            public Builder(InfPcSessTransformationInst? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.sInstanceName.Value = origin.SInstanceName;
                    this.transformationName.Value = origin.TransformationName;
                    this.transformationType.Value = origin.TransformationType;
                    if (origin.PartitionType.HasValue) { this.partitionType.Value = origin.PartitionType.Value; }
                    if (origin.IsRepartitionPoint.HasValue) { this.isRepartitionPoint.Value = origin.IsRepartitionPoint.Value; }
                    if (origin.Stage.HasValue) { this.stage.Value = origin.Stage.Value; }
                    if (origin.Pipeline.HasValue) { this.pipeline.Value = origin.Pipeline.Value; }
                    this.sessTransformationGroups = origin.SessTransformationGroups;
                    this.partitions = origin.Partitions;
                    this.hashKeys = origin.HashKeys;
                    this.flatFiles = origin.FlatFiles;
                    this.attributes = origin.Attributes;
                }
            }

            public override Int32 TypeId => InfPcConstants.SessTransformationInst;

            public InfPcLiteral SInstanceName
            {
                get => sInstanceName.Value;
                // Required members reject null immediately, so a missing value shows up at the
                // assignment instead of later during the build.
                set => sInstanceName.SetValue(value ?? throw new ArgumentNullException("value", "SInstanceName value can't be null."), this);
            }
            public TBuilder GetSInstanceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref sInstanceName);
            public void SetSInstanceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => sInstanceName.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetSInstanceNameSlot() => CreateMemberProxy(this, static builder => ref builder.sInstanceName);
            public InfPcLiteral TransformationName
            {
                get => transformationName.Value;
                set => transformationName.SetValue(value ?? throw new ArgumentNullException("value", "TransformationName value can't be null."), this);
            }
            public TBuilder GetTransformationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref transformationName);
            public void SetTransformationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => transformationName.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetTransformationNameSlot() => CreateMemberProxy(this, static builder => ref builder.transformationName);
            public InfPcLiteral TransformationType
            {
                get => transformationType.Value;
                set => transformationType.SetValue(value ?? throw new ArgumentNullException("value", "TransformationType value can't be null."), this);
            }
            public TBuilder GetTransformationTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref transformationType);
            public void SetTransformationTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => transformationType.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetTransformationTypeSlot() => CreateMemberProxy(this, static builder => ref builder.transformationType);
            public InfPcLiteral PartitionType
            {
                get => partitionType.Value;
                // Optional members accept any value, null included, with no check.
                set => partitionType.SetValue(value, this);
            }
            public TBuilder GetPartitionTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref partitionType);
            public void SetPartitionTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => partitionType.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetPartitionTypeSlot() => CreateMemberProxy(this, static builder => ref builder.partitionType);
            public InfPcLiteral IsRepartitionPoint
            {
                get => isRepartitionPoint.Value;
                set => isRepartitionPoint.SetValue(value, this);
            }
            public TBuilder GetIsRepartitionPointBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref isRepartitionPoint);
            public void SetIsRepartitionPointBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => isRepartitionPoint.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetIsRepartitionPointSlot() => CreateMemberProxy(this, static builder => ref builder.isRepartitionPoint);
            public InfPcLiteral Stage
            {
                get => stage.Value;
                set => stage.SetValue(value, this);
            }
            public TBuilder GetStageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref stage);
            public void SetStageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => stage.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetStageSlot() => CreateMemberProxy(this, static builder => ref builder.stage);
            public InfPcLiteral Pipeline
            {
                get => pipeline.Value;
                set => pipeline.SetValue(value, this);
            }
            public TBuilder GetPipelineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref pipeline);
            public void SetPipelineBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => pipeline.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetPipelineSlot() => CreateMemberProxy(this, static builder => ref builder.pipeline);

            /// <summary>
            /// Created on first read from the current sequence. Later edits through this builder
            /// win over the stored sequence when building.
            /// </summary>
            public SequenceBuilder<InfPcSessTransformationGroup> SessTransformationGroupsBuilder
            {
                get => sessTransformationGroupsBuilder ??= CreateSequenceBuilder(sessTransformationGroups);
            }
            public Sequence<InfPcSessTransformationGroup> SessTransformationGroups
            {
                get => sessTransformationGroups;
                // Assigning a new sequence marks the builder as modified and drops any existing
                // sequence builder. Without that, edits made earlier through the old builder would
                // replace the new value at build time.
                set
                {
                    sessTransformationGroups = value;
                    SetModified();
                    sessTransformationGroupsBuilder = null;
                }
            }

            public SequenceBuilder<InfPcPartition> PartitionsBuilder
            {
                get => partitionsBuilder ??= CreateSequenceBuilder(partitions);
            }
            public Sequence<InfPcPartition> Partitions
            {
                get => partitions;
                set
                {
                    partitions = value;
                    SetModified();
                    partitionsBuilder = null;
                }
            }

            public SequenceBuilder<InfPcHashKey> HashKeysBuilder
            {
                get => hashKeysBuilder ??= CreateSequenceBuilder(hashKeys);
            }
            public Sequence<InfPcHashKey> HashKeys
            {
                get => hashKeys;
                set
                {
                    hashKeys = value;
                    SetModified();
                    hashKeysBuilder = null;
                }
            }

            public SequenceBuilder<InfPcFlatFile> FlatFilesBuilder
            {
                get => flatFilesBuilder ??= CreateSequenceBuilder(flatFiles);
            }
            public Sequence<InfPcFlatFile> FlatFiles
            {
                get => flatFiles;
                set
                {
                    flatFiles = value;
                    SetModified();
                    flatFilesBuilder = null;
                }
            }

            public SequenceBuilder<InfPcAttribute> AttributesBuilder
            {
                get => attributesBuilder ??= CreateSequenceBuilder(attributes);
            }
            public Sequence<InfPcAttribute> Attributes
            {
                get => attributes;
                set
                {
                    attributes = value;
                    SetModified();
                    attributesBuilder = null;
                }
            }

            /// <summary>
            /// Builds from the origin when there is one, so unchanged members and copy tracking
            /// carry over. Otherwise it creates a new node through InfPcEmit.
            /// </summary>
            protected override InfPcSessTransformationInst BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // Going through Copy records the new node as a copy of the origin, using
                    // CopyTrackerToken.
                    return this.Origin.Copy(
                        sInstanceName: this.sInstanceName.GetValue(),
                        transformationName: this.transformationName.GetValue(),
                        transformationType: this.transformationType.GetValue(),
                        partitionType: Option.New(this.partitionType.Builder is null ? this.partitionType.Value : this.partitionType.Builder.Build()),
                        isRepartitionPoint: Option.New(this.isRepartitionPoint.Builder is null ? this.isRepartitionPoint.Value : this.isRepartitionPoint.Builder.Build()),
                        stage: Option.New(this.stage.Builder is null ? this.stage.Value : this.stage.Builder.Build()),
                        pipeline: Option.New(this.pipeline.Builder is null ? this.pipeline.Value : this.pipeline.Builder.Build()),
                        sessTransformationGroups: this.sessTransformationGroupsBuilder?.Build() ?? this.sessTransformationGroups,
                        partitions: this.partitionsBuilder?.Build() ?? this.partitions,
                        hashKeys: this.hashKeysBuilder?.Build() ?? this.hashKeys,
                        flatFiles: this.flatFilesBuilder?.Build() ?? this.flatFiles,
                        attributes: this.attributesBuilder?.Build() ?? this.attributes,
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                // Without an origin, a required member that was never set arrives as null and
                // causes an ArgumentNullException during creation.
                try
                {
                    return InfPcEmit.Instance.SessTransformationInst(
                        sInstanceName: this.sInstanceName.GetValue(),
                        transformationName: this.transformationName.GetValue(),
                        transformationType: this.transformationType.GetValue(),
                        partitionType: this.partitionType.Builder is null ? this.partitionType.Value : this.partitionType.Builder.Build(),
                        isRepartitionPoint: this.isRepartitionPoint.Builder is null ? this.isRepartitionPoint.Value : this.isRepartitionPoint.Builder.Build(),
                        stage: this.stage.Builder is null ? this.stage.Value : this.stage.Builder.Build(),
                        pipeline: this.pipeline.Builder is null ? this.pipeline.Value : this.pipeline.Builder.Build(),
                        sessTransformationGroups: this.sessTransformationGroupsBuilder?.Build() ?? this.sessTransformationGroups,
                        partitions: this.partitionsBuilder?.Build() ?? this.partitions,
                        hashKeys: this.hashKeysBuilder?.Build() ?? this.hashKeys,
                        flatFiles: this.flatFilesBuilder?.Build() ?? this.flatFiles,
                        attributes: this.attributesBuilder?.Build() ?? this.attributes
                    );
                }
                catch (ArgumentNullException e)
                {
                    // Turns that null-argument failure into the base builder's missing-member
                    // exception, so callers get an error about the unset member.
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Every argument left null keeps this node's current value. To clear an optional member,
        /// pass an empty Option, not null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcSessTransformationInst Copy(
            InfPcLiteral? sInstanceName = null,
            InfPcLiteral? transformationName = null,
            InfPcLiteral? transformationType = null,
            Option<InfPcLiteral>? partitionType = null,
            Option<InfPcLiteral>? isRepartitionPoint = null,
            Option<InfPcLiteral>? stage = null,
            Option<InfPcLiteral>? pipeline = null,
            Sequence<InfPcSessTransformationGroup>? sessTransformationGroups = null,
            Sequence<InfPcPartition>? partitions = null,
            Sequence<InfPcHashKey>? hashKeys = null,
            Sequence<InfPcFlatFile>? flatFiles = null,
            Sequence<InfPcAttribute>? attributes = null,
            ICopyTrackerTokenSource? trackerTokenSource = null
            )
        {
            // The result is a new node built through InfPcEmit; this node is not changed.
            var copy = InfPcEmit.Instance.CreateSessTransformationInst(
                sInstanceName ?? SInstanceName,
                transformationName ?? TransformationName,
                transformationType ?? TransformationType,
                partitionType ?? PartitionType,
                isRepartitionPoint ?? IsRepartitionPoint,
                stage ?? Stage,
                pipeline ?? Pipeline,
                sessTransformationGroups ?? SessTransformationGroups,
                partitions ?? Partitions,
                hashKeys ?? HashKeys,
                flatFiles ?? FlatFiles,
                attributes ?? Attributes
            );
            // Links the copy back to this node through the given token source; it runs after
            // creation so the tracked object is the finished copy.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the replacer context's result for each member, taken in slot
        /// order, and always returns a newly created node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfPcEmit.Instance.CreateSessTransformationInst(
                ctx.Apply(SInstanceName),
                ctx.Apply(TransformationName),
                ctx.Apply(TransformationType),
                ctx.Apply(PartitionType),
                ctx.Apply(IsRepartitionPoint),
                ctx.Apply(Stage),
                ctx.Apply(Pipeline),
                ctx.Apply(SessTransformationGroups),
                ctx.Apply(Partitions),
                ctx.Apply(HashKeys),
                ctx.Apply(FlatFiles),
                ctx.Apply(Attributes)
            );
        }
    }
}
