/*
 * Represents one Oracle XML schema specification as an immutable syntax-tree node with seven
 * optional children, each held in an Option. Nodes are created through the located, unlocated or
 * error constructors, copied through Copy, rebuilt by Replace, and serialized by the nested
 * Serializer, which writes and reads the seven children in a fixed order. The mutable Builder
 * either starts empty or seeds itself from an existing node. It lets callers set a value or a
 * nested builder for each child, and BuildImpl then either copies the origin or asks OraEmit for a
 * new node. The Element child is a keyword whose presence alone matters, so Copy and Builder
 * expose it as a nullable bool.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The child order XMLSchema, Element, ElementItem, StoreAll, NonSchema, AnySchema, Id is
    /// repeated in the constructors, GetSlot, Copy, Replace, the serializer and BuildImpl, and has
    /// to stay the same in each of them.
    /// </summary>
    public class OraXMLSchemaSpec : OraCompound
    {
        public readonly Option<OraXmlSchema> XMLSchema;
        
        /// <summary>
        /// Only its presence is used outside the node: Copy and Builder turn a present keyword into
        /// true and treat an empty one as no value.
        /// </summary>
        public readonly Option<SqlKeyword> Element;
        
        public readonly Option<OraXMLSchemaSpecElementItem> ElementItem;
        
        public readonly Option<OraStoreAllVarrays> StoreAll;
        
        public readonly Option<OraAllowDisallowNonSchema> NonSchema;
        
        public readonly Option<OraAllowDisallowAnySchema> AnySchema;
        
        public readonly Option<OraXMLSchemaSpecId> Id;
        
        public const string NodeName = "XMLSchemaSpec";
        
        /// <summary>
        /// Returned as Serializer.Key, which ties serialized data for this node type to this
        /// serializer.
        /// </summary>
        private const long uniqueKey = 639276723779114021L;
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            // Nothing in this method assigns the name, so it stays null, the throw below is not
            // reached, and the method returns true.
            string? __validateNotNullMemberName = default;
#pragma warning disable CS8600, CS8602, CS8604
            if(__validateNotNullMemberName != null)
            {
                throw new ArgumentNullException(__validateNotNullMemberName, 
                    string.Concat(
                        "OraXMLSchemaSpec must not contain null members."));
            }
#pragma warning restore CS8600, CS8602, CS8604        
            return true;
        }
        
        /// <summary>
        /// MemberValidation is called inside the conditional so it runs before chaining. Because it
        /// returns true, xMLSchema passes through unchanged, and the trailing 0 selects the
        /// unlocated protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXMLSchemaSpec(Option<OraXmlSchema> xMLSchema, Option<SqlKeyword> element, Option<OraXMLSchemaSpecElementItem> elementItem, Option<OraStoreAllVarrays> storeAll, Option<OraAllowDisallowNonSchema> nonSchema, Option<OraAllowDisallowAnySchema> anySchema, Option<OraXMLSchemaSpecId> id) : this(MemberValidation() ? xMLSchema : default, element, elementItem, storeAll, nonSchema, anySchema, id, 0) { }

        /// <summary>
        /// Keeps the source position by chaining to the protected constructor that takes ref
        /// LocationInfo, which marks the node as not an error; validation runs the same way as in
        /// the overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXMLSchemaSpec(Option<OraXmlSchema> xMLSchema, Option<SqlKeyword> element, Option<OraXMLSchemaSpecElementItem> elementItem, Option<OraStoreAllVarrays> storeAll, Option<OraAllowDisallowNonSchema> nonSchema, Option<OraAllowDisallowAnySchema> anySchema, Option<OraXMLSchemaSpecId> id, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? xMLSchema : default, element, elementItem, storeAll, nonSchema, anySchema, id) { }

        /// <summary>
        /// The __filler parameter only separates this signature from the internal overload with the
        /// same seven children. Its value is ignored, and the base receives default(int).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXMLSchemaSpec(
            Option<OraXmlSchema> xMLSchema, 
            Option<SqlKeyword> element, 
            Option<OraXMLSchemaSpecElementItem> elementItem, 
            Option<OraStoreAllVarrays> storeAll, 
            Option<OraAllowDisallowNonSchema> nonSchema, 
            Option<OraAllowDisallowAnySchema> anySchema, 
            Option<OraXMLSchemaSpecId> id, int __filler) : base(default(int))
        {
            XMLSchema = xMLSchema;
            Element = element;
            ElementItem = elementItem;
            StoreAll = storeAll;
            NonSchema = nonSchema;
            AnySchema = anySchema;
            Id = id;
        }
        
        /// <summary>
        /// Located form for well-formed nodes: the location goes to the base with false as isError,
        /// and then all seven children are stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXMLSchemaSpec(
            ref LocationInfo locationInfo, 
            Option<OraXmlSchema> xMLSchema, 
            Option<SqlKeyword> element, 
            Option<OraXMLSchemaSpecElementItem> elementItem, 
            Option<OraStoreAllVarrays> storeAll, 
            Option<OraAllowDisallowNonSchema> nonSchema, 
            Option<OraAllowDisallowAnySchema> anySchema, 
            Option<OraXMLSchemaSpecId> id) : base(ref locationInfo, false)
        {
            XMLSchema = xMLSchema;
            Element = element;
            ElementItem = elementItem;
            StoreAll = storeAll;
            NonSchema = nonSchema;
            AnySchema = anySchema;
            Id = id;
        }
        
        /// <summary>
        /// Lets a subclass decide whether a located node is an error; no child is assigned here, so
        /// all seven fields keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXMLSchemaSpec(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) creates nodes through this
        /// constructor; the raw atoms go to the base and the children stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraXMLSchemaSpec(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Located error node with isError fixed to true; NodeFactory.CreateErrorNode(ref
        /// LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraXMLSchemaSpec(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraXMLSchemaSpec(PlainAtom node) : base(node)
        {
        }
        
        /// <summary>
        /// Same value as Builder.TypeId; both come from OraConstants.XMLSchemaSpec.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.XMLSchemaSpec;
            }
        }
        
        /// <summary>
        /// Maps a child index to its member in declaration order and lets that Option fill the
        /// slot; for example, index 3 fills from StoreAll. Any index outside 0 to 6 throws, which
        /// matches SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                return XMLSchema.Fill(ref slot);
                case 1:
                return Element.Fill(ref slot);
                case 2:
                return ElementItem.Fill(ref slot);
                case 3:
                return StoreAll.Fill(ref slot);
                case 4:
                return NonSchema.Fill(ref slot);
                case 5:
                return AnySchema.Fill(ref slot);
                case 6:
                return Id.Fill(ref slot);
                default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases GetSlot handles, so a new child needs both a new case
        /// there and a higher count here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 7;
            }
        }
        private static NodeFactory? factory;
        
        /// <summary>
        /// The NodeFactory is created on first access and cached in factory, and later reads return
        /// the cached instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraXMLSchemaSpec, OraXMLSchemaSpec.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new());
            }
        }
        
        /// <summary>
        /// Returns a copy of the current <see cref="OraXMLSchemaSpec"/> node.
        /// </summary>
        /// <param name="xMLSchema">
        /// A node to use as the <see cref="OraXMLSchemaSpec.XMLSchema"/> child member of the new node.
        /// </param>
        /// <param name="element">
        /// A node to use as the <see cref="OraXMLSchemaSpec.Element"/> child member of the new node.
        /// </param>
        /// <param name="elementItem">
        /// A node to use as the <see cref="OraXMLSchemaSpec.ElementItem"/> child member of the new node.
        /// </param>
        /// <param name="storeAll">
        /// A node to use as the <see cref="OraXMLSchemaSpec.StoreAll"/> child member of the new node.
        /// </param>
        /// <param name="nonSchema">
        /// A node to use as the <see cref="OraXMLSchemaSpec.NonSchema"/> child member of the new node.
        /// </param>
        /// <param name="anySchema">
        /// A node to use as the <see cref="OraXMLSchemaSpec.AnySchema"/> child member of the new node.
        /// </param>
        /// <param name="id">
        /// A node to use as the <see cref="OraXMLSchemaSpec.Id"/> child member of the new node.
        /// </param>
        /// <param name="trackerTokenSource">
        /// Use only when implementing a compiler pass that live-tracks copy operations. 
        /// You can ignore this parameter safely.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraXMLSchemaSpec Copy(
            Option<OraXmlSchema>? xMLSchema = null, 
            bool? element = null, 
            Option<OraXMLSchemaSpecElementItem>? elementItem = null, 
            Option<OraStoreAllVarrays>? storeAll = null, 
            Option<OraAllowDisallowNonSchema>? nonSchema = null, 
            Option<OraAllowDisallowAnySchema>? anySchema = null, 
            Option<OraXMLSchemaSpecId>? id = null, 
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A null argument keeps the current child and a non-null one replaces it. Element
            // differs because it is a bool?: null keeps Element, true sets
            // AnsiSql.AST.Keyword.Element, and false clears it with Option.Empty. For example,
            // Copy(element: false) yields a node with no Element keyword and the other six
            // children taken from this node.
            var copyInstance = OraEmit.Instance.CreateXMLSchemaSpec(
                xMLSchema.HasValue ? xMLSchema.Value : XMLSchema,
                element.HasValue ? (element.Value ? AnsiSql.AST.Keyword.Element : Option.Empty) : Element,
                elementItem.HasValue ? elementItem.Value : ElementItem,
                storeAll.HasValue ? storeAll.Value : StoreAll,
                nonSchema.HasValue ? nonSchema.Value : NonSchema,
                anySchema.HasValue ? anySchema.Value : AnySchema,
                id.HasValue ? id.Value : Id);
            // Passes the new node and the optional tracker token source to TrackCopy before
            // returning the copy.
            TrackCopy(copyInstance, trackerTokenSource);
            return copyInstance;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each child through ctx.Apply in slot order and builds a new node from the
            // results through OraEmit rather than changing this one.
            return OraEmit.Instance.CreateXMLSchemaSpec(ctx.Apply(XMLSchema), ctx.Apply(Element), ctx.Apply(ElementItem), ctx.Apply(StoreAll), ctx.Apply(NonSchema), ctx.Apply(AnySchema), ctx.Apply(Id));
        }
        
        /// <summary>
        /// Backs the static Factory property by supplying the two error-node constructors and a
        /// Builder seeded from a given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXMLSchemaSpec, OraXMLSchemaSpec.Builder>
        {
            protected override OraXMLSchemaSpec CreateErrorNode(ref LocationInfo location)
            {
                return new OraXMLSchemaSpec(ref location);
            }
            
            protected override OraXMLSchemaSpec CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXMLSchemaSpec(text);
            }
            
            public override OraXMLSchemaSpec.Builder CreateBuilder(OraXMLSchemaSpec node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Export registers the serializer with MEF as an ISerializerDelegate so a composition
        /// container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraXMLSchemaSpec>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(OraXMLSchemaSpec node, 
                SerializerContext ctx)
            {
                // Writes the children in slot order. CreateObject reads them back in the same
                // order, so the two lists must change together.
                node.XMLSchema.Serialize(ctx);
                node.Element.Serialize(ctx);
                node.ElementItem.Serialize(ctx);
                node.StoreAll.Serialize(ctx);
                node.NonSchema.Serialize(ctx);
                node.AnySchema.Serialize(ctx);
                node.Id.Serialize(ctx);
            }
            
            protected override OraXMLSchemaSpec CreateObject(SerializerContext ctx)
            {
                Option<OraXmlSchema> xMLSchema = 
                    Option<OraXmlSchema>.Read(ctx);
                Option<SqlKeyword> element = 
                    Option<SqlKeyword>.Read(ctx);
                Option<OraXMLSchemaSpecElementItem> elementItem = 
                    Option<OraXMLSchemaSpecElementItem>.Read(ctx);
                Option<OraStoreAllVarrays> storeAll = 
                    Option<OraStoreAllVarrays>.Read(ctx);
                Option<OraAllowDisallowNonSchema> nonSchema = 
                    Option<OraAllowDisallowNonSchema>.Read(ctx);
                Option<OraAllowDisallowAnySchema> anySchema = 
                    Option<OraAllowDisallowAnySchema>.Read(ctx);
                Option<OraXMLSchemaSpecId> id = 
                    Option<OraXMLSchemaSpecId>.Read(ctx);
                // Uses the unlocated constructor with filler 0, so the rebuilt node gets no
                // location from this method and skips MemberValidation.
                return new OraXMLSchemaSpec(xMLSchema, element, elementItem, storeAll, nonSchema, anySchema, id, 0);
            }
        }
        
        /// <summary>
        /// Each node child is held in a BaseBuilder.Member that carries a finished value, a nested
        /// builder, or both. Element is a nullable bool field instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXMLSchemaSpec>
        {
            // private member
            private BaseBuilder.Member<OraXmlSchema> xMLSchema;
            
            // private member
            private bool? element;
            
            // private member
            private BaseBuilder.Member<OraXMLSchemaSpecElementItem> elementItem;
            
            // private member
            private BaseBuilder.Member<OraStoreAllVarrays> storeAll;
            
            // private member
            private BaseBuilder.Member<OraAllowDisallowNonSchema> nonSchema;
            
            // private member
            private BaseBuilder.Member<OraAllowDisallowAnySchema> anySchema;
            
            // private member
            private BaseBuilder.Member<OraXMLSchemaSpecId> id;
            
            public Builder(OraXMLSchemaSpec? origin = null) : base(origin)
            {
                // Seeds only the children the origin has, so the rest stay empty. Element becomes
                // true when the origin has the keyword and otherwise stays null, and BuildImpl
                // hands that null to Copy, which then keeps the origin's Element.
                if (origin != default)
                {
                    if (origin.XMLSchema.HasValue)
                    {
                        this.xMLSchema.Value = origin.XMLSchema.Value;
                    }
                    if (origin.Element.HasValue)
                    {
                        this.element = origin.Element.HasValue;
                    }
                    if (origin.ElementItem.HasValue)
                    {
                        this.elementItem.Value = origin.ElementItem.Value;
                    }
                    if (origin.StoreAll.HasValue)
                    {
                        this.storeAll.Value = origin.StoreAll.Value;
                    }
                    if (origin.NonSchema.HasValue)
                    {
                        this.nonSchema.Value = origin.NonSchema.Value;
                    }
                    if (origin.AnySchema.HasValue)
                    {
                        this.anySchema.Value = origin.AnySchema.Value;
                    }
                    if (origin.Id.HasValue)
                    {
                        this.id.Value = origin.Id.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.XMLSchemaSpec;
                }
            }
            public OraXmlSchema XMLSchema
            {
                get
                {
                    return this.xMLSchema.Value;
                }
                set
                {
                    // SetValue receives this builder as well as the value, so the member can mark
                    // its owner as modified.
                    this.xMLSchema.SetValue(value, this);
                }
            }
            public TBuilder GetXMLSchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraXmlSchema
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by ref so the base helper can work on the field itself rather
                // than on a copy.
                return GetBuilder<OraXmlSchema, TNode, TBuilder>(factory, ref this.xMLSchema);
            }
            public void SetXMLSchemaBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraXmlSchema
            {
                this.xMLSchema.SetBuilder(builder, this);
            }
            public MemberProxy<OraXmlSchema> GetXMLSchemaSlot()
            {
                // The static ref-returning lambda lets the proxy reach the xMLSchema field itself
                // without capturing this builder.
                return CreateMemberProxy<OraXMLSchemaSpec.Builder, OraXmlSchema>(this, static _ => ref _.xMLSchema);
            }
            public bool? Element
            {
                get
                {
                    return this.element;
                }
                set
                {
                    // Element is a plain field rather than a Member, so the setter calls
                    // SetModified itself instead of relying on SetValue.
                    this.element = value;
                    this.SetModified();
                }
            }
            public OraXMLSchemaSpecElementItem ElementItem
            {
                get
                {
                    return this.elementItem.Value;
                }
                set
                {
                    this.elementItem.SetValue(value, this);
                }
            }
            public TBuilder GetElementItemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraXMLSchemaSpecElementItem
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraXMLSchemaSpecElementItem, TNode, TBuilder>(factory, ref this.elementItem);
            }
            /// <summary>
            /// Overload that uses OraXMLSchemaSpecElementItem.Factory for the caller; no other
            /// child has a parameterless builder getter.
            /// </summary>
            public OraXMLSchemaSpecElementItem.Builder GetElementItemBuilder()
            {
                return this.GetElementItemBuilder<OraXMLSchemaSpecElementItem, OraXMLSchemaSpecElementItem.Builder>(OraXMLSchemaSpecElementItem.Factory);
            }
            public void SetElementItemBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraXMLSchemaSpecElementItem
            {
                this.elementItem.SetBuilder(builder, this);
            }
            public MemberProxy<OraXMLSchemaSpecElementItem> GetElementItemSlot()
            {
                return CreateMemberProxy<OraXMLSchemaSpec.Builder, OraXMLSchemaSpecElementItem>(this, static _ => ref _.elementItem);
            }
            /// <summary>
            /// StoreAll, NonSchema, AnySchema and Id follow the same pattern: a getter reading
            /// Member.Value, a setter using SetValue, builder getters and setters, and a slot
            /// proxy.
            /// </summary>
            public OraStoreAllVarrays StoreAll
            {
                get
                {
                    return this.storeAll.Value;
                }
                set
                {
                    this.storeAll.SetValue(value, this);
                }
            }
            public TBuilder GetStoreAllBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraStoreAllVarrays
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraStoreAllVarrays, TNode, TBuilder>(factory, ref this.storeAll);
            }
            public void SetStoreAllBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraStoreAllVarrays
            {
                this.storeAll.SetBuilder(builder, this);
            }
            public MemberProxy<OraStoreAllVarrays> GetStoreAllSlot()
            {
                return CreateMemberProxy<OraXMLSchemaSpec.Builder, OraStoreAllVarrays>(this, static _ => ref _.storeAll);
            }
            public OraAllowDisallowNonSchema NonSchema
            {
                get
                {
                    return this.nonSchema.Value;
                }
                set
                {
                    this.nonSchema.SetValue(value, this);
                }
            }
            public TBuilder GetNonSchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraAllowDisallowNonSchema
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraAllowDisallowNonSchema, TNode, TBuilder>(factory, ref this.nonSchema);
            }
            public void SetNonSchemaBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraAllowDisallowNonSchema
            {
                this.nonSchema.SetBuilder(builder, this);
            }
            public MemberProxy<OraAllowDisallowNonSchema> GetNonSchemaSlot()
            {
                return CreateMemberProxy<OraXMLSchemaSpec.Builder, OraAllowDisallowNonSchema>(this, static _ => ref _.nonSchema);
            }
            public OraAllowDisallowAnySchema AnySchema
            {
                get
                {
                    return this.anySchema.Value;
                }
                set
                {
                    this.anySchema.SetValue(value, this);
                }
            }
            public TBuilder GetAnySchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraAllowDisallowAnySchema
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraAllowDisallowAnySchema, TNode, TBuilder>(factory, ref this.anySchema);
            }
            public void SetAnySchemaBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraAllowDisallowAnySchema
            {
                this.anySchema.SetBuilder(builder, this);
            }
            public MemberProxy<OraAllowDisallowAnySchema> GetAnySchemaSlot()
            {
                return CreateMemberProxy<OraXMLSchemaSpec.Builder, OraAllowDisallowAnySchema>(this, static _ => ref _.anySchema);
            }
            /// <summary>
            /// Assigning a value goes through SetValue, just as the other node children do, so the
            /// builder is marked modified in the same way.
            /// </summary>
            public OraXMLSchemaSpecId Id
            {
                get
                {
                    return this.id.Value;
                }
                set
                {
                    this.id.SetValue(value, this);
                }
            }
            public TBuilder GetIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraXMLSchemaSpecId
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraXMLSchemaSpecId, TNode, TBuilder>(factory, ref this.id);
            }
            public void SetIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraXMLSchemaSpecId
            {
                this.id.SetBuilder(builder, this);
            }
            public MemberProxy<OraXMLSchemaSpecId> GetIdSlot()
            {
                return CreateMemberProxy<OraXMLSchemaSpec.Builder, OraXMLSchemaSpecId>(this, static _ => ref _.id);
            }

            /// <summary>
            /// For each child, a nested builder is built if one is set, and otherwise the stored
            /// value is used; the same rule applies in both branches below.
            /// </summary>
            protected override OraXMLSchemaSpec BuildImpl()
            {
                if(Origin != default)
                {
                    // With an origin, the node is built by copying it. Each resolved child is
                    // wrapped through Option.New, Element is passed as the nullable bool, and
                    // CopyTrackerToken goes to Copy for tracking.
                    return Origin.Copy(xMLSchema: Option.New(xMLSchema.Builder?.Build() ?? xMLSchema.Value), element: element, elementItem: Option.New(elementItem.Builder?.Build() ?? elementItem.Value), storeAll: Option.New(storeAll.Builder?.Build() ?? storeAll.Value), nonSchema: Option.New(nonSchema.Builder?.Build() ?? nonSchema.Value), anySchema: Option.New(anySchema.Builder?.Build() ?? anySchema.Value), id: Option.New(id.Builder?.Build() ?? id.Value), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the resolved children and the builder's Comments go to
                    // OraEmit.Instance.XMLSchemaSpec, and Element is passed as the nullable bool.
                    return OraEmit.Instance.XMLSchemaSpec(xMLSchema.Builder?.Build() ?? xMLSchema.Value, element, elementItem.Builder?.Build() ?? elementItem.Value, storeAll.Builder?.Build() ?? storeAll.Value, nonSchema.Builder?.Build() ?? nonSchema.Value, anySchema.Builder?.Build() ?? anySchema.Value, id.Builder?.Build() ?? id.Value, Comments);
                }
                catch(ArgumentNullException exception)
                {
                    // An ArgumentNullException raised while creating the node is rethrown as the
                    // exception from GetMissingMemberException.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
