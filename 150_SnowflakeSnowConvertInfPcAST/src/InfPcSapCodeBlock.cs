/*
 * An abstract syntax tree node for a SAP code block element. It has two required literal children,
 * Name and DsqInstName, and two optional ones, Description and CodeBlockContent. The nested
 * Builder edits a node or assembles a new one. NodeFactory creates error nodes and builders.
 * Serializer stores the children in binary form, and ReadFrom/WriteTo map the node to and from a
 * SAPCODEBLOCK XML element. Every path keeps the same child order (Name, Description,
 * CodeBlockContent, DsqInstName): slot indexes, serializer writes and constructor parameters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;


namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Node holding four readonly children; the validating constructors reject a null Name or
    /// DsqInstName, while the optional children are carried as Option values.
    /// </summary>
    public class InfPcSapCodeBlock : InfPcCompound
    {
        #region Members
        public readonly InfPcLiteral Name;
        public readonly Option<InfPcLiteral> Description;
        public readonly Option<InfPcLiteral> CodeBlockContent;
        public readonly InfPcLiteral DsqInstName;
		#endregion

        #region Builder
        /// <summary>
        /// Mutable counterpart of the node; when created from an origin node, BuildImpl produces a
        /// copy of that origin instead of a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<InfPcSapCodeBlock>
        {
            #region Fields
            Member<InfPcLiteral> name;
            Member<InfPcLiteral> description;
            Member<InfPcLiteral> codeBlockContent;
            Member<InfPcLiteral> dsqInstName;
            static MemberAccessor<InfPcLiteral, Builder> name_accessor;
            static MemberAccessor<InfPcLiteral, Builder> description_accessor;
            static MemberAccessor<InfPcLiteral, Builder> codeBlockContent_accessor;
            static MemberAccessor<InfPcLiteral, Builder> dsqInstName_accessor;
            #endregion

            /// <summary>
            /// Optional members are copied only when the origin's Option has a value, so an absent
            /// description or code block leaves the builder member unset.
            /// </summary>
            public Builder(InfPcSapCodeBlock origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    if (origin.Description.HasValue)
                    {
                        this.description.Value = origin.Description.Value;
                    }
                    if (origin.CodeBlockContent.HasValue)
                    {
                        this.codeBlockContent.Value = origin.CodeBlockContent.Value;
                    }
                    this.dsqInstName.Value = origin.DsqInstName;
                }
            }

            /// <summary>
            /// Reports the same type constant as the node's AstType, which ties the builder to this
            /// node kind.
            /// </summary>
            public override int TypeId
            {
                get { return InfPcConstants.SapCodeBlock; }
            }

            #region Members
            public InfPcLiteral Name
            {
                get { return this.name.Value; }
                // Required member: assigning null throws immediately here instead of failing later
                // in BuildImpl.
                set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }
            /// <summary>
            /// Hands back a child builder obtained through the factory and bound to the name member
            /// by reference, so edits made through it are picked up at build time.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory: factory, member: ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.name.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetNameSlot()
            {
                // The accessor is created on first use and cached in a static field shared by all
                // builders; its ref-returning lambda lets the proxy read and write this builder's
                // own member.
                return CreateMemberProxy(owner: this, accessor: name_accessor ?? (name_accessor = new MemberAccessor<InfPcLiteral, Builder>(b => ref b.name)));
            }
            public InfPcLiteral Description
            {
                get { return this.description.Value; }
                // Unlike Name and DsqInstName, this setter accepts null, because the member is
                // optional on the node.
                set { this.description.SetValue(value, this); }
            }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory: factory, member: ref description);
            }
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.description.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy(owner: this, accessor: description_accessor ?? (description_accessor = new MemberAccessor<InfPcLiteral, Builder>(b => ref b.description)));
            }
            public InfPcLiteral CodeBlockContent
            {
                get { return this.codeBlockContent.Value; }
                set { this.codeBlockContent.SetValue(value, this); }
            }
            public TBuilder GetCodeBlockContentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory: factory, member: ref codeBlockContent);
            }
            public void SetCodeBlockContentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.codeBlockContent.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetCodeBlockContentSlot()
            {
                return CreateMemberProxy(owner: this, accessor: codeBlockContent_accessor ?? (codeBlockContent_accessor = new MemberAccessor<InfPcLiteral, Builder>(b => ref b.codeBlockContent)));
            }
            public InfPcLiteral DsqInstName
            {
                get { return this.dsqInstName.Value; }
                set { this.dsqInstName.SetValue(value ?? throw new ArgumentNullException("value", "DsqInstName value can't be null."), this); }
            }
            public TBuilder GetDsqInstNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory: factory, member: ref dsqInstName);
            }
            public void SetDsqInstNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                this.dsqInstName.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetDsqInstNameSlot()
            {
                return CreateMemberProxy(owner: this, accessor: dsqInstName_accessor ?? (dsqInstName_accessor = new MemberAccessor<InfPcLiteral, Builder>(b => ref b.dsqInstName)));
            }
            #endregion

            /// <summary>
            /// A child builder set on an optional member takes precedence over its plain value;
            /// required members are read through GetValue on both paths.
            /// </summary>
            protected override InfPcSapCodeBlock BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Editing an existing node goes through Origin.Copy, so the copy can be
                    // tracked against the original via CopyTrackerToken.
                    return Origin.Copy(
                        name: this.name.GetValue(),
                        description: Option.New(this.description.Builder?.Build() ?? this.description.Value),
                        codeBlockContent: Option.New(this.codeBlockContent.Builder?.Build() ?? this.codeBlockContent.Value),
                        dsqInstName: this.dsqInstName.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }
                // A required member left unset leads to an ArgumentNullException, which is
                // rethrown through GetMissingMemberException.
                try
                {
                    return InfPcEmit.Instance.SapCodeBlock(
                        name: this.name.GetValue(),
                        dsqInstName: this.dsqInstName.GetValue(),
                        description: this.description.Builder?.Build() ?? this.description.Value,
                        codeBlockContent: this.codeBlockContent.Builder?.Build() ?? this.codeBlockContent.Value);
                }

                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        #region Node Factory
        /// <summary>
        /// Factory registered for this node type; error nodes are built from a location or from raw
        /// text, and CreateBuilder seeds a Builder with the given node as origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcSapCodeBlock, Builder>
        {
            protected override InfPcSapCodeBlock CreateErrorNode(ref LocationInfo location)
            {
                // Uses the constructor that passes isError: true, producing a node with no
                // children set.
                return new InfPcSapCodeBlock(ref location);
            }

            protected override InfPcSapCodeBlock CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcSapCodeBlock(text);
            }

            public override Builder CreateBuilder(InfPcSapCodeBlock node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization code

        /// <summary>
        /// Exported through MEF as a serializer delegate; Key returns the node's uniqueKey constant
        /// to identify this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfPcSapCodeBlock>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Write order must match the read order in CreateObject; the Options serialize
            /// themselves, presumably recording whether a value is present.
            /// </summary>
            protected override void WriteChildren(InfPcSapCodeBlock node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Description.Serialize(ctx);
                node.CodeBlockContent.Serialize(ctx);
                ctx.Write(node.DsqInstName);
            }   

            /// <summary>
            /// Uses the __filler constructor, which skips MemberValidation, so deserialized
            /// children are not rechecked for null.
            /// </summary>
            protected override InfPcSapCodeBlock CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new InfPcSapCodeBlock(
                    name: (InfPcLiteral)ctx.Read(),
                    description: Option<InfPcLiteral>.Read(ctx),
                    codeBlockContent: Option<InfPcLiteral>.Read(ctx),
                    dsqInstName: (InfPcLiteral)ctx.Read(),
                    __filler: 0);
            }
        }
        #endregion

        /// <summary>
        /// Each attribute value is turned into a literal before its name is checked, and any
        /// attribute name other than the four known ones throws InvalidOperationException. A
        /// missing NAME or DSQINSTNAME attribute leaves that variable null and passes it on to
        /// CreateSapCodeBlock unchanged.
        /// </summary>
        public static InfPcSapCodeBlock ReadFrom(XmlReader reader)
        {
            InfPcLiteral name = null;
            InfPcLiteral dsqInstName = null;
            InfPcLiteral description = null;
            InfPcLiteral code = null;
            // For example, NAME="A" DSQINSTNAME="B" with no other attributes yields literals for
            // name and dsqInstName, while description and code stay null and later become empty
            // Options.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var val = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME":
                        name = val;
                        break;
                    case "DSQINSTNAME":
                        dsqInstName = val;
                        break;
                    case "DESCRIPTION":
                        description = val;
                        break;
                    case "CODEBLOCK":
                        code = val;
                        break;
                    default:
                        throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Moves the reader from the last visited attribute to the following node, so the
            // caller continues after this element's start tag.
            reader.Read();
            // A null literal is replaced by Option.Empty; a present literal is passed where an
            // Option is expected.
            return InfPcEmit.Instance.CreateSapCodeBlock(name,
                description is not null ? description : Option<InfPcLiteral>.Empty,
                code is not null ? code : Option<InfPcLiteral>.Empty,
                dsqInstName);
        }

        /// <summary>
        /// Writes an element with no children, using the same attribute names that ReadFrom
        /// accepts. Required attributes are always written; DESCRIPTION and CODEBLOCK appear only
        /// when their Option holds a value.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("SAPCODEBLOCK");
            // Each literal is written as its string form, which ReadFrom turns back into a literal
            // through LiteralFromString.
            writer.WriteAttributeString("NAME", this.Name.Value.AsString());
            writer.WriteAttributeString("DSQINSTNAME", this.DsqInstName.Value.AsString());
            this.Description.IfSome(desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
            this.CodeBlockContent.IfSome(code => writer.WriteAttributeString("CODEBLOCK", code.Value.AsString()));
            writer.WriteEndElement();
        }
  
        public const string NodeName = "SapCodeBlock";
        /// <summary>
        /// Returned by Serializer.Key, so it must stay fixed for data written earlier to be read
        /// back.
        /// </summary>
        const long uniqueKey = 639276723730945600L;

		#region Private / Internal constructors
		/// <summary>
		/// The conditional expression exists only to run MemberValidation inside the constructor
		/// initializer; it either returns true or throws, so name is passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcSapCodeBlock(
            InfPcLiteral name,
            Option<InfPcLiteral> description,
            Option<InfPcLiteral> codeBlockContent,
            InfPcLiteral dsqInstName)
            : this(
                name: MemberValidation(name, dsqInstName) ? name : null,
                description: description,
                codeBlockContent: codeBlockContent,
                dsqInstName: dsqInstName,
                __filler: 0)
        { }

        /// <summary>
        /// Checks Name before DsqInstName, so when both are null the exception names only Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(InfPcLiteral name, InfPcLiteral dsqInstName)
        {
            var parameter =
                (name == null ? "Name" : null) ??
                (dsqInstName == null ? "DsqInstName" : null);
            if (parameter != null)
            {
                throw new ArgumentNullException(parameter, "InfPcSapCodeBlock must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler parameter gives this unvalidated constructor a signature distinct
        /// from the internal validating one with the same four children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapCodeBlock(
            InfPcLiteral name,
            Option<InfPcLiteral> description,
            Option<InfPcLiteral> codeBlockContent,
            InfPcLiteral dsqInstName,
            int __filler)
            : base(0)
        {
            this.Name = name;
            this.Description = description;
            this.CodeBlockContent = codeBlockContent;
            this.DsqInstName = dsqInstName;
        }

        /// <summary>
        /// Validating constructor that also records a source location, delegating to the protected
        /// location constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSapCodeBlock(
            InfPcLiteral name,
            Option<InfPcLiteral> description,
            Option<InfPcLiteral> codeBlockContent,
            InfPcLiteral dsqInstName,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                name: MemberValidation(name, dsqInstName) ? name : null,
                description: description,
                codeBlockContent: codeBlockContent,
                dsqInstName: dsqInstName)
        { }

		/// <summary>
		/// Assigns the children as given; the base is told the node is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSapCodeBlock(
            ref LocationInfo locationInfo,
            InfPcLiteral name,
            Option<InfPcLiteral> description,
            Option<InfPcLiteral> codeBlockContent,
            InfPcLiteral dsqInstName)
            : base(ref locationInfo, isError: false)
        {
            this.Name = name;
            this.Description = description;
            this.CodeBlockContent = codeBlockContent;
            this.DsqInstName = dsqInstName;
        }

        /// <summary>
        /// Lets subclasses choose the error flag themselves; no children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapCodeBlock(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text; all children stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSapCodeBlock(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Location-only error node, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSapCodeBlock(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected InfPcSapCodeBlock(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Interface IAst members
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return InfPcConstants.SapCodeBlock; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Name);
                case 1:
                    return Description.Fill(ref slot);
                case 2:
                    return CodeBlockContent.Fill(ref slot);
                case 3:
                    return slot.Fill(DsqInstName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }
        #endregion

#region Factory and Copy methods
        [ExcludeFromCodeCoverage]
        public new static Factory<InfPcSapCodeBlock, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        static NodeFactory factory;


        /// <summary>
        /// A null argument keeps the current value. The Option parameters are nullable so that not
        /// passing one keeps the current value, while passing Option&lt;InfPcLiteral&gt;.Empty
        /// clears it: Copy(description: Option&lt;InfPcLiteral&gt;.Empty) keeps Name,
        /// CodeBlockContent and DsqInstName but drops the description. Required members cannot be
        /// cleared this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcSapCodeBlock Copy(
            InfPcLiteral name = null,
            Option<InfPcLiteral>? description = null,
            Option<InfPcLiteral>? codeBlockContent = null,
            InfPcLiteral dsqInstName = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var r = InfPcEmit.Instance.CreateSapCodeBlock(
                name: name ?? Name,
                description: description.HasValue ? description.Value : Description,
                codeBlockContent: codeBlockContent.HasValue ? codeBlockContent.Value : CodeBlockContent,
                dsqInstName: dsqInstName ?? DsqInstName);
            // Records the new node as a copy, using the optional token source.
            TrackCopy(r, trackerTokenSource);
            return r;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfPcEmit.Instance.CreateSapCodeBlock(
                name: ctx.Apply(Name),
                description: ctx.Apply(Description),
                codeBlockContent: ctx.Apply(CodeBlockContent),
                dsqInstName: ctx.Apply(DsqInstName));
        }
        #endregion
    }
}
