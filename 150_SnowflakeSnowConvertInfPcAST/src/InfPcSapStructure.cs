/*
 * An immutable syntax-tree node for a structure element that has a NAME attribute and a list of
 * structure-field children. ReadFrom parses it from an XmlReader and passes the name literal and
 * field array to the shared emitter, and WriteTo writes the same shape back as XML. The
 * constructors reject null members, except the ones used by the serializer and for error nodes.
 * The Builder edits a copy of a node's children and rebuilds through Copy or the emitter. GetSlot,
 * Replace and the Serializer visit the two children in the same order: Name, then fields.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Xml;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.InfPc.AST
{
	public class InfPcSapStructure:InfPcCompound
	{
        // A child node. Never null.
        public readonly InfPcLiteral Name;
        // A child node. Never null.
        public readonly Sequence<InfPcSapStructureField> SapStructureFields;

        #region Fields
        public const string NodeName = "SapStructure";
        #endregion


        #region Parsing logic
        public static InfPcSapStructure ReadFrom(XmlReader reader)
        {
            // Temporary variables for parsing.
            InfPcLiteral name = null;
            // Each attribute value is turned into a literal before its name is checked, and any
            // attribute other than NAME throws. If NAME is absent, name stays null and is passed
            // on as null.
            for(int i = 0; i<reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var attrNode = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch(reader.Name)
                {
                    case "NAME":
                        name = attrNode;
                        break;
                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Moves back from the last attribute to the element itself, so that IsEmptyElement and
            // ReadStartElement test the element and not an attribute node.
            reader.MoveToElement();
            if(reader.IsEmptyElement)
            {
                // A self-closing element has no end tag, so one Read consumes it and the node gets
                // an empty field list.
                reader.Read();
                return InfPcEmit.Instance.SapStructure(name, new InfPcSapStructureField[]{});
            }
            else
            {
                reader.ReadStartElement();
                var sapStructureFieldsList = new List<InfPcSapStructureField>();
                // Loops until this element's own end tag. Text, whitespace and comment nodes are
                // stepped over one at a time, and unknown child elements are skipped with their
                // whole subtree.
                while(reader.NodeType != XmlNodeType.EndElement)
                {
                    if(reader.NodeType != XmlNodeType.Element)
                    {
                        reader.Read();
                        continue;
                    }
                    switch(reader.Name)
                    {
                        case "SAPSTRUCTUREFIELD":
                            {
                                // The child parser must leave the reader past its own element;
                                // otherwise this loop would see the same node again.
                                var child = InfPcSapStructureField.ReadFrom(reader);
                                sapStructureFieldsList.Add(child);
                                break;
                            }
                        default:
                            reader.Skip();
                            break;
                    }
                }
                // Consumes this element's end tag, so the caller's reader is positioned on
                // whatever follows it.
                reader.ReadEndElement();
                // The constructor should check for nulls.
                return InfPcEmit.Instance.SapStructure(name, sapStructureFieldsList.ToArray());
            }
        }
        #endregion Parsing logic

        #region Serialization logic
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("SAPSTRUCTURE");
            // Only the name is written as an attribute, and the fields follow as child elements in
            // sequence order.
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            foreach(var item in SapStructureFields)
            {
                item.WriteTo(writer);
            }
            writer.WriteEndElement();
        }
        #endregion Serialization logic

        #region Constructors

        /// <summary>
        /// Constructor for the derived type InfPcSapStructure.
        /// </summary>
        /// <param name = "name">Must not be null.</param>
        /// <param name = "sapStructureFields">Must not be null.</param>
        [ExcludeFromCodeCoverage]
        internal InfPcSapStructure(InfPcLiteral name, Sequence<InfPcSapStructureField> sapStructureFields)
            : this(MemberValidation((name), (sapStructureFields))
                    ? name
                    : null, sapStructureFields, 0)
        {
        }

        /// <summary>
        /// This constructor skips type validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapStructure(InfPcLiteral name, Sequence<InfPcSapStructureField> sapStructureFields, int __filler)
            : base(0)
        {
            // Reached after validation from the two-argument constructor, or directly from the
            // Serializer's CreateObject, where deserialized children are stored without a null
            // check. The int argument only tells this overload apart.
            this.Name = name;
            this.SapStructureFields = sapStructureFields;
        }

        /// <summary>
        /// Used inside constructor initializers, which cannot run statements. It either throws or
        /// returns true, so the ternary there always passes name through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name, Sequence<InfPcSapStructureField> sapStructureFields)
        {
            // Name is tested first, so if both members are null the exception names "Name".
            var _p = ((name == null) ? "Name" : ((sapStructureFields == null) ? "SapStructureFields" : null));
            if ((_p != null))
            {
                throw new ArgumentNullException(_p, "InfPcSapStructure must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Constructor for the derived type InfPcSapStructure.
        /// </summary>
        /// <param name = "name">Must not be null.</param>
        /// <param name = "sapStructureFields">Must not be null.</param>
        [ExcludeFromCodeCoverage]
        internal InfPcSapStructure(InfPcLiteral name, Sequence<InfPcSapStructureField> sapStructureFields, ref LocationInfo locationInfo)
            : this(
            ref locationInfo
            , MemberValidation((name), (sapStructureFields))
            ? name
            : null, sapStructureFields)
        {
        }

        /// <summary>
        /// Same as the unvalidated constructor above but with source location; false is passed as
        /// the base's error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapStructure(ref LocationInfo locationInfo, InfPcLiteral name, Sequence<InfPcSapStructureField> sapStructureFields)
            : base(ref locationInfo, false)
        {
            this.Name = name;
            this.SapStructureFields = sapStructureFields;
        }
        [ExcludeFromCodeCoverage]
        protected InfPcSapStructure(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
            {}

        /// <summary>
        /// Error node built from raw text atoms; Name and SapStructureFields are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSapStructure(Sequence<PlainAtom> text)
            :base(text)
        {
        }
        /// <summary>
        /// Builds an error node at a location: the error flag is true and both members stay null.
        /// NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSapStructure(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected InfPcSapStructure(PlainAtom node)
            : base(node)
        {
        }
        #endregion Constructors

        /// <summary>
        /// The same constant is returned by Builder.TypeId, which ties builders to this node type.
        /// </summary>
        protected override int AstType { [ExcludeFromCodeCoverage] get { return InfPcConstants.SapStructure; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Name and index 1 is the field sequence, matching SlotCount of 2. Any
            // other index throws.
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Name);
                case 1:
                    return this.SapStructureFields.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #region Factory & Builder
        /// <summary>
        /// Supplies error nodes, from a location or from raw text, and builders for this type
        /// through the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<InfPcSapStructure, Builder> 
        {
            protected override InfPcSapStructure CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcSapStructure(ref location);
            }
            protected override InfPcSapStructure CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcSapStructure(text);
            }
            public override Builder CreateBuilder(InfPcSapStructure node)
            {
                return new Builder(node);
            }
        }


        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcSapStructure, Builder> Factory
        {
            // Created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument means "keep this node's value", so Copy(name: lit) keeps the same field
        /// sequence and cannot set a member to null. The result is registered through TrackCopy
        /// with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcSapStructure Copy(InfPcLiteral name = null, Sequence<InfPcSapStructureField> sapStructureFields = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = InfPcEmit.Instance.CreateSapStructure(
                name ?? this.Name, 
                sapStructureFields ?? this.SapStructureFields);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after the replacer context is applied to it,
            // keeping the Name-then-fields order.
            return InfPcEmit.Instance.CreateSapStructure(
                ctx.Apply(this.Name), 
                ctx.Apply(this.SapStructureFields));
        }
        #endregion Factory & Builder

        #region Serialization
        /// <summary>
        /// Exported as an ISerializerDelegate so it can be found through MEF composition. Key
        /// identifies this node type among the serializers.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer:CompoundSerializer<InfPcSapStructure>
        {
            public override long Key { [ExcludeFromCodeCoverage] get { return uniqueKey; } }
            /// <summary>
            /// Writes Name and then the fields. CreateObject reads them back in the same order, so
            /// the two must change together.
            /// </summary>
            protected override void WriteChildren(InfPcSapStructure node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.SapStructureFields.Serialize(ctx);
            }
            protected override InfPcSapStructure CreateObject(SerializerContext ctx)
            {
                return new InfPcSapStructure(((InfPcLiteral)ctx.Read())
                , Sequence<InfPcSapStructureField>.Read(ctx)
                , 0);
            }
        }
        #endregion

        #region Serialization Unique Key
        /// <summary>
        /// Returned as the serializer's Key. It has to stay distinct from other serializers' keys
        /// and unchanged while data written with it is still read.
        /// </summary>
        const long uniqueKey = 639276723730965989L;
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcSapStructure>
        {
            /// <summary>
            /// With an origin, the builder starts from that node's children. Without one, both
            /// members begin unset.
            /// </summary>
            public Builder(InfPcSapStructure origin = null)
                : base(origin)
            {
                if ((origin != null))
                {
                    this.name.Value = origin.Name;
                    this.sapStructureFields = origin.SapStructureFields;
                }
            }

            public override int TypeId { [ExcludeFromCodeCoverage] get { return InfPcConstants.SapStructure; } }

            private Member<InfPcLiteral> name;

            public InfPcLiteral Name
            {
                [ExcludeFromCodeCoverage]
                get { return this.name.Value; }
                [ExcludeFromCodeCoverage]
                set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.name);
            }

            [ExcludeFromCodeCoverage]
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
               where TNode : InfPcLiteral
            {
                this.name.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                // The ref accessor delegate is cached in a static field on first use and shared by
                // all builders.
                return CreateMemberProxy(this, getNameSlotImplGenerated ?? (getNameSlotImplGenerated = getNameSlotImpl));
            }

            private static MemberAccessor<InfPcLiteral, Builder> getNameSlotImplGenerated;
            private static MemberAccessor<InfPcLiteral, Builder> getNameSlotImpl = builder => ref builder.name;

            private SequenceBuilder<InfPcSapStructureField> sapStructureFieldsBuilder;

            public SequenceBuilder<InfPcSapStructureField> SapStructureFieldsBuilder
            {
                [ExcludeFromCodeCoverage]
                get {return this.sapStructureFieldsBuilder ?? (this.sapStructureFieldsBuilder = CreateSequenceBuilder(sapStructureFields)); }
            }


            private Sequence<InfPcSapStructureField> sapStructureFields;

            public Sequence<InfPcSapStructureField> SapStructureFields
            {
                [ExcludeFromCodeCoverage]
                get { return this.sapStructureFields; }
                [ExcludeFromCodeCoverage]
                set { this.sapStructureFields = value; SetModified(); this.sapStructureFieldsBuilder = null; }
            }

            [ExcludeFromCodeCoverage]
            protected override InfPcSapStructure BuildImpl()
            {
                // With an origin, the builder goes through Copy, so a member the builder gives as
                // null falls back to the origin's value and the copy is tracked with this
                // builder's token.
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(
                        this.name.GetValue()
                        , this.sapStructureFieldsBuilder?.Build() ?? this.sapStructureFields
                        , this.CopyTrackerToken);
                }
                // Without an origin, a missing member surfaces as an ArgumentNullException while
                // the node is created. It is turned into the builder's missing-member exception.
                try
                {
                    return InfPcEmit.Instance.SapStructure(
                        this.name.GetValue()
                        , this.sapStructureFieldsBuilder?.Build() ?? this.sapStructureFields);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
