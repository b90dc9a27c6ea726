/*
 * Represents one workflow variable as an immutable node with two required literals, Name and
 * UserDefined, and five optional ones, and moves it between XML attributes, a binary serializer
 * and a mutable builder. ReadFrom turns each attribute of the current element into an InfPcLiteral
 * and passes them to InfPcEmit. WriteTo writes the same attribute names back and leaves out
 * options that have no value. Tree tooling reaches the members by position through GetSlot and
 * rebuilds nodes through Copy and Replace, both of which go through InfPcEmit. Builder holds each
 * member as a plain value or a nested builder and turns them back into a node in BuildImpl,
 * copying from its origin node when it has one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST {
    
    public partial class InfPcWorkflowVariable : InfPcCompound {
        #pragma warning disable
        #line 1 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Cache behind the Factory property, which creates it on first access and returns that
        /// same instance on every later access.
        /// </summary>
        private static NodeFactory factory;
        #line default
        #pragma warning restore

        #pragma warning disable
        #line 1 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Required member: the constructors that take members reject null here through
        /// MemberValidation, and WriteTo always writes it as the NAME attribute.
        /// </summary>
        public readonly InfPcLiteral Name;
        #line default
        #pragma warning restore
        
        
        #pragma warning disable
        #line 2 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Optional members such as this one are Option values: ReadFrom stores Empty when the
        /// attribute is missing, and WriteTo writes the attribute only when a value is present.
        /// </summary>
        public readonly Option<InfPcLiteral> Description;
        #line default
        #pragma warning restore
        
        
        #pragma warning disable
        #line 3 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Second required member, checked for null after Name and always written as the
        /// USERDEFINED attribute.
        /// </summary>
        public readonly InfPcLiteral UserDefined;
        #line default
        #pragma warning restore
        
        
        #pragma warning disable
        #line 4 "..\..\SnowConvert.InfPc.Ast.ast"
        public readonly Option<InfPcLiteral> DataType;
        #line default
        #pragma warning restore
        
        
        #pragma warning disable
        #line 5 "..\..\SnowConvert.InfPc.Ast.ast"
        public readonly Option<InfPcLiteral> DefaultValue;
        #line default
        #pragma warning restore
        
        
        #pragma warning disable
        #line 6 "..\..\SnowConvert.InfPc.Ast.ast"
        public readonly Option<InfPcLiteral> IsPersistent;
        #line default
        #pragma warning restore
        
        
        #pragma warning disable
        #line 7 "..\..\SnowConvert.InfPc.Ast.ast"
        public readonly Option<InfPcLiteral> IsNull;
        #line default
        #pragma warning restore

        #pragma warning disable
        #line 9 "..\..\SnowConvert.InfPc.Ast.ast"
        public const String NodeName = "WorkflowVariable";
        #line default
        #pragma warning restore

        #pragma warning disable
        #line 11 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Reads the element the reader is positioned on, using its attributes only. The switch is
        /// case sensitive and knows exactly seven names, so any other name, or a known name in a
        /// different case, throws InvalidOperationException before a node is built.
        /// </summary>
        public static InfPcWorkflowVariable ReadFrom(XmlReader reader) {
            #line default
            #pragma warning restore



            // Each local stays null until its attribute is seen, and null later serves as the
            // signal that the attribute was absent.
            InfPcLiteral name = null;
            InfPcLiteral userDefined = null;
            InfPcLiteral description = null;
            InfPcLiteral datatype = null;
            InfPcLiteral defaultValue = null;
            InfPcLiteral isPersistent = null;
            InfPcLiteral isNull = null;

            // With zero attributes the loop body never runs and every local stays null, so Name
            // and UserDefined reach the factory as null.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // Every value is converted to a literal in the same way before its attribute name
                // is inspected, so the conversion also runs for an attribute that then throws as
                // unexpected.
                var val = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME": name = val; break;
                        case "DESCRIPTION": description = val; break;
                        case "USERDEFINED": userDefined = val; break;
                        case "DATATYPE": datatype = val; break;
                        case "DEFAULTVALUE": defaultValue = val; break;
                        case "ISPERSISTENT": isPersistent = val; break;
                        case "ISNULL": isNull = val; break;
                    // Unknown attributes abort the read instead of being skipped, so supporting a
                    // new attribute in the input needs a case here and a member on the node.
                    default: throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // After the loop the reader sits on the last attribute visited; Read moves it on past
            // the element start, so the caller continues from the following node. This has to come
            // after the loop, because the attributes can no longer be read once the reader
            // advances.
            reader.Read();
            // Missing optional attributes become Option.Empty and present ones are wrapped by the
            // conditional. For an element carrying only NAME and USERDEFINED, the result has those
            // two members set and all five options empty. The arguments follow the order name,
            // description, userDefined, then the remaining options.
            return InfPcEmit.Instance.CreateWorkflowVariable(name, description != null ? description : Option<InfPcLiteral>.Empty, userDefined, datatype != null ? datatype : Option<InfPcLiteral>.Empty, defaultValue != null ? defaultValue : Option<InfPcLiteral>.Empty, isPersistent != null ? isPersistent : Option<InfPcLiteral>.Empty, isNull != null ? isNull : Option<InfPcLiteral>.Empty);
        }

        #pragma warning disable
        #line 20 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Writes one element made only of attributes, with no child content. The attribute names
        /// are the ones ReadFrom accepts, so ReadFrom can read this output back.
        /// </summary>
        public override void WriteTo(XmlWriter writer) {
            #line default
            #pragma warning restore
            writer.WriteStartElement("WORKFLOWVARIABLE");
            // Required attributes are written unconditionally, each from the literal's Value
            // converted with AsString.
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            // An option adds its attribute only when it holds a value, so an absent option
            // produces no attribute at all rather than an empty one, and ReadFrom reads it back as
            // Empty.
            Description.IfSome(val =>     writer.WriteAttributeString("DESCRIPTION", val.Value.AsString()));
            writer.WriteAttributeString("USERDEFINED", UserDefined.Value.AsString());
            DataType.IfSome(val =>     writer.WriteAttributeString("DATATYPE", val.Value.AsString()));
            DefaultValue.IfSome(val =>     writer.WriteAttributeString("DEFAULTVALUE", val.Value.AsString()));
            IsPersistent.IfSome(val =>     writer.WriteAttributeString("ISPERSISTENT", val.Value.AsString()));
            IsNull.IfSome(val =>     writer.WriteAttributeString("ISNULL", val.Value.AsString()));
            // Closes the element; because nothing was written between start and end, XmlWriter
            // emits it in the short self-closing form.
            writer.WriteEndElement(); 
        }
    }
    #pragma warning restore
    #line hidden

    public partial class InfPcWorkflowVariable : InfPcCompound {
        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// MemberValidation runs inside the constructor-initializer arguments, so nulls are
        /// rejected before the field-assigning constructor executes. It either returns true or
        /// throws, so the conditional always passes name through unchanged. The trailing 0 selects
        /// the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcWorkflowVariable(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral userDefined, Option<InfPcLiteral> dataType, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> isPersistent, Option<InfPcLiteral> isNull)
            : this(MemberValidation(name, userDefined) ? name : default(InfPcLiteral), description! , userDefined, dataType! , defaultValue! , isPersistent! , isNull! , 0) {
            }
            #line default
            #pragma warning restore

        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Checks Name first, then UserDefined, and throws ArgumentNullException naming the first
        /// null member it finds. If both are null, only Name is reported. The five optional members
        /// are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name, InfPcLiteral userDefined) {
            #line default
            #pragma warning restore
            string missingNode =
                name == null ? nameof(Name) :
                userDefined == null ? nameof(UserDefined) :
                null;
            if (missingNode != null)
            {
                throw new ArgumentNullException(missingNode, $"{nameof(global::Snowflake.SnowConvert.InfPc.AST.InfPcWorkflowVariable)} must not contain null members.");
            }
            
            return true;
        }
        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Assigns the members without any validation. The int parameter is never read; it only
        /// gives this overload a signature distinct from the internal constructor with the same
        /// seven members. The serializer calls it directly, so deserialized nodes bypass
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowVariable(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral userDefined, Option<InfPcLiteral> dataType, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> isPersistent, Option<InfPcLiteral> isNull, int __filler)
            : base(0) {
            this.Name = name;
            this.Description = description;
            this.UserDefined = userDefined;
            this.DataType = dataType;
            this.DefaultValue = defaultValue;
            this.IsPersistent = isPersistent;
            this.IsNull = isNull;
        }
        #line default
        #pragma warning restore

        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Applies the same validation as the first internal constructor and also records source
        /// location, passing it by reference to the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcWorkflowVariable(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral userDefined, Option<InfPcLiteral> dataType, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> isPersistent, Option<InfPcLiteral> isNull, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, userDefined) ? name : default(InfPcLiteral), description! , userDefined, dataType! , defaultValue! , isPersistent! , isNull! ) {
            }
            #line default
            #pragma warning restore

        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Passes false as the base error flag, which marks a normal node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowVariable(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral userDefined, Option<InfPcLiteral> dataType, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> isPersistent, Option<InfPcLiteral> isNull)
            : base(ref locationInfo, false) {
            this.Name = name;
            this.Description = description;
            this.UserDefined = userDefined;
            this.DataType = dataType;
            this.DefaultValue = defaultValue;
            this.IsPersistent = isPersistent;
            this.IsNull = isNull;
        }
        #line default
        #pragma warning restore

        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Sets the location and an explicit error flag but assigns no members, so every member
        /// field keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowVariable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
            }
            #line default
            #pragma warning restore

        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Error node made from raw text atoms, used by NodeFactory.CreateErrorNode; no member
        /// field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcWorkflowVariable(Sequence<PlainAtom> text)
            : base(text) {
            }
            #line default
            #pragma warning restore

        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Error node for a location: it passes true as the error flag and assigns no members.
        /// NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcWorkflowVariable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
            }
            #line default
            #pragma warning restore

        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Wraps a single atom through the base constructor; no member field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowVariable(PlainAtom node) : base(node) { }
            #line default
            #pragma warning restore
    }
    #pragma warning restore
    #line hidden

    public partial class InfPcWorkflowVariable : InfPcCompound {
        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Builder.TypeId returns the same InfPcConstants.WorkflowVariable value, and the two
        /// should stay equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return InfPcConstants.WorkflowVariable; } }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Gives positional access for tree tooling. Indices 0 to 6 follow the member declaration
        /// order and must stay in step with SlotCount. Required members fill the slot directly,
        /// while options fill it through Option.Fill. Any index outside 0 to 6, negative ones
        /// included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(Name);
                case 1: return Description.Fill(ref slot);
                case 2: return slot.Fill(UserDefined);
                case 3: return DataType.Fill(ref slot);
                case 4: return DefaultValue.Fill(ref slot);
                case 5: return IsPersistent.Fill(ref slot);
                case 6: return IsNull.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        #line default
        #pragma warning restore

        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Must equal the number of cases GetSlot handles, which is seven (indices 0 to 6).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Shared factory that NodeFactory backs, used to create error nodes and builders for this
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcWorkflowVariable, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); } 
        }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Returns a new node with selected members replaced; a null argument keeps the current
        /// member. The options take a nullable Option, so passing Option&lt;InfPcLiteral&gt;.Empty
        /// clears a member while null leaves it alone. For example, Copy(isNull:
        /// Option&lt;InfPcLiteral&gt;.Empty) returns a node equal in every member except IsNull,
        /// which is empty. Required members cannot be cleared this way, because null always means
        /// keep.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcWorkflowVariable Copy(InfPcLiteral name = null, Option<InfPcLiteral>? description = null, InfPcLiteral userDefined = null, Option<InfPcLiteral>? dataType = null, Option<InfPcLiteral>? defaultValue = null, Option<InfPcLiteral>? isPersistent = null, Option<InfPcLiteral>? isNull = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            InfPcWorkflowVariable result = InfPcEmit.Instance.CreateWorkflowVariable(name ?? this.Name, description != null ? description.Value : this.Description, userDefined ?? this.UserDefined, dataType != null ? dataType.Value : this.DataType, defaultValue != null ? defaultValue.Value : this.DefaultValue, isPersistent != null ? isPersistent.Value : this.IsPersistent, isNull != null ? isNull.Value : this.IsNull);
            // Records the result as a copy of this node, using the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Rebuilds the node with every member passed through the replacer context, in the order
        /// CreateWorkflowVariable takes them; options go to Apply as whole Option values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return InfPcEmit.Instance.CreateWorkflowVariable(ctx.Apply(Name), ctx.Apply(Description), ctx.Apply(UserDefined), ctx.Apply(DataType), ctx.Apply(DefaultValue), ctx.Apply(IsPersistent), ctx.Apply(IsNull));
        }
            #line default
            #pragma warning restore
    }
    #pragma warning restore
    #line hidden

    public partial class InfPcWorkflowVariable : InfPcCompound {
        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Supplies error nodes and builders to the shared Factory; the error nodes it creates
        /// carry no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcWorkflowVariable, Builder> {
            protected override InfPcWorkflowVariable CreateErrorNode(ref LocationInfo location) {
                return new InfPcWorkflowVariable(ref location);
            }
            protected override InfPcWorkflowVariable CreateErrorNode(Sequence<PlainAtom> text) {
                return new InfPcWorkflowVariable(text);
            }
            /// <summary>
            /// The returned builder starts out filled from the given node, as the Builder
            /// constructor describes.
            /// </summary>
            public override Builder CreateBuilder(InfPcWorkflowVariable node) {
                return new Builder(node);

            }
        }
        #line default
        #pragma warning restore

        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Registered through an MEF export as an ISerializerDelegate. Members are written and read
        /// by position, so WriteChildren and CreateObject must keep the same order: Name,
        /// Description, UserDefined, DataType, DefaultValue, IsPersistent, IsNull.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcWorkflowVariable> { 
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Required members are written as nodes through ctx.Write, and options through
            /// Option.Serialize, which Option.Read mirrors on the reading side.
            /// </summary>
            protected override void WriteChildren(InfPcWorkflowVariable node, SerializerContext ctx) {
                ctx.Write(node.Name);
                node.Description.Serialize(ctx);
                ctx.Write(node.UserDefined);
                node.DataType.Serialize(ctx);
                node.DefaultValue.Serialize(ctx);
                node.IsPersistent.Serialize(ctx);
                node.IsNull.Serialize(ctx);
            }
            /// <summary>
            /// Reads the members in the order they were written and calls the protected constructor
            /// with the 0 filler, so MemberValidation does not run on this path.
            /// </summary>
            protected override InfPcWorkflowVariable CreateObject(SerializerContext ctx) {
                return new InfPcWorkflowVariable((InfPcLiteral) ctx.Read(), Option<InfPcLiteral>.Read(ctx), (InfPcLiteral) ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 0);
            }
        }
        #line default
        #pragma warning restore
        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Fixed key that Serializer.Key returns to tag this node type.
        /// </summary>
        private const long uniqueKey = 639276723730933405;
        #line default
        #pragma warning restore

        #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
        /// <summary>
        /// Mutable counterpart of the node. Each member sits in a Member field that can hold either
        /// a value or a nested builder, and BuildImpl resolves these into an immutable node. The
        /// new modifier hides the inherited Builder name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<InfPcWorkflowVariable> {
            /// <summary>
            /// With no origin, every member starts unset. With an origin, the required members are
            /// copied directly and options only when they hold a value, so an absent option stays
            /// unset in the builder.
            /// </summary>
            public Builder(InfPcWorkflowVariable origin = null) : base(origin) {
                if(origin == null) return;
                this.name.Value = origin.Name;
                if(origin.Description.HasValue) this.description.Value = origin.Description.Value;
                this.userDefined.Value = origin.UserDefined;
                if(origin.DataType.HasValue) this.dataType.Value = origin.DataType.Value;
                if(origin.DefaultValue.HasValue) this.defaultValue.Value = origin.DefaultValue.Value;
                if(origin.IsPersistent.HasValue) this.isPersistent.Value = origin.IsPersistent.Value;
                if(origin.IsNull.HasValue) this.isNull.Value = origin.IsNull.Value;
            }
            public override int TypeId {
                get { return InfPcConstants.WorkflowVariable; }
            }
            #line default
            #pragma warning restore
            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            /// <summary>
            /// Holds either a literal or a nested builder for Name; the Name property,
            /// GetNameBuilder, SetNameBuilder and GetNameSlot all operate on this one field.
            /// </summary>
            private Member<InfPcLiteral> name;
            #line default
            #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public InfPcLiteral Name {
                get { return this.name.Value; }
                // Null is rejected because Name is required; the setters for the optional members
                // accept null.
                set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }
                #line default
                #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            /// <summary>
            /// Returns a nested builder for Name, obtained from the factory through the base
            /// GetBuilder, which works on this field by reference.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.name);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            /// <summary>
            /// Attaches an existing builder as the source for Name in place of a plain value.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.name.SetBuilder(builder, this);
            }
            #line default
            #pragma warning restore

            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            /// <summary>
            /// Returns a proxy over the name field. The static lambda returns the field by
            /// reference, so the proxy reads and writes the builder's own storage without capturing
            /// any state.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot() {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            private Member<InfPcLiteral> description;
            #line default
            #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public InfPcLiteral Description {
                get { return this.description.Value; }
                // Accepts null, unlike the Name setter, because Description is optional.
                set { this.description.SetValue(value, this); }
            }
                #line default
                #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            /// <summary>
            /// Same pattern as GetNameBuilder, applied to the description field.
            /// </summary>
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.description);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.description.SetBuilder(builder, this);
            }
            #line default
            #pragma warning restore

            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public MemberProxy<InfPcLiteral> GetDescriptionSlot() {
                return CreateMemberProxy(this, static builder => ref builder.description);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            private Member<InfPcLiteral> userDefined;
            #line default
            #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public InfPcLiteral UserDefined {
                get { return this.userDefined.Value; }
                // Rejects null, as the Name setter does, because UserDefined is required.
                set { this.userDefined.SetValue(value ?? throw new ArgumentNullException(nameof(value), "UserDefined value can't be null."), this); }
            }
                #line default
                #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public TBuilder GetUserDefinedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.userDefined);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public void SetUserDefinedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.userDefined.SetBuilder(builder, this);
            }
            #line default
            #pragma warning restore

            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public MemberProxy<InfPcLiteral> GetUserDefinedSlot() {
                return CreateMemberProxy(this, static builder => ref builder.userDefined);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            private Member<InfPcLiteral> dataType;
            #line default
            #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public InfPcLiteral DataType {
                get { return this.dataType.Value; }
                // Accepts null because DataType is optional; DefaultValue, IsPersistent and IsNull
                // below behave the same way.
                set { this.dataType.SetValue(value, this); }
            }
                #line default
                #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dataType);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.dataType.SetBuilder(builder, this);
            }
            #line default
            #pragma warning restore

            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public MemberProxy<InfPcLiteral> GetDataTypeSlot() {
                return CreateMemberProxy(this, static builder => ref builder.dataType);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            private Member<InfPcLiteral> defaultValue;
            #line default
            #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public InfPcLiteral DefaultValue {
                get { return this.defaultValue.Value; }
                set { this.defaultValue.SetValue(value, this); }
            }
                #line default
                #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public TBuilder GetDefaultValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.defaultValue);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public void SetDefaultValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.defaultValue.SetBuilder(builder, this);
            }
            #line default
            #pragma warning restore

            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public MemberProxy<InfPcLiteral> GetDefaultValueSlot() {
                return CreateMemberProxy(this, static builder => ref builder.defaultValue);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            private Member<InfPcLiteral> isPersistent;
            #line default
            #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public InfPcLiteral IsPersistent {
                get { return this.isPersistent.Value; }
                set { this.isPersistent.SetValue(value, this); }
            }
                #line default
                #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public TBuilder GetIsPersistentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.isPersistent);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public void SetIsPersistentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.isPersistent.SetBuilder(builder, this);
            }
            #line default
            #pragma warning restore

            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public MemberProxy<InfPcLiteral> GetIsPersistentSlot() {
                return CreateMemberProxy(this, static builder => ref builder.isPersistent);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            private Member<InfPcLiteral> isNull;
            #line default
            #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public InfPcLiteral IsNull {
                get { return this.isNull.Value; }
                set { this.isNull.SetValue(value, this); }
            }
                #line default
                #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public TBuilder GetIsNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.isNull);
            }
            #line default
            #pragma warning restore
            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public void SetIsNullBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.isNull.SetBuilder(builder, this);
            }
            #line default
            #pragma warning restore

            #pragma warning disable
        #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            public MemberProxy<InfPcLiteral> GetIsNullSlot() {
                return CreateMemberProxy(this, static builder => ref builder.isNull);
            }
            #line default
            #pragma warning restore

            #pragma warning disable
            #line 16 "..\..\SnowConvert.InfPc.Ast.ast"
            /// <summary>
            /// With an origin, the node is built through Origin.Copy, so it is tracked as a copy
            /// through CopyTrackerToken. Each option is passed as a present Option argument, never
            /// null, so Copy takes it from the builder's state rather than keeping Origin's value.
            /// </summary>
            protected override InfPcWorkflowVariable BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        (name.GetValue() ),
                        Option.New(description.Builder?.Build() ?? description.Value  ),
                        (userDefined.GetValue() ),
                        Option.New(dataType.Builder?.Build() ?? dataType.Value  ),
                        Option.New(defaultValue.Builder?.Build() ?? defaultValue.Value  ),
                        Option.New(isPersistent.Builder?.Build() ?? isPersistent.Value  ),
                        Option.New(isNull.Builder?.Build() ?? isNull.Value  ),
                        CopyTrackerToken);
                }
                // Without an origin, the node comes from InfPcEmit.WorkflowVariable. That call
                // takes userDefined second, unlike CreateWorkflowVariable, so keep the argument
                // order in mind when editing.
                try {
                    return InfPcEmit.Instance.WorkflowVariable(
                        (name.GetValue() ),
                        (userDefined.GetValue() ),
                        (description.Builder?.Build() ?? description.Value  ),
                        (dataType.Builder?.Build() ?? dataType.Value  ),
                        (defaultValue.Builder?.Build() ?? defaultValue.Value  ),
                        (isPersistent.Builder?.Build() ?? isPersistent.Value  ),
                        (isNull.Builder?.Build() ?? isNull.Value  )
                        );
                }
                catch (ArgumentNullException ex) {
                    // An ArgumentNullException raised for a missing required member is converted
                    // by GetMissingMemberException, and that result is thrown instead; other
                    // exception types pass through unchanged.
                    throw GetMissingMemberException(ex);
                }
            }
            #line default
            #pragma warning restore
        }
    }
    #pragma warning restore
}
