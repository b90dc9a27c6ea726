/*
 * Models a SelectedLogProvider node of the Dtsx AST whose only member is an optional InstanceID
 * attribute. ReadFrom builds it from an XElement through DtsxEmit. WriteTo writes an element named
 * by NodeName, carrying the attribute when present and with no content. The single member is slot
 * 0 and keeps the same place in serialization, Copy and Replace. The nested Builder edits it and
 * yields a new node through Copy or DtsxEmit.
 */
using System;
using System.Xml.Linq;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using SnowflakeConvert = Snowflake.SnowConvert;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// AST Node to represent the nodes of type SelectedLogProvider
    /// </summary>
    public class DtsxSelectedLogProvider : DtsxCompound
    { 

        /// <summary>
        /// Represents the DtsxSelectedLogProvider's InstanceID member.
        /// </summary>
        public readonly  Option<DtsxLiteral> InstanceID;
        /// <summary>
        /// String representing the AST node name
        /// </summary>

        public const string NodeName = "SelectedLogProvider";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static DtsxSelectedLogProvider.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as this node type's serialization key.
        /// </summary>
        private const long uniqueKey = 639276723910348647L;///<summary>
        /// Read the AST from an XML
        /// </summary>
        public static DtsxSelectedLogProvider ReadFrom(XElement element)
        {
            // A missing attribute yields null through the null-conditional, so the node is created
            // without an InstanceID. The element's text and child elements are not read.
            var instanceID = element.Attribute("InstanceID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            return 
            DtsxEmit.Instance.SelectedLogProvider(
                 instanceID );
            
        }

        /// <summary>
        /// Writes the AST node into XML.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            WriteStartNode(writer);
            // The attribute is written while the start tag is still open, before WriteEndElement.
            // With no InstanceID the output is a bare element.
            InstanceID.IfSome(attr => writer.WriteAttributeString("InstanceID", attr.Value.AsString()));
            WriteEndNode(writer);
        }

        private void WriteStartNode(XmlWriter writer)
        {
            writer.WriteStartElement(NodeName);
        }

        private void WriteEndNode(XmlWriter writer)
        {
            writer.WriteEndElement();
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
           // No member is required, so validationResult stays null and the method returns true
           // without throwing.
           string validationResult = null;
           if (!(validationResult is null)) throw new ArgumentNullException(validationResult, "DtsxSelectedLogProvider must not contain null members.");
           return true;
        }

        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxSelectedLogProvider(Option<DtsxLiteral> instanceID) : this(instanceID, 0) { }
        /// <summary>
        /// Location-carrying form, chained to the constructor that passes isError as false, so the
        /// node keeps its source location.
        /// </summary>
        internal DtsxSelectedLogProvider(Option<DtsxLiteral> instanceID, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, instanceID) { }

        /// <summary>
        /// The trailing int only tells this overload apart; the serializer uses it to rebuild
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected  DtsxSelectedLogProvider(Option<DtsxLiteral> instanceID, int  __filler)
            : base(0)
        {
           this.InstanceID = instanceID;
        }

        [ExcludeFromCodeCoverage]
        protected  DtsxSelectedLogProvider(ref LocationInfo locationInfo, Option<DtsxLiteral> instanceID)
            : base(ref locationInfo, false)
        {
           this.InstanceID = instanceID;
        }

        /// <summary>
        /// Error-node constructors leave InstanceID unset. The LocationInfo-only form passes
        /// isError as true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxSelectedLogProvider(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DtsxSelectedLogProvider(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DtsxSelectedLogProvider(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected  DtsxSelectedLogProvider(PlainAtom node) :base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.SelectedLogProvider;
            }
        }

        /// <summary>
        /// The only valid index is 0, matching SlotCount's 1. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return InstanceID.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxSelectedLogProvider, DtsxSelectedLogProvider.Builder> Factory { get { return factory ?? (factory = new DtsxSelectedLogProvider.NodeFactory()); } }

        /// <summary>
        /// Passing null (the default) keeps this node's InstanceID. An explicit Option without a
        /// value clears it, because the nullable wrapper tells "not given" apart from "empty".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public  DtsxSelectedLogProvider Copy(Option<DtsxLiteral>? instanceID = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
           var __result = DtsxEmit.Instance.CreateSelectedLogProvider(instanceID.HasValue ? instanceID.Value : this.InstanceID);
           TrackCopy(__result, trackerTokenSource);
           return __result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
           // Builds a new node from the replaced member and leaves this node's readonly field as
           // it is.
           return DtsxEmit.Instance.CreateSelectedLogProvider(ctx.Apply(InstanceID));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxSelectedLogProvider, DtsxSelectedLogProvider.Builder>
        {
            /// <summary>
            /// Error nodes come from the constructors that pass a location or raw text to the base
            /// and set no member.
            /// </summary>
            protected override DtsxSelectedLogProvider CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxSelectedLogProvider(ref location);
            }

            protected override DtsxSelectedLogProvider CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxSelectedLogProvider(text);
            }

            public override DtsxSelectedLogProvider.Builder CreateBuilder(DtsxSelectedLogProvider node)
            {
                return new DtsxSelectedLogProvider.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxSelectedLogProvider>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(DtsxSelectedLogProvider node, SerializerContext ctx)
            {
                // Must stay in step with CreateObject, which reads exactly one Option back.
                node.InstanceID.Serialize(ctx);
            }

            protected override DtsxSelectedLogProvider CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor to rebuild the node from the single Option read from
                // the stream.
                return new DtsxSelectedLogProvider(Option<DtsxLiteral>.Read(ctx),0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxSelectedLogProvider>
        {
            /// <summary>
            /// Seeds the builder from an existing node, copying InstanceID only when it has a
            /// value.
            /// </summary>
            public Builder(DtsxSelectedLogProvider origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    if(origin.InstanceID.HasValue) { this.instanceID.Value = origin.InstanceID.Value; }; 
                }
            }

            public override int TypeId
            {
                get { return DtsxConstants.SelectedLogProvider; }
            }

            Member<DtsxLiteral> instanceID;

            public DtsxLiteral InstanceID
            {
                get
                {
                    return this.instanceID.Value;
                }
                set 
                {   
                    // No null check is made here, unlike a required member's setter.
                    this.instanceID.SetValue(value, this);
                }
            }

            public TBuilder GetInstanceIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.instanceID);
            }

            public void SetInstanceIDBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                instanceID.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetInstanceIDSlot()
            {
                // The ref-returning lambda lets the proxy reach the builder's own field, so writes
                // through it change this builder.
                return CreateMemberProxy(this, (Builder builder) => ref builder.instanceID);
            }

            protected override DtsxSelectedLogProvider BuildImpl()
            {
                if (!(this.Origin is null))
                {
                    // Wrapping in Option.New gives Copy a non-null argument, so the builder's
                    // value always replaces the origin's. A child builder set through
                    // SetInstanceIDBuilder takes precedence over a plain Value.
                    return this.Origin.Copy(
                        Option.New(this.instanceID.Builder?.Build() ?? this.instanceID.Value),
                        this.CopyTrackerToken);
                }
                // Without an origin, any ArgumentNullException raised while constructing the node
                // is converted into the builder's missing-member exception.
                try 
                {
                    return DtsxEmit.Instance.SelectedLogProvider(this.instanceID.Builder?.Build() ?? this.instanceID.Value);
                }
                catch(ArgumentNullException e) 
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
