/*
 * Represents one SAP program-flow entry in the InfPc AST as an immutable node. The node holds
 * seven literal attributes and two optional children, a SAP function instance and a SAP code
 * block. ReadFrom turns an XML element into such a node through the InfPcEmit factory, and WriteTo
 * writes it back as XML attributes and child elements. The public constructors require all seven
 * literals to be non-null, while the protected ones assign fields unchecked for deserialization
 * and error nodes. GetSlot, Replace, the nested Serializer and the Builder all treat the members
 * in one fixed order, seven literals then the two options, so adding or moving a member means
 * changing each of them together.
 */
using System;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Immutable: every member is readonly, so changes go through Copy, Replace or a Builder and
    /// always produce a new node.
    /// </summary>
    public class InfPcSapProgramFlowObject : InfPcCompound
    {
        /// <summary>
        /// Seven literal members. The validating constructors require each one to be non-null, but
        /// the error-node constructors used by NodeFactory leave them unassigned.
        /// </summary>
        public readonly InfPcLiteral RefSourceName;
        public readonly InfPcLiteral RefDbdName;
        public readonly InfPcLiteral RefSourceInstName;
        public readonly InfPcLiteral Type;
        public readonly InfPcLiteral JoinBitmap;
        public readonly InfPcLiteral Order;
        public readonly InfPcLiteral DsqInstName;
        /// <summary>
        /// Optional children. An empty Option means the element had no such child, and WriteTo then
        /// emits nothing for it.
        /// </summary>
        public readonly Option<InfPcSapFunctionInstance> SapFunctionInstance;
        public readonly Option<InfPcSapCodeBlock> SapCodeBlock;
        public const string NodeName = "SapProgramFlowObject";
        /// <summary>
        /// Backing field for the Factory property. It is filled on the first read of that property,
        /// and new hides the base class member of the same name.
        /// </summary>
        new static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723730964282L;

        /// <summary>
        /// Expects the reader positioned on the element's start. It reads every attribute and then
        /// the child content, and leaves the reader after the end tag, or after the element itself
        /// when it is self-closing.
        /// </summary>
        public static InfPcSapProgramFlowObject ReadFrom(XmlReader reader) {
            InfPcLiteral refSourceName = null;
            InfPcLiteral refDbdName = null;
            InfPcLiteral refSourceInstName = null;
            InfPcLiteral type = null;
            InfPcLiteral joinBitmap = null;
            InfPcLiteral order = null;
            InfPcLiteral dsqInstName = null;
            InfPcSapFunctionInstance sapFunctionInstance;
            InfPcSapCodeBlock sapCodeBlock;
            // Each attribute becomes a literal through LiteralFromString. Attributes absent from
            // the element stay null and are passed on as null to the emit call below.
            for(int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                // Names are matched case-sensitively in upper case. Any name outside the seven
                // known ones aborts the read with InvalidOperationException, so this set must
                // cover every attribute WriteTo emits for a round trip to work.
                switch(reader.Name) {
                    case "REFSOURCENAME":
                        refSourceName = value;
                        break;
                    case "REFDBDNAME":
                        refDbdName = value;
                        break;
                    case "REFSOURCEINSTNAME":
                        refSourceInstName = value;
                        break;
                    case "TYPE":
                        type = value;
                        break;
                    case "JOINBITMAP":
                        joinBitmap = value;
                        break;
                    case "ORDER":
                        order = value;
                        break;
                    case "DSQINSTNAME":
                        dsqInstName = value;
                        break;
                    default: throw new InvalidOperationException($"Unexpected attribute {reader.Name}");
                }
            }
            // MoveToElement brings the reader back from the last attribute to the element node,
            // where IsEmptyElement and ReadStartElement need it to be.
            reader.MoveToElement();
            if(reader.IsEmptyElement) 
            {
                // A self-closing element has no end tag, so a single Read moves past it and both
                // children are passed as null.
                reader.Read();
                return InfPcEmit.Instance.SapProgramFlowObject(refSourceName, refDbdName, refSourceInstName, type, joinBitmap, order, dsqInstName, null, null);
            }
            // Consumes the start tag so the loop below sees the content nodes.
            reader.ReadStartElement();
            sapFunctionInstance = null;
            sapCodeBlock = null;
            // Runs until the element's own end tag. Child elements go to their own ReadFrom, and
            // other nodes such as whitespace or text are stepped over by the Read at the bottom.
            while(reader.NodeType != XmlNodeType.EndElement)
            {
                if(reader.NodeType == XmlNodeType.Element)
                {
                    switch(reader.Name)
                    {
                        // continue skips the Read below, so each child ReadFrom must itself leave
                        // the reader past the child element. If the same child appears twice, the
                        // later one replaces the earlier.
                        case "SAPFUNCTIONINSTANCE":
                            sapFunctionInstance = InfPcSapFunctionInstance.ReadFrom(reader);
                            continue;
                        case "SAPCODEBLOCK":
                            sapCodeBlock = InfPcSapCodeBlock.ReadFrom(reader);
                            continue;
                        default:
                            // Skip moves past an unknown element together with its whole subtree,
                            // so unrecognised children are dropped without error, unlike unknown
                            // attributes.
                            reader.Skip();
                            continue;
                    }
                }
                reader.Read();
            }
            // Consumes this element's end tag, leaving the reader on the following node.
            reader.ReadEndElement();
            return InfPcEmit.Instance.SapProgramFlowObject(refSourceName, refDbdName, refSourceInstName, type, joinBitmap, order, dsqInstName, sapFunctionInstance, sapCodeBlock);
        }

        /// <summary>
        /// Writes the node as an SAPPROGRAMFLOWOBJECT element using the same attribute names
        /// ReadFrom accepts, followed by the children, so the output can be read back.
        /// </summary>
        public override void WriteTo(XmlWriter writer){
            writer.WriteStartElement("SAPPROGRAMFLOWOBJECT");
            // RefSourceName, RefDbdName, RefSourceInstName and Order are written only when they
            // are set.
            if(this.RefSourceName != null) {
                writer.WriteAttributeString("REFSOURCENAME", this.RefSourceName.Value.AsString());
            }
            if(this.RefDbdName != null) {
                writer.WriteAttributeString("REFDBDNAME", this.RefDbdName.Value.AsString());
            }
            if(this.RefSourceInstName != null) {
                writer.WriteAttributeString("REFSOURCEINSTNAME", this.RefSourceInstName.Value.AsString());
            }
            // TYPE, JOINBITMAP and DSQINSTNAME are dereferenced without a check, so these three
            // members must be non-null whenever WriteTo is called.
            writer.WriteAttributeString("TYPE", this.Type.Value.AsString());
            writer.WriteAttributeString("JOINBITMAP", this.JoinBitmap.Value.AsString());
            if(this.Order != null) {
                writer.WriteAttributeString("ORDER", this.Order.Value.AsString());
            }
            writer.WriteAttributeString("DSQINSTNAME", this.DsqInstName.Value.AsString());
            // IfSome calls the writer only when the Option holds a child. ReadFrom accepts the two
            // children in either order, so this order is not required for reading back.
            this.SapFunctionInstance.IfSome(instance => instance.WriteTo(writer));
            this.SapCodeBlock.IfSome(block => block.WriteTo(writer));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Validating constructor. MemberValidation runs inside the this(...) initializer because
        /// no statement can run before a chained constructor. It returns true or throws, so the
        /// conditional always passes refSourceName through unchanged. The trailing 0 only selects
        /// the unchecked protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSapProgramFlowObject(
              InfPcLiteral refSourceName
            , InfPcLiteral refDbdName
            , InfPcLiteral refSourceInstName
            , InfPcLiteral type
            , InfPcLiteral joinBitmap
            , InfPcLiteral order
            , InfPcLiteral dsqInstName
            , Option<InfPcSapFunctionInstance> sapFunctionInstance
            , Option<InfPcSapCodeBlock> sapCodeBlock 
         )
            : this(
                  MemberValidation(refSourceName, refDbdName, refSourceInstName, type, joinBitmap, order, dsqInstName)
                ? refSourceName : null
                , refDbdName
                , refSourceInstName
                , type
                , joinBitmap
                , order
                , dsqInstName
                , sapFunctionInstance
                , sapCodeBlock
                , 0)
        {
        }

        /// <summary>
        /// Checks the literals in declaration order and throws ArgumentNullException naming the
        /// first null one. For example, with Type and Order both null, the exception names Type.
        /// The method never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation (
              InfPcLiteral refSourceName
            , InfPcLiteral refDbdName
            , InfPcLiteral refSourceInstName
            , InfPcLiteral type
            , InfPcLiteral joinBitmap
            , InfPcLiteral order
            , InfPcLiteral dsqInstName
        ) {
            var parameter =
                  refSourceName == null ? "RefSourceName"
                : refDbdName == null ? "RefDbdName"
                : refSourceInstName == null ? "RefSourceInstName"
                : type == null ? "Type"
                : joinBitmap == null ? "JoinBitmap"
                : order == null ? "Order"
                : dsqInstName == null ? "DsqInstName"
                : null;
            if (parameter != null)
                throw new ArgumentNullException(parameter, "InfPcSapProgramFlowObject must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns every member without checks. __filler exists only to give this overload a
        /// signature distinct from the validating one. The Serializer builds through it, so
        /// deserialized nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapProgramFlowObject(
              InfPcLiteral refSourceName
            , InfPcLiteral refDbdName
            , InfPcLiteral refSourceInstName
            , InfPcLiteral type
            , InfPcLiteral joinBitmap
            , InfPcLiteral order
            , InfPcLiteral dsqInstName
            , Option<InfPcSapFunctionInstance> sapFunctionInstance
            , Option<InfPcSapCodeBlock> sapCodeBlock
            , int __filler)
            : base(0)
        {
            this.RefSourceName = refSourceName;
            this.RefDbdName = refDbdName;
            this.RefSourceInstName = refSourceInstName;
            this.Type = type;
            this.JoinBitmap = joinBitmap;
            this.Order = order;
            this.DsqInstName = dsqInstName;
            this.SapFunctionInstance = sapFunctionInstance;
            this.SapCodeBlock = sapCodeBlock;
        }

        /// <summary>
        /// Validates exactly as the constructor above, but also takes a location and chains to the
        /// location-taking protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSapProgramFlowObject(
              InfPcLiteral refSourceName
            , InfPcLiteral refDbdName
            , InfPcLiteral refSourceInstName
            , InfPcLiteral type
            , InfPcLiteral joinBitmap
            , InfPcLiteral order
            , InfPcLiteral dsqInstName
            , Option<InfPcSapFunctionInstance> sapFunctionInstance
            , Option<InfPcSapCodeBlock> sapCodeBlock 
            , ref LocationInfo locationInfo
         )
            : this(
                  ref locationInfo
                , MemberValidation(refSourceName, refDbdName, refSourceInstName, type, joinBitmap, order, dsqInstName)
                ? refSourceName : null
                , refDbdName
                , refSourceInstName
                , type
                , joinBitmap
                , order
                , dsqInstName
                , sapFunctionInstance
                , sapCodeBlock)
        {
        }

        /// <summary>
        /// Unchecked assignment of all members together with a location. Passes false as isError to
        /// the base, unlike the error-node constructor further down, which passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapProgramFlowObject(
              ref LocationInfo locationInfo
            , InfPcLiteral refSourceName
            , InfPcLiteral refDbdName
            , InfPcLiteral refSourceInstName
            , InfPcLiteral type
            , InfPcLiteral joinBitmap
            , InfPcLiteral order
            , InfPcLiteral dsqInstName
            , Option<InfPcSapFunctionInstance> sapFunctionInstance
            , Option<InfPcSapCodeBlock> sapCodeBlock
            )
            : base(ref locationInfo, false)
        {
            this.RefSourceName = refSourceName;
            this.RefDbdName = refDbdName;
            this.RefSourceInstName = refSourceInstName;
            this.Type = type;
            this.JoinBitmap = joinBitmap;
            this.Order = order;
            this.DsqInstName = dsqInstName;
            this.SapFunctionInstance = sapFunctionInstance;
            this.SapCodeBlock = sapCodeBlock;
        }

        /// <summary>
        /// Assigns no member, so the literals stay null and the options stay default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapProgramFlowObject( ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, as used by NodeFactory. No member is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSapProgramFlowObject(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location, as used by NodeFactory. Passes true for isError and
        /// assigns no member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSapProgramFlowObject(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Built from a single atom. No member is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapProgramFlowObject(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Same constant as Builder.TypeId, so a node and its builder report the same type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return InfPcConstants.SapProgramFlowObject; } }

        /// <summary>
        /// Maps slot indexes 0 to 8 onto the members in the same order used by the Serializer and
        /// Replace. The two options fill the slot through their own Fill, and any index outside 0
        /// to 8 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.RefSourceName);
                case 1: return slot.Fill(this.RefDbdName);
                case 2: return slot.Fill(this.RefSourceInstName);
                case 3: return slot.Fill(this.Type);
                case 4: return slot.Fill(this.JoinBitmap);
                case 5: return slot.Fill(this.Order);
                case 6: return slot.Fill(this.DsqInstName);
                case 7: return this.SapFunctionInstance.Fill(ref slot);
                case 8: return this.SapCodeBlock.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles: seven literals plus two options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { 
            get { 
                return 9;
            } 
        }

        /// <summary>
        /// Created lazily and cached in the static field, so later reads return the same factory
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        new public static Factory<InfPcSapProgramFlowObject, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Returns a new node with the given replacements. A null literal argument keeps this
        /// node's value, so Copy cannot clear a literal. For the options, a null nullable keeps the
        /// current child, while any supplied Option, even an empty one, replaces it. For example,
        /// passing an empty Option for sapCodeBlock yields a copy with no code block.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcSapProgramFlowObject Copy(
              InfPcLiteral refSourceName = null
            , InfPcLiteral refDbdName = null
            , InfPcLiteral refSourceInstName = null
            , InfPcLiteral type = null
            , InfPcLiteral joinBitmap = null
            , InfPcLiteral order = null
            , InfPcLiteral dsqInstName = null
            , Option<InfPcSapFunctionInstance>? sapFunctionInstance = default(Option<InfPcSapFunctionInstance>?)
            , Option<InfPcSapCodeBlock>? sapCodeBlock = default(Option<InfPcSapCodeBlock>?)
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var instance = InfPcEmit.Instance.CreateSapProgramFlowObject(
                  refSourceName ?? this.RefSourceName
                , refDbdName ?? this.RefDbdName
                , refSourceInstName ?? this.RefSourceInstName
                , type ?? this.Type
                , joinBitmap ?? this.JoinBitmap
                , order ?? this.Order
                , dsqInstName ?? this.DsqInstName
                , sapFunctionInstance != null ? sapFunctionInstance.Value : this.SapFunctionInstance
                , sapCodeBlock != null ? sapCodeBlock.Value : this.SapCodeBlock
                );
            // Links the new node to this one through the tracker token source before returning it.
            TrackCopy(instance,trackerTokenSource);
            return instance;
        }

        /// <summary>
        /// Builds a new node with ctx.Apply run on every member in slot order, leaving this node
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfPcEmit.Instance.CreateSapProgramFlowObject(
                  ctx.Apply(this.RefSourceName)
                , ctx.Apply(this.RefDbdName)
                , ctx.Apply(this.RefSourceInstName)
                , ctx.Apply(this.Type)
                , ctx.Apply(this.JoinBitmap)
                , ctx.Apply(this.Order)
                , ctx.Apply(this.DsqInstName)
                , ctx.Apply(this.SapFunctionInstance)
                , ctx.Apply(this.SapCodeBlock)
                );
        }

        /// <summary>
        /// Factory behind the Factory property. It makes error nodes through the unvalidated
        /// constructors and makes Builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<InfPcSapProgramFlowObject, Builder> {
            protected override InfPcSapProgramFlowObject CreateErrorNode(ref LocationInfo location)
            { return new InfPcSapProgramFlowObject(ref location); }

            protected override InfPcSapProgramFlowObject CreateErrorNode(Sequence<PlainAtom> text)
            { return new InfPcSapProgramFlowObject(text); }

            public override Builder CreateBuilder(InfPcSapProgramFlowObject node) {
                return new Builder(node);
            }
        }        
        
              
        /// <summary>
        /// Exported as an ISerializerDelegate through MEF composition, so it can be discovered
        /// without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfPcSapProgramFlowObject>{
            public override long Key { get { return InfPcSapProgramFlowObject.uniqueKey; } }

            /// <summary>
            /// Writes the seven literals and then the two options. CreateObject reads them back in
            /// exactly this order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(InfPcSapProgramFlowObject node, SerializerContext ctx) {
                ctx.Write(node.RefSourceName);
                ctx.Write(node.RefDbdName);
                ctx.Write(node.RefSourceInstName);
                ctx.Write(node.Type);
                ctx.Write(node.JoinBitmap);
                ctx.Write(node.Order);
                ctx.Write(node.DsqInstName);
                node.SapFunctionInstance.Serialize(ctx);
                node.SapCodeBlock.Serialize(ctx);
            }

            /// <summary>
            /// Reads in WriteChildren order and builds through the unchecked protected constructor,
            /// so deserialized literals are not null-checked. The cast through object throws
            /// InvalidCastException if ctx.Read yields something other than an InfPcLiteral.
            /// </summary>
            protected override InfPcSapProgramFlowObject CreateObject(SerializerContext ctx){
                return new InfPcSapProgramFlowObject(
                      (InfPcLiteral)(object)ctx.Read()
                    , (InfPcLiteral)(object)ctx.Read()
                    , (InfPcLiteral)(object)ctx.Read()
                    , (InfPcLiteral)(object)ctx.Read()
                    , (InfPcLiteral)(object)ctx.Read()
                    , (InfPcLiteral)(object)ctx.Read()
                    , (InfPcLiteral)(object)ctx.Read()
                    , Option<InfPcSapFunctionInstance>.Read(ctx)
                    , Option<InfPcSapCodeBlock>.Read(ctx)
                    , 0);
            }
        }
        
              
        /// <summary>
        /// Mutable counterpart of the node. Each member can hold a plain value or a nested builder,
        /// and BuildImpl assembles the final node from them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<InfPcSapProgramFlowObject>
        {
            
            /// <summary>
            /// One member slot per node member, each filled through the value properties or the
            /// Set...Builder methods.
            /// </summary>
            BaseBuilder.Member<InfPcLiteral> refSourceName;
            
            BaseBuilder.Member<InfPcLiteral> refDbdName;
            
            BaseBuilder.Member<InfPcLiteral> refSourceInstName;
            
            BaseBuilder.Member<InfPcLiteral> type;
            
            BaseBuilder.Member<InfPcLiteral> joinBitmap;
            
            BaseBuilder.Member<InfPcLiteral> order;
            
            BaseBuilder.Member<InfPcLiteral> dsqInstName;
            BaseBuilder.Member<InfPcSapFunctionInstance> sapFunctionInstance;
            BaseBuilder.Member<InfPcSapCodeBlock> sapCodeBlock;


            /// <summary>
            /// Seeds the members from origin. The options are copied only when they hold a child,
            /// so an empty option leaves that member unset.
            /// </summary>
            public Builder(InfPcSapProgramFlowObject origin = null): base(origin) {
                if(origin != null) {
                    this.refSourceName.Value = origin.RefSourceName;
                    this.refDbdName.Value = origin.RefDbdName;
                    this.refSourceInstName.Value = origin.RefSourceInstName;
                    this.type.Value = origin.Type;
                    this.joinBitmap.Value = origin.JoinBitmap;
                    this.order.Value = origin.Order;
                    this.dsqInstName.Value = origin.DsqInstName;
                    if(origin.SapFunctionInstance.HasValue) {
                        this.sapFunctionInstance.Value = origin.SapFunctionInstance.Value;
                    }
                    if(origin.SapCodeBlock.HasValue) {
                        this.sapCodeBlock.Value = origin.SapCodeBlock.Value;
                    }
                }
            }

            public override int TypeId { 
                get{ 
                    return InfPcConstants.SapProgramFlowObject;
                }
            }

            /// <summary>
            /// The setter rejects null with ArgumentNullException, so a literal cannot be cleared
            /// through a property. The same rule holds for the other six literal properties.
            /// </summary>
            public InfPcLiteral RefSourceName {
                get { return this.refSourceName.Value; }
                set { 
                    this.refSourceName.SetValue(value ?? throw new ArgumentNullException("value", "RefSourceName value can't be null."), this);
                }
            }
            /// <summary>
            /// Passes this member's field by ref to the base GetBuilder, so the nested builder is
            /// tied to this member in place.
            /// </summary>
            public TBuilder GetRefSourceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
                return GetBuilder(factory, ref this.refSourceName);
            }

            /// <summary>
            /// Stores a nested builder in this member, with this builder passed as owner.
            /// </summary>
            public void SetRefSourceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { 
                this.refSourceName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes this
            /// builder's own member rather than a copy.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetRefSourceNameSlot() {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.refSourceName);
            }

            public InfPcLiteral RefDbdName {
                get { return this.refDbdName.Value; }
                set { 
                    this.refDbdName.SetValue(value ?? throw new ArgumentNullException("value", "RefDbdName value can't be null."), this);
                }
            }
            public TBuilder GetRefDbdNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
                return GetBuilder(factory, ref this.refDbdName);
            }

            public void SetRefDbdNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { 
                this.refDbdName.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetRefDbdNameSlot() {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.refDbdName);
            }

            public InfPcLiteral RefSourceInstName {
                get { return this.refSourceInstName.Value; }
                set { 
                    this.refSourceInstName.SetValue(value ?? throw new ArgumentNullException("value", "RefSourceInstName value can't be null."), this);
                }
            }
            public TBuilder GetRefSourceInstNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
                return GetBuilder(factory, ref this.refSourceInstName);
            }

            public void SetRefSourceInstNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { 
                this.refSourceInstName.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetRefSourceInstNameSlot() {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.refSourceInstName);
            }

            public InfPcLiteral Type {
                get { return this.type.Value; }
                set { 
                    this.type.SetValue(value ?? throw new ArgumentNullException("value", "Type value can't be null."), this);
                }
            }
            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
                return GetBuilder(factory, ref this.type);
            }

            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { 
                this.type.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetTypeSlot() {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.type);
            }

            public InfPcLiteral JoinBitmap {
                get { return this.joinBitmap.Value; }
                set { 
                    this.joinBitmap.SetValue(value ?? throw new ArgumentNullException("value", "JoinBitmap value can't be null."), this);
                }
            }
            public TBuilder GetJoinBitmapBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
                return GetBuilder(factory, ref this.joinBitmap);
            }

            public void SetJoinBitmapBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { 
                this.joinBitmap.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetJoinBitmapSlot() {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.joinBitmap);
            }

            public InfPcLiteral Order {
                get { return this.order.Value; }
                set { 
                    this.order.SetValue(value ?? throw new ArgumentNullException("value", "Order value can't be null."), this);
                }
            }
            public TBuilder GetOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
                return GetBuilder(factory, ref this.order);
            }

            public void SetOrderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { 
                this.order.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetOrderSlot() {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.order);
            }

            public InfPcLiteral DsqInstName {
                get { return this.dsqInstName.Value; }
                set { 
                    this.dsqInstName.SetValue(value ?? throw new ArgumentNullException("value", "DsqInstName value can't be null."), this);
                }
            }
            public TBuilder GetDsqInstNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
                return GetBuilder(factory, ref this.dsqInstName);
            }

            public void SetDsqInstNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { 
                this.dsqInstName.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetDsqInstNameSlot() {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.dsqInstName);
            }

            /// <summary>
            /// Unlike the literal setters, this one accepts null, which gives a node without a
            /// function instance.
            /// </summary>
            public InfPcSapFunctionInstance SapFunctionInstance {
                get { return this.sapFunctionInstance.Value;}
                set { this.sapFunctionInstance.SetValue(value, this); }
            }
            public TBuilder GetSapFunctionInstanceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcSapFunctionInstance where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.sapFunctionInstance);
            }

            /// <summary>
            /// Shortcut that gets a typed builder using InfPcSapFunctionInstance.Factory.
            /// </summary>
            public InfPcSapFunctionInstance.Builder GetSapFunctionInstanceBuilder(){
                return GetSapFunctionInstanceBuilder<InfPcSapFunctionInstance, InfPcSapFunctionInstance.Builder>(InfPcSapFunctionInstance.Factory);
            }

            public void SetSapFunctionInstanceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcSapFunctionInstance {
                this.sapFunctionInstance.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcSapFunctionInstance> GetSapFunctionInstanceSlot() {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.sapFunctionInstance);
            }

            /// <summary>
            /// Also accepts null, which gives a node without a code block.
            /// </summary>
            public InfPcSapCodeBlock SapCodeBlock {
                get { return this.sapCodeBlock.Value;}
                set { this.sapCodeBlock.SetValue(value, this); }
            }
            public TBuilder GetSapCodeBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcSapCodeBlock where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.sapCodeBlock);
            }

            public void SetSapCodeBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcSapCodeBlock {
                this.sapCodeBlock.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcSapCodeBlock> GetSapCodeBlockSlot() {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.sapCodeBlock);
            }

            /// <summary>
            /// With an origin, builds through Origin.Copy. There, any literal for which GetValue
            /// yields null keeps the origin's value, and the result is linked through
            /// CopyTrackerToken.
            /// </summary>
            protected override InfPcSapProgramFlowObject BuildImpl(){
                if(this.Origin != null) {
                    // For each child, a nested builder, if one is set, is built and takes
                    // precedence over the stored value. The result is wrapped with Option.New.
                    return this.Origin.Copy(
                          this.refSourceName.GetValue()
                        , this.refDbdName.GetValue()
                        , this.refSourceInstName.GetValue()
                        , this.type.GetValue()
                        , this.joinBitmap.GetValue()
                        , this.order.GetValue()
                        , this.dsqInstName.GetValue()
                        , Option.New(this.sapFunctionInstance.Builder?.Build() ?? this.sapFunctionInstance.Value)
                        , Option.New(this.sapCodeBlock.Builder?.Build() ?? this.sapCodeBlock.Value)
                        , this.CopyTrackerToken);
                }
                // Without an origin, a fresh node is emitted from the current values. Any
                // ArgumentNullException the emit call raises is rethrown as the exception that
                // GetMissingMemberException makes from it.
                try{
                	return InfPcEmit.Instance.SapProgramFlowObject(
                          this.refSourceName.GetValue()
                        , this.refDbdName.GetValue()
                        , this.refSourceInstName.GetValue()
                        , this.type.GetValue()
                        , this.joinBitmap.GetValue()
                        , this.order.GetValue()
                        , this.dsqInstName.GetValue()
                        , this.sapFunctionInstance.Builder?.Build() ?? this.sapFunctionInstance.Value
                        , this.sapCodeBlock.Builder?.Build() ?? this.sapCodeBlock.Value
                        );
                }catch(ArgumentNullException e){
                	throw GetMissingMemberException(e);
                }
            }
        }
    }
}
