/*
 * Represents one connector element as an immutable tree node holding six literal members, three
 * for the "from" side and three for the "to" side. ReadFrom turns the element's attributes into
 * literals and hands them to InfPcEmit, and WriteTo emits them back as attributes of a CONNECTOR
 * element. The public constructors check that no member is null before the protected ones store
 * the fields. GetSlot and SlotCount expose the six members by index in one fixed order, which
 * Replace, the Serializer and the Builder all follow. Copy, Replace and Builder produce changed
 * nodes rather than mutating this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.InfPc;
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcConnector : InfPcCompound
    {
        /// <summary>
        /// Filled from the FROMINSTANCE attribute in ReadFrom and written back under the same name;
        /// it is slot 0 and is never null after public construction.
        /// </summary>
        public readonly InfPcLiteral FromInstance;

        public readonly InfPcLiteral FromInstanceType;

        public readonly InfPcLiteral FromField;

        /// <summary>
        /// Filled from the TOINSTANCE attribute; slot 3. The remaining "to" fields follow the same
        /// pattern in slots 4 and 5.
        /// </summary>
        public readonly InfPcLiteral ToInstance;

        public readonly InfPcLiteral ToInstanceType;

        public readonly InfPcLiteral ToField;

        public const string NodeName = "Connector";

        /// <summary>
        /// Expects the reader on the connector element's start tag, and leaves it on the node after
        /// the element's end. An attribute that is absent leaves its local variable null, which is
        /// then passed unchanged to InfPcEmit.Instance.Connector.
        /// </summary>
        public static InfPcConnector ReadFrom(XmlReader reader)
        {
            InfPcLiteral fromInstance = null;
            InfPcLiteral fromInstanceType = null;
            InfPcLiteral fromField = null;
            InfPcLiteral toInstance = null;
            InfPcLiteral toInstanceType = null;
            InfPcLiteral toField = null;
            // Each attribute value is turned into a literal before its name is checked, so an
            // unknown name still costs one conversion before the throw.
            for (var i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                InfPcLiteral attr = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "FROMINSTANCE":
                        fromInstance = attr;
                        // Inside the switch, continue moves on to the next attribute of the for
                        // loop.
                        continue;
                    case "FROMINSTANCETYPE":
                        fromInstanceType = attr;
                        continue;
                    case "FROMFIELD":
                        fromField = attr;
                        continue;
                    case "TOINSTANCE":
                        toInstance = attr;
                        continue;
                    case "TOINSTANCETYPE":
                        toInstanceType = attr;
                        continue;
                    case "TOFIELD":
                        toField = attr;
                        continue;
                       
                    default:
                        // Any attribute outside the six known names rejects the whole element; for
                        // example, an extra NAME="x" throws "Unexpected attribute NAME".
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }

            // Brings the reader back from the last attribute to the element node, so that
            // IsEmptyElement is read from the element itself.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                // A self-closing element has no end tag, so a single Read moves past it and the
                // node is built at once.
                reader.Read();
                return InfPcEmit.Instance.Connector(fromInstance, fromInstanceType, fromField, toInstance, toInstanceType, toField);
            }
            reader.ReadStartElement();
            // Text, whitespace and comments inside the element are skipped one node at a time. A
            // child element throws, so a connector may hold no nested markup.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                    throw new InvalidOperationException("Unexpected element " + reader.Name);
                reader.Read();
            }
            // Consumes the matching end tag, so that both the empty and the non-empty paths leave
            // the reader in the same place.
            reader.ReadEndElement();
            return InfPcEmit.Instance.Connector(fromInstance, fromInstanceType, fromField, toInstance, toInstanceType, toField);
        }

        /// <summary>
        /// Writes the attributes in a fixed order, although ReadFrom accepts them in any order.
        /// Each member's value is rendered with AsString.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("CONNECTOR");
            writer.WriteAttributeString("FROMINSTANCE", FromInstance.Value.AsString());
            writer.WriteAttributeString("FROMINSTANCETYPE", FromInstanceType.Value.AsString());
            writer.WriteAttributeString("FROMFIELD", FromField.Value.AsString());
            writer.WriteAttributeString("TOINSTANCE", ToInstance.Value.AsString());
            writer.WriteAttributeString("TOINSTANCETYPE", ToInstanceType.Value.AsString());
            writer.WriteAttributeString("TOFIELD", ToField.Value.AsString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation runs inside the argument list, before the chained constructor stores
        /// anything. It either throws or returns true, so the conditional always passes
        /// fromInstance through. The trailing 0 picks the overload that takes __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcConnector(InfPcLiteral fromInstance, InfPcLiteral fromInstanceType, InfPcLiteral fromField, InfPcLiteral toInstance, InfPcLiteral toInstanceType, InfPcLiteral toField) : this((MemberValidation(fromInstance, fromInstanceType, fromField, toInstance, toInstanceType, toField)) ? fromInstance : null, fromInstanceType, fromField, toInstance, toInstanceType, toField, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(InfPcLiteral fromInstance, InfPcLiteral fromInstanceType, InfPcLiteral fromField, InfPcLiteral toInstance, InfPcLiteral toInstanceType, InfPcLiteral toField)
        {
            // Picks the first null member in declaration order. If both fromField and toField are
            // null, for example, the exception names FromField only.
            var nullMember = (fromInstance is null)
                ? nameof(FromInstance)
                : (fromInstanceType is null)
                    ? nameof(FromInstanceType)
                    : (fromField is null)
                        ? nameof(FromField)
                        : (toInstance is null)
                            ? nameof(ToInstance)
                            : (toInstanceType is null)
                                ? nameof(ToInstanceType)
                                : (toField is null)
                                    ? nameof(ToField)
                                    : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, nameof(InfPcConnector) + " must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the members without validation and calls base(0). The __filler parameter exists
        /// only to give this overload a distinct signature. Serializer.CreateObject uses it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcConnector(InfPcLiteral fromInstance, InfPcLiteral fromInstanceType, InfPcLiteral fromField, InfPcLiteral toInstance, InfPcLiteral toInstanceType, InfPcLiteral toField, int __filler) : base(0) { FromInstance = fromInstance; FromInstanceType = fromInstanceType; FromField = fromField; ToInstance = toInstance; ToInstanceType = toInstanceType; ToField = toField; }

        /// <summary>
        /// Same validation trick as the first internal constructor, but the result also carries the
        /// given location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcConnector(InfPcLiteral fromInstance, InfPcLiteral fromInstanceType, InfPcLiteral fromField, InfPcLiteral toInstance, InfPcLiteral toInstanceType, InfPcLiteral toField, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(fromInstance, fromInstanceType, fromField, toInstance, toInstanceType, toField)) ? fromInstance : null, fromInstanceType, fromField, toInstance, toInstanceType, toField) { }

        [ExcludeFromCodeCoverage]
        protected InfPcConnector(ref LocationInfo locationInfo, InfPcLiteral fromInstance, InfPcLiteral fromInstanceType, InfPcLiteral fromField, InfPcLiteral toInstance, InfPcLiteral toInstanceType, InfPcLiteral toField) : base(ref locationInfo, false) { FromInstance = fromInstance; FromInstanceType = fromInstanceType; FromField = fromField; ToInstance = toInstance; ToInstanceType = toInstanceType; ToField = toField; }

        /// <summary>
        /// Builds a node with no member values and an explicit error flag; the fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcConnector(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode; the six fields stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcConnector(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node tied to a location; it passes true as the error flag to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcConnector(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected InfPcConnector(PlainAtom node) : base(node) { }

        /// <summary>
        /// Type identifier shared with Builder.TypeId, so that nodes and builders of this kind
        /// match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.Connector;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes 0 to 5 follow the field order, matching SlotCount and the Serializer's
            // write order. Any other index throws ArgumentException.
            return index switch
            {
                0 => slot.Fill(FromInstance),
                1 => slot.Fill(FromInstanceType),
                2 => slot.Fill(FromField),
                3 => slot.Fill(ToInstance),
                4 => slot.Fill(ToInstanceType),
                5 => slot.Fill(ToField),
                _ => throw new ArgumentException("Index out of bounds")
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery through the
        /// error-node constructors and the Builder class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<InfPcConnector, InfPcConnector.Builder>
        {
            protected override InfPcConnector CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcConnector(ref location);
            }

            protected override InfPcConnector CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcConnector(text);
            }

            public override Builder CreateBuilder(InfPcConnector node)
            {
                return new InfPcConnector.Builder(node);
            }
        }

        /// <summary>
        /// Created on the first access to Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<InfPcConnector, InfPcConnector.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument means "keep this node's value", so Copy can replace members but never
        /// clear them. For example, Copy(toField: x) keeps the other five members and swaps only
        /// ToField. TrackCopy then records the new node against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcConnector Copy(InfPcLiteral fromInstance = null, InfPcLiteral fromInstanceType = null, InfPcLiteral fromField = null, InfPcLiteral toInstance = null, InfPcLiteral toInstanceType = null, InfPcLiteral toField = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = InfPcEmit.Instance.CreateConnector(fromInstance ?? FromInstance, fromInstanceType ?? FromInstanceType, fromField ?? FromField, toInstance ?? ToInstance, toInstanceType ?? ToInstanceType, toField ?? ToField);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each member in slot order and builds a fresh
            // connector from the results.
            return InfPcEmit.Instance.CreateConnector(ctx.Apply(FromInstance), ctx.Apply(FromInstanceType), ctx.Apply(FromField), ctx.Apply(ToInstance), ctx.Apply(ToInstanceType), ctx.Apply(ToField));
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// Key identifies which serializer handles a stored node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcConnector>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject. Swapping two lines
            /// would silently exchange members when data is read back.
            /// </summary>
            protected override void WriteChildren(InfPcConnector node, SerializerContext ctx)
            {
                ctx.Write(node.FromInstance);
                ctx.Write(node.FromInstanceType);
                ctx.Write(node.FromField);
                ctx.Write(node.ToInstance);
                ctx.Write(node.ToInstanceType);
                ctx.Write(node.ToField);
            }

            protected override InfPcConnector CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the six Read calls fill the parameters
                // in the order WriteChildren wrote them. The 0 selects the constructor that skips
                // null validation.
                return new InfPcConnector((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key; changing it would stop previously written data from matching
        /// this serializer.
        /// </summary>
        const long uniqueKey = 639276723730734201L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcConnector>
        {
            /// <summary>
            /// Seeds each member from the origin node, so that a builder made from an existing
            /// connector starts with all six values filled.
            /// </summary>
            public Builder(InfPcConnector origin = null) : base(origin)
            {
                if (origin != null)
                {
                    fromInstance.Value = origin.FromInstance;
                    fromInstanceType.Value = origin.FromInstanceType;
                    fromField.Value = origin.FromField;
                    toInstance.Value = origin.ToInstance;
                    toInstanceType.Value = origin.ToInstanceType;
                    toField.Value = origin.ToField;
                }
            }

            public override int TypeId => InfPcConstants.Connector;

            /// <summary>
            /// Holds either a finished literal or a nested builder for the FromInstance member. The
            /// other five members use the same pattern.
            /// </summary>
            Member<InfPcLiteral> fromInstance;

            public InfPcLiteral FromInstance
            {
                get => fromInstance.Value;
                // The setter rejects null. A member can only be left unset by never assigning it,
                // which BuildImpl then handles.
                set => fromInstance.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(FromInstance) + " value can't be null."), this);
            }

             /// <summary>
             /// Returns a builder for this member through the given factory. The member is passed
             /// by reference, so GetBuilder can record that builder in it.
             /// </summary>
             public TBuilder GetFromInstanceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref fromInstance);
            }

            /// <summary>
            /// Attaches a nested builder as this member's value source, in place of a finished
            /// literal.
            /// </summary>
            public void SetFromInstanceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                fromInstance.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetFromInstanceSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own member rather than a copy.
                return CreateMemberProxy(this, static builder => ref builder.fromInstance);
            }

            Member<InfPcLiteral> fromInstanceType;

            public InfPcLiteral FromInstanceType
            {
                get => fromInstanceType.Value;
                set => fromInstanceType.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(FromInstanceType) + " value can't be null."), this);
            }

             public TBuilder GetFromInstanceTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref fromInstanceType);
            }

            public void SetFromInstanceTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                fromInstanceType.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetFromInstanceTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.fromInstanceType);
            }

            Member<InfPcLiteral> fromField;

            public InfPcLiteral FromField
            {
                get => fromField.Value;
                set => fromField.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(FromField) + " value can't be null."), this);
            }

             public TBuilder GetFromFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref fromField);
            }

            public void SetFromFieldBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                fromField.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetFromFieldSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.fromField);
            }

            Member<InfPcLiteral> toInstance;

            public InfPcLiteral ToInstance
            {
                get => toInstance.Value;
                set => toInstance.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(ToInstance) + " value can't be null."), this);
            }

             public TBuilder GetToInstanceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref toInstance);
            }

            public void SetToInstanceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                toInstance.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetToInstanceSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.toInstance);
            }

            Member<InfPcLiteral> toInstanceType;

            public InfPcLiteral ToInstanceType
            {
                get => toInstanceType.Value;
                set => toInstanceType.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(ToInstanceType) + " value can't be null."), this);
            }

             public TBuilder GetToInstanceTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref toInstanceType);
            }

            public void SetToInstanceTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                toInstanceType.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetToInstanceTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.toInstanceType);
            }

            Member<InfPcLiteral> toField;

            public InfPcLiteral ToField
            {
                get => toField.Value;
                set => toField.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(ToField) + " value can't be null."), this);
            }

             public TBuilder GetToFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref toField);
            }

            public void SetToFieldBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                toField.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetToFieldSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.toField);
            }

            /// <summary>
            /// With an origin, Copy is used. Because Copy treats null as "keep", members whose
            /// GetValue returns null fall back to the origin's values, and CopyTrackerToken links
            /// the result to the origin.
            /// </summary>
            protected override InfPcConnector BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(fromInstance.GetValue(), fromInstanceType.GetValue(), fromField.GetValue(), toInstance.GetValue(), toInstanceType.GetValue(), toField.GetValue(), CopyTrackerToken);

                try
                {
                    // Without an origin, every member must be supplied. The ArgumentNullException
                    // raised for a missing one is turned into the exception that
                    // GetMissingMemberException builds from it.
                    return InfPcEmit.Instance.Connector(fromInstance.GetValue(), fromInstanceType.GetValue(), fromField.GetValue(), toInstance.GetValue(), toInstanceType.GetValue(), toField.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
