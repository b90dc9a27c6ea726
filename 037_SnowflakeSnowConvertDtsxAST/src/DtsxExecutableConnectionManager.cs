/*
 * Models a DTSX connection manager as an immutable syntax-tree node and converts it to and from
 * XML. ReadFrom reads Dts-namespaced attributes and child elements into literals and child nodes,
 * then builds the node through DtsxEmit; WriteTo writes it back out as a ConnectionManager
 * element. The eight members keep one fixed order across the slot interface, the binary
 * serializer, the constructors and the builder, so changing one of them means changing all four.
 * The nested Builder gives a mutable view of a node: BuildImpl either copies the origin node with
 * the edited values or creates a fresh node through DtsxEmit. The serializer is exported through
 * MEF as an ISerializerDelegate and is identified by a fixed key.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Dtsx.Tools;
using System.Xml;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Node type for one connection manager entry. Fields wrapped in Option come from optional XML
    /// attributes, while plain fields must be present and are null-checked by the builder setters.
    /// </summary>
    public class DtsxExecutableConnectionManager : DtsxCompound
    {
        /// <summary>
        /// Hides the base NodeName with this type's own name. WriteTo writes a ConnectionManager
        /// element, so this value is not the XML element name.
        /// </summary>
        public new const String NodeName = "ExecutableConnectionManager";
        public readonly Option<DtsxLiteral> Description;
        public readonly DtsxLiteral DTSID;
        public readonly DtsxLiteral CreationName;
        public readonly Option<DtsxLiteral> ObjectName;
        public readonly Option<DtsxLiteral> DelayValidation;
        public readonly Option<DtsxLiteral> RefId;
        /// <summary>
        /// Holds one entry per PropertyExpression child element, in document order. It is an empty
        /// sequence when the element has none.
        /// </summary>
        public readonly Sequence<DtsxPropertyExpression> PropertyExpressions;
        public readonly DtsxConnectionManagerObjectData ObjectData;
        /// <summary>
        /// Cached NodeFactory. It starts null and is created on the first read of the Factory
        /// property.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Key returned by Serializer.Key, used to match serialized data to this serializer.
        /// </summary>
        private const long uniqueKey = 639276723910251357L;

        /// <summary>
        /// Parses one XML element. Each attribute is looked up by its Dts-namespaced name, wrapped
        /// as a string literal, and passed to DtsxEmit.
        /// </summary>
        public static DtsxExecutableConnectionManager ReadFrom(XElement element)
        {
            // The null-conditional makes Description null when the attribute is absent.
            // ObjectName, DelayValidation and RefId are read the same way.
            var Description = element.Attribute(Utils.Dts + "Description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // DTSID and CreationName are read without the null-conditional, so they are treated as
            // attributes the element must carry.
            var DTSID = element.Attribute(Utils.Dts + "DTSID").Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var CreationName = element.Attribute(Utils.Dts + "CreationName").Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var ObjectName = element.Attribute(Utils.Dts + "ObjectName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var DelayValidation = element.Attribute(Utils.Dts + "DelayValidation")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // The XML attribute is spelled refId with a lower-case r. WriteTo uses the same
            // spelling.
            var RefId = element.Attribute(Utils.Dts + "refId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // ToArray evaluates the child elements at once, so the node never holds a lazy query
            // over the XElement.
            var PropertyExpressions = element.Elements(Utils.Dts + "PropertyExpression").Select(e => DtsxPropertyExpression.ReadFrom(e)).ToArray();
            // Only the first ObjectData child is read. The value is null when there is no such
            // child.
            var ObjectData = element.Element(Utils.Dts + "ObjectData")?.Let(e => DtsxConnectionManagerObjectData.ReadFrom(e));

            // DtsxEmit takes the two required literals first, in a different order from the
            // constructor parameters. Keep the argument names aligned with their positions when
            // editing this call.
            return DtsxEmit.Instance.ExecutableConnectionManager(
                 DTSID,
                 CreationName,
                 Description,
                 ObjectName,
                 DelayValidation,
                 RefId,
                 PropertyExpressions,
                 ObjectData
             );
        }

        /// <summary>
        /// Writes the node as XML. Optional attributes are written only when present, and the
        /// required ones are always written.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            // The element is named ConnectionManager in the Dts namespace URI. The attributes
            // below are written without a namespace.
            writer.WriteStartElement("ConnectionManager", "www.microsoft.com/SqlServer/Dts");
            // IfSome runs the lambda only when the Option holds a value, so an absent Description
            // produces no attribute at all.
            Description.IfSome(v => writer.WriteAttributeString("Description", v.Value.AsString()));
            writer.WriteAttributeString("DTSID", DTSID.Value.AsString());
            writer.WriteAttributeString("CreationName", CreationName.Value.AsString());
            ObjectName.IfSome(v => writer.WriteAttributeString("ObjectName", v.Value.AsString()));
            DelayValidation.IfSome(v => writer.WriteAttributeString("DelayValidation", v.Value.AsString()));
            RefId.IfSome(v => writer.WriteAttributeString("refId", v.Value.AsString()));
            // Child elements follow every attribute. XmlWriter rejects attributes written after
            // child content has started, so this order must be kept.
            foreach(var e in PropertyExpressions)
            {
                e.WriteTo(writer);
            }
            // ObjectData is written last, after the property expressions, and is written
            // unconditionally.
            ObjectData.WriteTo(writer);
            writer.WriteEndElement();
        }

        #region Constructors
        /// <summary>
        /// Checks the four non-optional members in a fixed order and reports only the first null
        /// one. For example, if both dTSID and objectData are null, the exception names DTSID. It
        /// returns true when nothing is missing, so it can be used inside an expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral dTSID, DtsxLiteral creationName, Sequence<DtsxPropertyExpression> propertyExpressions, DtsxConnectionManagerObjectData objectData) {
            var missingMemberName = dTSID == null ? "DTSID" :  creationName == null ? "CreationName" :  propertyExpressions == null ? "PropertyExpressions" :  objectData == null ? "ObjectData" : null;
            if (missingMemberName != null) {
                throw new ArgumentNullException(missingMemberName, "DtsxExecutableConnectionManager must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor not validate is inputs are valid. Use Factory function instead when possible.
        /// </summary>
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxExecutableConnectionManager(Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> delayValidation, Option<DtsxLiteral> refId, Sequence<DtsxPropertyExpression> propertyExpressions, DtsxConnectionManagerObjectData objectData) : this(description, dTSID, creationName, objectName, delayValidation, refId, propertyExpressions, objectData, 0) { }
        /// <summary>
        /// Forwards to the protected location-aware constructor, moving the ref location to the
        /// front of the parameter list.
        /// </summary>
        internal DtsxExecutableConnectionManager(Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> delayValidation, Option<DtsxLiteral> refId, Sequence<DtsxPropertyExpression> propertyExpressions, DtsxConnectionManagerObjectData objectData, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, description, dTSID, creationName, objectName, delayValidation, refId, propertyExpressions, objectData) { }

        /// <summary>
        /// Plain field-assigning constructor with no location information. The serializer's
        /// CreateObject uses it with a filler value of 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxExecutableConnectionManager(
            Option<DtsxLiteral> description,
            DtsxLiteral dTSID,
            DtsxLiteral creationName,
            Option<DtsxLiteral> objectName,
            Option<DtsxLiteral> delayValidation,
            Option<DtsxLiteral> refId,
            Sequence<DtsxPropertyExpression> propertyExpressions,
            DtsxConnectionManagerObjectData objectData,
            int __filler) /* Constructor with a dummy parametter so it doesn't collides with DtsxExecutableConnectionManager(ref LocationInfo, Option<DtsxLiteral>, DtsxLiteral, Option<DtsxLiteral>, Option<DtsxLiteral>, Option<DtsxLiteral>, Sequence<DtsxPropertyExpression>, DtsxConnectionManagerObjectData)*/
            : base(0)
        {
		    // Values are stored exactly as given, with no null checks. Required members can
		    // therefore be null when a node is built this way.
		    Description = description;
		    DTSID = dTSID;
		    CreationName = creationName;
		    ObjectName = objectName;
		    DelayValidation = delayValidation;
		    RefId = refId;
		    PropertyExpressions = propertyExpressions;
		    ObjectData = objectData;
        }
        /// <summary>
        /// This constructor not validate is inputs are valid. Use Factory function instead when possible.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxExecutableConnectionManager(
            ref LocationInfo locationInfo,
            Option<DtsxLiteral> description,
            DtsxLiteral dTSID,
            DtsxLiteral creationName,
            Option<DtsxLiteral> objectName,
            Option<DtsxLiteral> delayValidation,
            Option<DtsxLiteral> refId,
            Sequence<DtsxPropertyExpression> propertyExpressions,
            DtsxConnectionManagerObjectData objectData)
            : base(ref locationInfo, false)
        {
		    // Same assignments as the filler constructor. The base receives the location and false
		    // for the error flag, which marks this as a normal node.
		    Description = description;
		    DTSID = dTSID;
		    CreationName = creationName;
		    ObjectName = objectName;
		    DelayValidation = delayValidation;
		    RefId = refId;
		    PropertyExpressions = propertyExpressions;
		    ObjectData = objectData;
        }

        /// <summary>
        /// This constructor not validate is inputs are valid. Use Factory function instead when possible.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxExecutableConnectionManager(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary> Creates an error node with the corresponding text. </summary>
        [ExcludeFromCodeCoverage]
        internal protected DtsxExecutableConnectionManager(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary> Creates an error node with the corresponding link information. </summary>
        [ExcludeFromCodeCoverage]
        internal protected DtsxExecutableConnectionManager(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// This constructor not validate is inputs are valid. Use Factory function instead when possible.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxExecutableConnectionManager(PlainAtom node) : base(node) { }
        #endregion
        #region Structural Interface
        /// <summary>
        /// Same type constant that Builder.TypeId returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DtsxConstants.ExecutableConnectionManager; } }
        /// <summary>
        /// Maps slot indices 0 to 7 onto the members in declaration order. Option and Sequence
        /// members fill the slot themselves, while plain members are passed to slot.Fill. Any other
        /// index, including 8 or a negative value, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) { 
		        case 0: return Description.Fill(ref slot);
		        case 1: return slot.Fill(DTSID);
		        case 2: return slot.Fill(CreationName);
		        case 3: return ObjectName.Fill(ref slot);
		        case 4: return DelayValidation.Fill(ref slot);
		        case 5: return RefId.Fill(ref slot);
		        case 6: return PropertyExpressions.Fill(ref slot);
		        case 7: return slot.Fill(ObjectData);
        		default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot. Adding a member means raising this count and
        /// adding a case there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }
        #endregion
        #region Functional Construction
        /// <summary>
        /// Returns the shared NodeFactory, creating it on first use and storing it in the static
        /// field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxExecutableConnectionManager, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>Creates a copy of the current tree, replacing it the selected values.</summary>
        [ExcludeFromCodeCoverage]
        public DtsxExecutableConnectionManager Copy(
            Option<DtsxLiteral>? description = null,
            DtsxLiteral dTSID = null,
            DtsxLiteral creationName = null,
            Option<DtsxLiteral>? objectName = null,
            Option<DtsxLiteral>? delayValidation = null,
            Option<DtsxLiteral>? refId = null,
            Sequence<DtsxPropertyExpression> propertyExpressions = null,
            DtsxConnectionManagerObjectData objectData = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps the current value. For the Option parameters, only a null
            // nullable keeps the value, so passing any Option, including an empty one, replaces
            // that member. Required members cannot be cleared this way, because passing null keeps
            // the existing literal.
            var copy = DtsxEmit.Instance.CreateExecutableConnectionManager(description != null ? description.Value : Description, dTSID ?? DTSID, creationName ?? CreationName, objectName != null ? objectName.Value : ObjectName, delayValidation != null ? delayValidation.Value : DelayValidation, refId != null ? refId.Value : RefId, propertyExpressions ?? PropertyExpressions, objectData ?? ObjectData);
            // Records the new node as a copy of this one, using the supplied token source, before
            // returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>Implements the reference replacement for the current type.</summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node with every member passed through the replacer context. Named
            // arguments keep each value tied to the right parameter despite the different order.
            return DtsxEmit.Instance.CreateExecutableConnectionManager
                 (dTSID:        ctx.Apply(DTSID)
                , creationName:  ctx.Apply(CreationName)
                , description:   ctx.Apply(Description)
                , objectName:    ctx.Apply(ObjectName)
                , delayValidation:   ctx.Apply(DelayValidation)
                , refId:   ctx.Apply(RefId)
                , propertyExpressions:  ctx.Apply(PropertyExpressions)
                , objectData:  ctx.Apply(ObjectData)
            );
        }

        /// <summary>Implements the node factory.</summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxExecutableConnectionManager, Builder>
        {
            /// <summary>Creates an error node with the location node information.</summary>
            [ExcludeFromCodeCoverage]
            protected override DtsxExecutableConnectionManager CreateErrorNode(ref LocationInfo location) => new DtsxExecutableConnectionManager(ref location);

            /// <summary>Creates an error node with the corresponding text.</summary>
            [ExcludeFromCodeCoverage]
            protected override DtsxExecutableConnectionManager CreateErrorNode(Sequence<PlainAtom> text) => new DtsxExecutableConnectionManager(text);

            /// <summary>Create a builder form the non-terminal node.</summary>
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(DtsxExecutableConnectionManager node) => new Builder(node);
        }
        #endregion
        #region Node serializer

        /// <summary>
        /// MEF discovers this class through the Export attribute as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxExecutableConnectionManager>
        {
            /// <summary>
            /// Returns the fixed key stored in uniqueKey.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>Writes the node in the source serializer context.</summary>
            protected override void WriteChildren(DtsxExecutableConnectionManager node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject exactly:
                // Description, DTSID, CreationName, ObjectName, DelayValidation, RefId,
                // PropertyExpressions, ObjectData.
                node.Description.Serialize(ctx);
                ctx.Write(node.DTSID);
                ctx.Write(node.CreationName);
                node.ObjectName.Serialize(ctx);
                node.DelayValidation.Serialize(ctx);
                node.RefId.Serialize(ctx);
                node.PropertyExpressions.Serialize(ctx);
                // ObjectData is written last, matching the final ctx.Read before the filler
                // argument.
                ctx.Write(node.ObjectData);
            }

            /// <summary>Creates and initializes the node from the target serializer context.</summary>
            protected override DtsxExecutableConnectionManager CreateObject(SerializerContext ctx)
                => new DtsxExecutableConnectionManager
                (Option<DtsxLiteral>.Read(ctx)
                , (DtsxLiteral)ctx.Read()
                , (DtsxLiteral)ctx.Read()
                , Option<DtsxLiteral>.Read(ctx)
                , Option<DtsxLiteral>.Read(ctx)
                , Option<DtsxLiteral>.Read(ctx)
                , Sequence<DtsxPropertyExpression>.Read(ctx)
                , (DtsxConnectionManagerObjectData)ctx.Read()
                , 0);
        }
        #endregion
        #region Mutable Builder
        /// <summary>
        /// Mutable builder over a node. Each member sits in a Member wrapper that can hold either a
        /// value or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxExecutableConnectionManager>
        {
            private Member<DtsxLiteral> description;
            private Member<DtsxLiteral> dTSID;
            private Member<DtsxLiteral> creationName;
            private Member<DtsxLiteral> objectName;
            private Member<DtsxLiteral> delayValidation;
            private Member<DtsxLiteral> refId;
            /// <summary>
            /// The property expressions are kept both as an immutable sequence and as a builder
            /// created on demand. BuildImpl prefers the builder when it exists.
            /// </summary>
            private Sequence<DtsxPropertyExpression> propertyExpressions;
            private SequenceBuilder<DtsxPropertyExpression> propertyExpressionsBuilder;
            private Member<DtsxConnectionManagerObjectData> objectData;

            /// <summary>
            /// When an origin node is given, its members are loaded into the builder. Optional
            /// members are set only when the origin's Option holds a value, so absent ones stay
            /// unset.
            /// </summary>
            public Builder(DtsxExecutableConnectionManager origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Description.HasValue) this.description.Value = origin.Description.Value;
                    this.dTSID.Value = origin.DTSID;
                    this.creationName.Value = origin.CreationName;
                    if (origin.ObjectName.HasValue) this.objectName.Value = origin.ObjectName.Value;
                    if (origin.DelayValidation.HasValue) this.delayValidation.Value = origin.DelayValidation.Value;
                    if (origin.RefId.HasValue) this.refId.Value = origin.RefId.Value;
                    // The sequence is shared with the origin as is. A sequence builder is only
                    // created later, on first access to PropertyExpressionsBuilder.
                    this.propertyExpressions = origin.PropertyExpressions;
                    this.objectData.Value = origin.ObjectData;
                }
            }

        	/// <summary>
        	/// Same type constant as the node's AstType.
        	/// </summary>
        	override public int TypeId { get { return DtsxConstants.ExecutableConnectionManager; } }

            #region members

            /// <summary>Gets or sets the value of the Description member.</summary>
            public DtsxLiteral Description { 
                // Returns the stored value of the wrapped member.
                get { return description.Value; }
                // Optional member, so null is accepted here, unlike the DTSID, CreationName and
                // ObjectData setters.
                set { description.SetValue(value, this); }
            }

            /// <summary>Access the builder for the Description member.</summary>
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Returns a nested builder for the member, obtained through the given factory, so
                // callers can edit the child in place.
                return GetBuilder(factory, ref this.description);
            }

            /// <summary>Sets the builder for the Description member.</summary>
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral {
                // Attaches a nested builder to the member. BuildImpl then builds from that builder
                // in preference to the stored value.
                this.description.SetBuilder(builder, this);
            }

            /// <summary>Gets a member reference for the Description member.</summary>
            public MemberProxy<DtsxLiteral> GetDescriptionSlot() {
                // The accessor returns the field by ref, so edits through the proxy land in this
                // builder's own field rather than in a copy of the struct.
                return CreateMemberProxy(this,
                        new MemberAccessor<DtsxLiteral, Builder>(b => ref b.description));
            }

            /// <summary>Gets or sets the value of the DTSID member.</summary>
            public DtsxLiteral DTSID { 
                get { return dTSID.Value; }
                // A required member: null throws at once instead of failing later in BuildImpl.
                set { dTSID.SetValue(value ?? throw new ArgumentNullException("value", "DTSID value can't be null."), this); }
            }

            /// <summary>Access the builder for the DTSID member.</summary>
            public TBuilder GetDTSIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.dTSID);
            }

            /// <summary>Sets the builder for the DTSID member.</summary>
            public void SetDTSIDBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral {
                this.dTSID.SetBuilder(builder, this);
            }

            /// <summary>Gets a member reference for the DTSID member.</summary>
            public MemberProxy<DtsxLiteral> GetDTSIDSlot() {
                return CreateMemberProxy(this,
                        new MemberAccessor<DtsxLiteral, Builder>(b => ref b.dTSID));
            }

            /// <summary>Gets or sets the value of the CreationName member.</summary>
            public DtsxLiteral CreationName { 
                get { return creationName.Value; }
                // A required member: null is rejected here in the same way as DTSID.
                set { creationName.SetValue(value ?? throw new ArgumentNullException("value", "CreationName value can't be null."), this); }
            }

            /// <summary>Access the builder for the CreationName member.</summary>
            public TBuilder GetCreationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.creationName);
            }

            /// <summary>Sets the builder for the CreationName member.</summary>
            public void SetCreationNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral {
                this.creationName.SetBuilder(builder, this);
            }

            /// <summary>Gets a member reference for the CreationName member.</summary>
            public MemberProxy<DtsxLiteral> GetCreationNameSlot() {
                return CreateMemberProxy(this,
                        new MemberAccessor<DtsxLiteral, Builder>(b => ref b.creationName));
            }

            /// <summary>Gets or sets the value of the ObjectName member.</summary>
            public DtsxLiteral ObjectName { 
                get { return objectName.Value; }
                // Optional member, so null is accepted.
                set { objectName.SetValue(value, this); }
            }

            /// <summary>Access the builder for the ObjectName member.</summary>
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.objectName);
            }

            /// <summary>Sets the builder for the ObjectName member.</summary>
            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral {
                this.objectName.SetBuilder(builder, this);
            }

            /// <summary>Gets a member reference for the ObjectName member.</summary>
            public MemberProxy<DtsxLiteral> GetObjectNameSlot() {
                return CreateMemberProxy(this,
                        new MemberAccessor<DtsxLiteral, Builder>(b => ref b.objectName));
            }

            /// <summary>Gets or sets the value of the DelayValidation member.</summary>
            public DtsxLiteral DelayValidation { 
                get { return delayValidation.Value; }
                // Optional member, so null is accepted.
                set { delayValidation.SetValue(value, this); }
            }

            /// <summary>Access the builder for the DelayValidation member.</summary>
            public TBuilder GetDelayValidationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.delayValidation);
            }

            /// <summary>Sets the builder for the DelayValidation member.</summary>
            public void SetDelayValidationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral {
                this.delayValidation.SetBuilder(builder, this);
            }

            /// <summary>Gets a member reference for the DelayValidation member.</summary>
            public MemberProxy<DtsxLiteral> GetDelayValidationSlot() {
                return CreateMemberProxy(this,
                        new MemberAccessor<DtsxLiteral, Builder>(b => ref b.delayValidation));
            }

            /// <summary>Gets or sets the value of the RefId member.</summary>
            public DtsxLiteral RefId { 
                get { return refId.Value; }
                // Optional member, so null is accepted.
                set { refId.SetValue(value, this); }
            }

            /// <summary>Access the builder for the RefId member.</summary>
            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.refId);
            }

            /// <summary>Sets the builder for the RefId member.</summary>
            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral {
                this.refId.SetBuilder(builder, this);
            }

            /// <summary>Gets a member reference for the RefId member.</summary>
            public MemberProxy<DtsxLiteral> GetRefIdSlot() {
                return CreateMemberProxy(this,
                        new MemberAccessor<DtsxLiteral, Builder>(b => ref b.refId));
            }

            /// <summary> Gets an existing or creates a new builder to the PropertyExpressions. </summary>
            public SequenceBuilder<DtsxPropertyExpression> PropertyExpressionsBuilder { get { return propertyExpressionsBuilder ?? (propertyExpressionsBuilder = CreateSequenceBuilder(propertyExpressions)); } }

            /// <summary>Gets or sets the list of the PropertyExpressions member.</summary>
            public Sequence<DtsxPropertyExpression> PropertyExpressions {
                get { return propertyExpressions; }
                // Drops the cached sequence builder along with the old list. Otherwise BuildImpl,
                // which prefers propertyExpressionsBuilder, would rebuild the old list and ignore
                // the new one.
                set { propertyExpressions = value; SetModified(); propertyExpressionsBuilder = null; }
            }

            /// <summary>Gets or sets the value of the ObjectData member.</summary>
            public DtsxConnectionManagerObjectData ObjectData { 
                get { return objectData.Value; }
                // A required member: null throws ArgumentNullException.
                set { objectData.SetValue(value ?? throw new ArgumentNullException("value", "ObjectData value can't be null."), this); }
            }

            /// <summary>Access the builder for the ObjectData member.</summary>
            public TBuilder GetObjectDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxConnectionManagerObjectData
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.objectData);
            }

            /// <summary>Sets the builder for the ObjectData member.</summary>
            public void SetObjectDataBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxConnectionManagerObjectData {
                this.objectData.SetBuilder(builder, this);
            }

            /// <summary>Gets a member reference for the ObjectData member.</summary>
            public MemberProxy<DtsxConnectionManagerObjectData> GetObjectDataSlot() {
                // Returns a ref-based proxy to the ObjectData field, like the other slot
                // accessors.
                return CreateMemberProxy(this,
                        new MemberAccessor<DtsxConnectionManagerObjectData, Builder>(b => ref b.objectData));
            }
            #endregion
            ///<summary> Constructs a AST node from the properties values of the current mutable tree. </summary>
            [ExcludeFromCodeCoverage]
            protected override DtsxExecutableConnectionManager BuildImpl()
            {
                // With an origin, the node is produced by Copy. Each optional value is wrapped in
                // Option.New, so Copy always gets a non-null Option and takes the builder's value
                // instead of falling back to the origin's.
                if(Origin != null) 
                    return Origin.Copy(
			             description: Option.New(description.Builder?.Build() ?? description.Value)
			            ,dTSID:       dTSID.GetValue()
			            ,creationName:  creationName.GetValue()
			            ,objectName: Option.New(objectName.Builder?.Build() ?? objectName.Value)
			            ,delayValidation: Option.New(delayValidation.Builder?.Build() ?? delayValidation.Value)
			            ,refId: Option.New(refId.Builder?.Build() ?? refId.Value)
			            ,propertyExpressions: propertyExpressionsBuilder?.Build() ?? propertyExpressions
			            ,objectData: objectData.Builder?.Build() ?? objectData.Value
			            ,trackerTokenSource: CopyTrackerToken);
                // Without an origin, a fresh node is created. An ArgumentNullException from that
                // call is turned into a missing-member exception, and only this path is wrapped in
                // the try.
                try
                {
                    return DtsxEmit.Instance.ExecutableConnectionManager(
		                 dTSID:            dTSID.GetValue()
		                , creationName:    creationName.GetValue()
		                , description:     description.Builder?.Build() ?? description.Value
		                , objectName:      objectName.Builder?.Build() ?? objectName.Value
		                , delayValidation: delayValidation.Builder?.Build() ?? delayValidation.Value
		                , refId:           refId.Builder?.Build() ?? refId.Value
		                , propertyExpressions:    propertyExpressionsBuilder?.Build() ?? propertyExpressions
		                , objectData:      objectData.Builder?.Build() ?? objectData.Value
                    );
                }
                catch (ArgumentNullException e)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception type.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
