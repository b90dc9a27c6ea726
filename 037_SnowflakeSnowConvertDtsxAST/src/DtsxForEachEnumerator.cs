/*
 * An AST node for a Dts ForEachEnumerator element, whose members are held in readonly fields.
 * ReadFrom parses an XElement's Dts-namespace attributes and children into a node through
 * DtsxEmit, and WriteTo writes the same element back through an XmlWriter. The public construction
 * paths check the required members with MemberValidation before any field is assigned; Copy and
 * Replace rebuild nodes through DtsxEmit.CreateForEachEnumerator. GetSlot, the nested Serializer
 * and Replace all visit the six members in the same order: DTSID, CreationName, Description,
 * ObjectName, PropertyExpressions, ObjectData. The nested Builder holds editable member state, and
 * BuildImpl either copies its origin node or emits a new one.
 */
namespace Snowflake.SnowConvert.Dtsx.AST
{
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Snowflake.SnowConvert.Dtsx.Tools;
    using Option = Zenletia.Common.AST.Option;

    /// <summary>
    /// Besides its own members, the class carries a lazily created factory, a serializer and a
    /// builder, all bound to this node type.
    /// </summary>
    public class DtsxForEachEnumerator : DtsxCompound
    {
        /// <summary>
        /// Used by WriteTo as the local element name, written in the Dts namespace.
        /// </summary>
        public const string NodeName = "ForEachEnumerator";

        /// <summary>
        /// Stays null until Factory is first read; after that the same NodeFactory instance is
        /// returned every time.
        /// </summary>
        private static DtsxForEachEnumerator.NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723910262294;

        /// <summary>
        /// Required: ReadFrom throws when the attribute is absent, and MemberValidation and the
        /// Builder setter reject null.
        /// </summary>
        public readonly DtsxLiteral DTSID;
        public readonly DtsxLiteral CreationName;
        /// <summary>
        /// Optional, because ReadFrom does not require the Description attribute and
        /// MemberValidation does not check this member.
        /// </summary>
        public readonly Option<DtsxLiteral> Description;
        public readonly Option<DtsxLiteral> ObjectName;
        /// <summary>
        /// Holds the PropertyExpression children in document order; an element with none of them
        /// gives an empty sequence, not null.
        /// </summary>
        public readonly Sequence<DtsxPropertyExpression> PropertyExpressions;
        /// <summary>
        /// Required: ReadFrom throws when no ObjectData child exists, and the Builder setter
        /// rejects null.
        /// </summary>
        public readonly DtsxForEachEnumeratorObjectData ObjectData;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public new static Zenletia.Common.AST.Factory<DtsxForEachEnumerator, DtsxForEachEnumerator.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new DtsxForEachEnumerator.NodeFactory());
            }
        }

        /// <summary>
        /// Every attribute and child is looked up in the Dts namespace. A missing optional
        /// attribute leaves its local variable null, and that null is passed on to DtsxEmit; a
        /// missing required item throws InvalidOperationException before any node is built.
        /// </summary>
        public static DtsxForEachEnumerator ReadFrom(XElement element)
        {
            var descriptionAttr = element.Attribute(Utils.Dts + "Description");
            var description = descriptionAttr?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var dTSIDAttr = element.Attribute(Utils.Dts + "DTSID");
            var dTSID = dTSIDAttr?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                ?? throw new System.InvalidOperationException("DTSID attribute is required");
            var creationNameAttr = element.Attribute(Utils.Dts + "CreationName");
            var creationName = creationNameAttr?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                ?? throw new System.InvalidOperationException("CreationName attribute is required");
            var objectNameAttr = element.Attribute(Utils.Dts + "ObjectName");
            var objectName = objectNameAttr?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // ToArray materializes the sequence now, so each PropertyExpression child is parsed
            // exactly once, in order, before the node is created.
            var propertyExpressions = element.Elements(Utils.Dts + "PropertyExpression")
                .Select(DtsxPropertyExpression.ReadFrom)
                .ToArray();
            // Element returns only the first matching child, so any further ObjectData siblings
            // are ignored.
            var objectData = element.Element(Utils.Dts + "ObjectData")?.Let(DtsxForEachEnumeratorObjectData.ReadFrom)
                ?? throw new System.InvalidOperationException("ObjectData element is required");
            return DtsxEmit.Instance.ForEachEnumerator(dTSID, creationName, description, objectName, propertyExpressions, objectData);
        }

        /// <summary>
        /// All attributes are written before any child element, as XmlWriter requires. Attribute
        /// order is Description, DTSID, CreationName, ObjectName, which differs from slot order;
        /// children follow as the property expressions, then ObjectData.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement(NodeName, Utils.Dts.NamespaceName);
            // The attribute is written only when the option holds a value, so a node read without
            // Description is written back without it.
            Description.IfSome(desc => writer.WriteAttributeString("Description", Utils.Dts.NamespaceName, desc.Value.AsString()));
            writer.WriteAttributeString("DTSID", Utils.Dts.NamespaceName, this.DTSID.Value.AsString());
            writer.WriteAttributeString("CreationName", Utils.Dts.NamespaceName, this.CreationName.Value.AsString());
            this.ObjectName.IfSome(objName => writer.WriteAttributeString("ObjectName", Utils.Dts.NamespaceName, objName.Value.AsString()));
            foreach (var propertyExpression in this.PropertyExpressions)
            {
                propertyExpression.WriteTo(writer);
            }
            this.ObjectData.WriteTo(writer);
            // Closes the element opened above, after every child has been written inside it.
            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null required member throws before
        /// the chained constructor assigns anything. The conditional always yields dTSID, because
        /// the check either returns true or throws. Passing 0 selects the overload that takes the
        /// filler parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal DtsxForEachEnumerator(
            DtsxLiteral dTSID,
            DtsxLiteral creationName,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> objectName,
            Sequence<DtsxPropertyExpression> propertyExpressions,
            DtsxForEachEnumeratorObjectData objectData) : this(
                MemberValidation(dTSID, creationName, propertyExpressions, objectData) ? dTSID : default,
                creationName,
                description,
                objectName,
                propertyExpressions,
                objectData,
                0)
        {
        }

        /// <summary>
        /// Members are checked in declaration order and only the first null one is named. For
        /// example, with both dTSID and objectData null, the exception names DTSID. Description and
        /// ObjectName are not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(
            DtsxLiteral dTSID,
            DtsxLiteral creationName,
            Sequence<DtsxPropertyExpression> propertyExpressions,
            DtsxForEachEnumeratorObjectData objectData)
        {
            string paramName =
                dTSID == null ? "DTSID" :
                creationName == null ? "CreationName" :
                propertyExpressions == null ? "PropertyExpressions" :
                objectData == null ? "ObjectData" :
                null;
            if (paramName != null) throw new System.ArgumentNullException(paramName, "DtsxForEachEnumerator must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only gives this overload a distinct signature; its value is never read. This
        /// path calls base(0) and skips MemberValidation, so callers must pass valid members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected DtsxForEachEnumerator(
            DtsxLiteral dTSID,
            DtsxLiteral creationName,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> objectName,
            Sequence<DtsxPropertyExpression> propertyExpressions,
            DtsxForEachEnumeratorObjectData objectData,
            int __filler) : base(0)
        {
            this.DTSID = dTSID;
            this.CreationName = creationName;
            this.Description = description;
            this.ObjectName = objectName;
            this.PropertyExpressions = propertyExpressions;
            this.ObjectData = objectData;
        }

        /// <summary>
        /// Same validation-first pattern as the other internal constructor, but it also carries
        /// source location information through to the base class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal DtsxForEachEnumerator(
            DtsxLiteral dTSID,
            DtsxLiteral creationName,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> objectName,
            Sequence<DtsxPropertyExpression> propertyExpressions,
            DtsxForEachEnumeratorObjectData objectData,
            ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo,
                MemberValidation(dTSID, creationName, propertyExpressions, objectData) ? dTSID : default,
                creationName,
                description,
                objectName,
                propertyExpressions,
                objectData)
        {
        }

        /// <summary>
        /// Passes isError false, so a node built here counts as a normal node rather than an error
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected DtsxForEachEnumerator(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            DtsxLiteral dTSID,
            DtsxLiteral creationName,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> objectName,
            Sequence<DtsxPropertyExpression> propertyExpressions,
            DtsxForEachEnumeratorObjectData objectData) : base(ref locationInfo, false)
        {
            this.DTSID = dTSID;
            this.CreationName = creationName;
            this.Description = description;
            this.ObjectName = objectName;
            this.PropertyExpressions = propertyExpressions;
            this.ObjectData = objectData;
        }

        /// <summary>
        /// Leaves every member field at its default, so this is only suited to error or placeholder
        /// nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected DtsxForEachEnumerator(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this for an error node built from raw text; all member fields stay
        /// default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal DtsxForEachEnumerator(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for an error node built from a
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal DtsxForEachEnumerator(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected DtsxForEachEnumerator(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so a node and its builder report the same
        /// type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.ForEachEnumerator;
            }
        }

        /// <summary>
        /// Indices 0 to 5 follow declaration order. Optional and sequence members fill the slot
        /// through their own Fill method, and plain members through slot.Fill. Any other index,
        /// including a negative one, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.DTSID);
                case 1:
                    return slot.Fill(this.CreationName);
                case 2:
                    return this.Description.Fill(ref slot);
                case 3:
                    return this.ObjectName.Fill(ref slot);
                case 4:
                    return this.PropertyExpressions.Fill(ref slot);
                case 5:
                    return slot.Fill(this.ObjectData);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// Each null or omitted argument keeps this node's current value, so a required member
        /// cannot be cleared through Copy. The optional members use nullable Option: omitting one
        /// keeps the current value, while passing an explicit Option without a value replaces it.
        /// For example, Copy(objectData: x) changes only ObjectData.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public DtsxForEachEnumerator Copy(
            DtsxLiteral dTSID = default,
            DtsxLiteral creationName = default,
            Option<DtsxLiteral>? description = default,
            Option<DtsxLiteral>? objectName = default,
            Sequence<DtsxPropertyExpression> propertyExpressions = default,
            DtsxForEachEnumeratorObjectData objectData = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            DtsxForEachEnumerator result = DtsxEmit.Instance.CreateForEachEnumerator(
                dTSID != null ? dTSID : this.DTSID,
                creationName != null ? creationName : this.CreationName,
                description.HasValue ? description.Value : this.Description,
                objectName.HasValue ? objectName.Value : this.ObjectName,
                propertyExpressions != null ? propertyExpressions : this.PropertyExpressions,
                objectData != null ? objectData : this.ObjectData);
            // Passes the new node and the token source to TrackCopy, which ties the copy to this
            // node.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to each member in slot order, and the results go to
            // CreateForEachEnumerator.
            return DtsxEmit.Instance.CreateForEachEnumerator(
                ctx.Apply(this.DTSID),
                ctx.Apply(this.CreationName),
                ctx.Apply(this.Description),
                ctx.Apply(this.ObjectName),
                ctx.Apply(this.PropertyExpressions),
                ctx.Apply(this.ObjectData));
        }

        /// <summary>
        /// Implements the error-node and builder hooks of the generic factory for this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class NodeFactory : Zenletia.Common.AST.Factory<DtsxForEachEnumerator, DtsxForEachEnumerator.Builder>
        {
            protected override DtsxForEachEnumerator CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new DtsxForEachEnumerator(ref location);
            }

            protected override DtsxForEachEnumerator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxForEachEnumerator(text);
            }

            public override Builder CreateBuilder(DtsxForEachEnumerator node)
            {
                return new DtsxForEachEnumerator.Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate, so it is found through composition rather than by
        /// direct reference.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxForEachEnumerator>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly; reordering
            /// one without the other misassigns members on read.
            /// </summary>
            protected override void WriteChildren(DtsxForEachEnumerator node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.DTSID);
                ctx.Write(node.CreationName);
                node.Description.Serialize(ctx);
                node.ObjectName.Serialize(ctx);
                node.PropertyExpressions.Serialize(ctx);
                ctx.Write(node.ObjectData);
            }

            /// <summary>
            /// Uses the filler constructor, so values read back go straight into the fields without
            /// MemberValidation.
            /// </summary>
            protected override DtsxForEachEnumerator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new DtsxForEachEnumerator(
                    (DtsxLiteral)ctx.Read(), 
                    (DtsxLiteral)ctx.Read(), 
                    Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), 
                    Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), 
                    Sequence<DtsxPropertyExpression>.Read(ctx), 
                    (DtsxForEachEnumeratorObjectData)ctx.Read(), 
                    0);
            }
        }

        /// <summary>
        /// Each single member is held as a Member, which stores either a value or a nested builder.
        /// The property-expression sequence is stored separately, alongside a builder that is
        /// created lazily.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxForEachEnumerator>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> dTSID;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> creationName;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> description;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> objectName;
            /// <summary>
            /// Keeps the raw sequence. Once propertyExpressionsBuilder exists, BuildImpl prefers
            /// that builder's output over this field.
            /// </summary>
            private Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpressions;
            private Zenletia.Common.AST.SequenceBuilder<DtsxPropertyExpression> propertyExpressionsBuilder;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxForEachEnumeratorObjectData> objectData;

            /// <summary>
            /// When an origin is given, its members are loaded. The optional members are copied
            /// only when present, so an absent option leaves its member unset.
            /// </summary>
            public Builder(DtsxForEachEnumerator origin = default) : base(origin)
            {
                if (origin != null)
                {
                    this.dTSID.Value = origin.DTSID;
                    this.creationName.Value = origin.CreationName;
                    if (origin.Description.HasValue) this.description.Value = origin.Description.Value;
                    if (origin.ObjectName.HasValue) this.objectName.Value = origin.ObjectName.Value;
                    this.propertyExpressions = origin.PropertyExpressions;
                    this.objectData.Value = origin.ObjectData;
                }
            }

            public override int TypeId
            {
                get
                {
                    return DtsxConstants.ForEachEnumerator;
                }
            }

            public DtsxLiteral DTSID
            {
                get
                {
                    return this.dTSID.Value;
                }
                set
                {
                    // Required members reject null at the setter; the Description and ObjectName
                    // setters accept null.
                    this.dTSID.SetValue((value != null ? value : throw new System.ArgumentNullException(nameof(value), "DTSID value can't be null.")), this);
                }
            }
            public TBuilder GetDTSIDBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.dTSID);
            }
            public void SetDTSIDBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.dTSID.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static lambda returns a ref to the builder's own field, so the proxy reads and
            /// writes that member in place rather than a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetDTSIDSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder builder) => ref builder.dTSID);
            }

            public DtsxLiteral CreationName
            {
                get
                {
                    return this.creationName.Value;
                }
                set
                {
                    this.creationName.SetValue((value != null ? value : throw new System.ArgumentNullException(nameof(value), "CreationName value can't be null.")), this);
                }
            }
            public TBuilder GetCreationNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.creationName);
            }
            public void SetCreationNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.creationName.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetCreationNameSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder builder) => ref builder.creationName);
            }

            public DtsxLiteral Description
            {
                get
                {
                    return this.description.Value;
                }
                set
                {
                    this.description.SetValue(value, this);
                }
            }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.description);
            }
            public void SetDescriptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.description.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder builder) => ref builder.description);
            }

            public DtsxLiteral ObjectName
            {
                get
                {
                    return this.objectName.Value;
                }
                set
                {
                    this.objectName.SetValue(value, this);
                }
            }
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.objectName);
            }
            public void SetObjectNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.objectName.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetObjectNameSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder builder) => ref builder.objectName);
            }

            /// <summary>
            /// Created on first access from the sequence stored at that moment; later reads return
            /// the same builder until PropertyExpressions is set again.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<DtsxPropertyExpression> PropertyExpressionsBuilder
            {
                get
                {
                    return this.propertyExpressionsBuilder ?? (this.propertyExpressionsBuilder = this.CreateSequenceBuilder(this.propertyExpressions));
                }
            }

            public Zenletia.Common.AST.Sequence<DtsxPropertyExpression> PropertyExpressions
            {
                get
                {
                    return this.propertyExpressions;
                }
                set
                {
                    // Setting a new sequence marks the builder as modified and drops any existing
                    // sequence builder. Without this, BuildImpl would still use the old builder's
                    // contents.
                    this.propertyExpressions = value;
                    this.SetModified();
                    this.propertyExpressionsBuilder = null;
                }
            }

            public DtsxForEachEnumeratorObjectData ObjectData
            {
                get
                {
                    return this.objectData.Value;
                }
                set
                {
                    this.objectData.SetValue((value != null ? value : throw new System.ArgumentNullException(nameof(value), "ObjectData value can't be null.")), this);
                }
            }
            public TBuilder GetObjectDataBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxForEachEnumeratorObjectData
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.objectData);
            }
            public void SetObjectDataBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxForEachEnumeratorObjectData
            {
                this.objectData.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<DtsxForEachEnumeratorObjectData> GetObjectDataSlot()
            {
                return CreateMemberProxy<Builder, DtsxForEachEnumeratorObjectData>(this, static (Builder builder) => ref builder.objectData);
            }

            /// <summary>
            /// A nested builder, when present, takes precedence over the stored value for every
            /// member. With an origin, the result goes through Copy, which keeps the origin's value
            /// wherever a null is passed. Without an origin, a new node is emitted, and required
            /// members must be set.
            /// </summary>
            protected override DtsxForEachEnumerator BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Option.New wraps the optional values for Copy, whose optional parameters are
                    // nullable Option.
                    return this.Origin.Copy(
                        this.dTSID.GetValue(),
                        this.creationName.GetValue(),
                        Zenletia.Common.AST.Option.New(this.description.Builder?.Build() ?? this.description.Value),
                        Zenletia.Common.AST.Option.New(this.objectName.Builder?.Build() ?? this.objectName.Value),
                        this.propertyExpressionsBuilder?.Build() ?? this.propertyExpressions,
                        this.objectData.Builder?.Build() ?? this.objectData.Value,
                        this.CopyTrackerToken);
                }
                // Only the path without an origin can fail the null checks, so only that path is
                // wrapped.
                try
                {
                    return DtsxEmit.Instance.ForEachEnumerator(
                        this.dTSID.GetValue(),
                        this.creationName.GetValue(),
                        this.description.Builder?.Build() ?? this.description.Value,
                        this.objectName.Builder?.Build() ?? this.objectName.Value,
                        this.propertyExpressionsBuilder?.Build() ?? this.propertyExpressions,
                        this.objectData.Builder?.Build() ?? this.objectData.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns the ArgumentNullException from member validation into the builder's
                    // missing-member exception, built from the original error.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
