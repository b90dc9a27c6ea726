/*
 * An immutable syntax-tree node holding five required literals and one optional literal, which it
 * can read from and write to an XML element's attributes, pass through a serializer context, copy,
 * rewrite and rebuild. ReadFrom turns each XML attribute into a literal and hands the set to
 * InfPcEmit.Instance.CreateSeblMvLink. WriteTo emits the same attributes again. The internal
 * constructors reject null required members through MemberValidation before the protected
 * constructors store the fields. GetSlot exposes the children in one fixed order, and the
 * Serializer's write and read order matches it. The nested Builder collects member values or
 * nested builders, and its BuildImpl goes through Copy when it has an origin node and through the
 * emitter when it does not.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Xml;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Instances are never mutated after construction, because every field is readonly, so a change
    /// always produces a new node through Copy, Replace or the Builder.
    /// </summary>
    public class InfPcSeblMvLink : InfPcCompound
    {
        public readonly InfPcLiteral BcName;
        public readonly InfPcLiteral MvLink;
        public readonly InfPcLiteral DestLink;
        public readonly InfPcLiteral DestBc;
        public readonly InfPcLiteral SrcField;
        /// <summary>
        /// An empty PrimaryId is left out of the XML entirely, and slot 5 and the serializer
        /// delegate to the Option itself instead of writing a literal.
        /// </summary>
        public readonly Option<InfPcLiteral> PrimaryId;

        public const string NodeName = "SeblMvLink";

        /// <summary>
        /// Created lazily by the Factory property on first access, not in a static initializer.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// The reader must be positioned on the SeblMvLink element. A required attribute that is
        /// missing stays null here and is passed on as null, while any attribute name outside the
        /// six known ones aborts the read. Both branches leave the reader after the element, so the
        /// caller can keep reading siblings.
        /// </summary>
        public static InfPcSeblMvLink ReadFrom(XmlReader reader)
        {
            InfPcLiteral BcName = null;
            InfPcLiteral MvLink = null;
            InfPcLiteral DestLink = null;
            InfPcLiteral DestBc = null;
            InfPcLiteral SrcField = null;
            InfPcLiteral PrimaryId = null;

            for (int I = 0; I < reader.AttributeCount; I++)
            {
                reader.MoveToAttribute(I);
                // Each value is converted to a literal before its name is checked, so even an
                // unknown attribute is converted before the switch throws on it.
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);

                switch (reader.Name)
                {
                    case "BcName":
                        BcName = value;
                        break;
                    case "MvLink":
                        MvLink = value;
                        break;
                    case "DestLink":
                        DestLink = value;
                        break;
                    case "DestBc":
                        DestBc = value;
                        break;
                    case "SrcField":
                        SrcField = value;
                        break;
                    case "PrimaryId":
                        PrimaryId = value;
                        break;
                    default:
                        // For example, an extra attribute Foo="x" makes the whole element fail
                        // with "Unexpected attribute Foo".
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }

            // After the loop the reader sits on the last attribute. This returns it to the element
            // node, so IsEmptyElement and ReadStartElement test the element rather than an
            // attribute.
            reader.MoveToElement();

            // A self-closing element has no end tag, so a single Read moves past it. Calling
            // ReadStartElement and ReadEndElement here would instead consume the following
            // sibling's markup.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                // A PrimaryId attribute that was absent becomes an empty Option, and one that was
                // present is passed as a present value.
                return  InfPcEmit.Instance.CreateSeblMvLink(BcName, MvLink, DestLink, DestBc, SrcField, 
                    (PrimaryId != null) ? PrimaryId : Option<InfPcLiteral>.Empty);
            }

            // Consumes the start tag so that any child content can be discarded below.
            reader.ReadStartElement();

            // Child nodes carry no data for this node. Skip consumes each child together with its
            // whole subtree, so the loop stops at this element's own end tag.
            while(reader.NodeType != XmlNodeType.EndElement)
            {
                reader.Skip();
            }

            // Consumes the closing tag, leaving the reader in the same place as the empty-element
            // branch.
            reader.ReadEndElement();

            return  InfPcEmit.Instance.CreateSeblMvLink(BcName, MvLink, DestLink, DestBc, SrcField,
                    (PrimaryId != null) ? PrimaryId : Option<InfPcLiteral>.Empty);
        }
        
        /// <summary>
        /// Mirrors ReadFrom, writing the attributes in a fixed order and PrimaryId only when it is
        /// present. No content is written, so XmlWriter produces a self-closing element and a later
        /// ReadFrom takes its empty-element path.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement(NodeName);

            // AsString is called on every required member unconditionally, which depends on the
            // constructors having kept those members non-null.
            writer.WriteAttributeString("BcName", BcName.Value.AsString());
            writer.WriteAttributeString("MvLink", MvLink.Value.AsString());
            writer.WriteAttributeString("DestLink", DestLink.Value.AsString());
            writer.WriteAttributeString("DestBc", DestBc.Value.AsString());
            writer.WriteAttributeString("SrcField", SrcField.Value.AsString());

            // IfSome runs the lambda only when an id exists, so an empty Option writes no
            // attribute at all rather than an empty one.
            PrimaryId.IfSome((id) => 
                writer.WriteAttributeString("PrimaryId", id.Value.AsString()));
            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation runs inside the constructor-chaining argument list, so it throws before
        /// any field is assigned. It either throws or returns true, so bcName always passes through
        /// unchanged and the default branch is never taken. The trailing 0 selects the unchecked
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSeblMvLink(InfPcLiteral bcName, InfPcLiteral mvLink, InfPcLiteral destLink, InfPcLiteral destBc, InfPcLiteral srcField, Option<InfPcLiteral> primaryId)
            : this(MemberValidation(bcName, mvLink, destLink, destBc, srcField) ? bcName : default, mvLink,  destLink,  destBc,  srcField,  primaryId, 0)
        {}

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(InfPcLiteral bcName, InfPcLiteral mvLink, InfPcLiteral destLink, InfPcLiteral destBc, InfPcLiteral srcField)
        {
            // The chain stops at the first null. For example, with both mvLink and destBc null,
            // the exception names "MvLink".
            string param =
                bcName == null ? "BcName" :
                mvLink == null ? "MvLink" :
                destLink == null ? "DestLink" :
                destBc == null ? "DestBc" :
                srcField == null ? "SrcField" :
                null;
            if (param != null)
                throw new ArgumentNullException(param, "InfPcSeblMvLink must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the values without checks. Serializer.CreateObject reaches this overload
        /// directly, so deserialized nodes skip MemberValidation. The filler parameter exists only
        /// to make this signature differ from the validating internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSeblMvLink(InfPcLiteral bcName, InfPcLiteral mvLink, InfPcLiteral destLink, InfPcLiteral destBc, InfPcLiteral srcField, Option<InfPcLiteral> primaryId, int __filler)
            : base(default(int))
        {
            this.BcName = bcName;
            this.MvLink = mvLink;
            this.DestLink = destLink;
            this.DestBc = destBc;
            this.SrcField = srcField;
            this.PrimaryId = primaryId;
        }

        /// <summary>
        /// Same validation as the constructor above, but the node also keeps the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSeblMvLink(InfPcLiteral bcName, InfPcLiteral mvLink, InfPcLiteral destLink, InfPcLiteral destBc, InfPcLiteral srcField, Option<InfPcLiteral> primaryId, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(bcName, mvLink, destLink, destBc, srcField) ? bcName : default, mvLink,  destLink,  destBc,  srcField,  primaryId)
        {}

        /// <summary>
        /// The ref location comes first here to tell this overload apart from the validating one.
        /// Passing false to the base marks a normal node, not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSeblMvLink(ref LocationInfo locationInfo, InfPcLiteral bcName, InfPcLiteral mvLink, InfPcLiteral destLink, InfPcLiteral destBc, InfPcLiteral srcField, Option<InfPcLiteral> primaryId)
            : base(ref locationInfo, false)
        {
            this.BcName = bcName;
            this.MvLink = mvLink;
            this.DestLink = destLink;
            this.DestBc = destBc;
            this.SrcField = srcField;
            this.PrimaryId = primaryId;
        }

        /// <summary>
        /// Leaves every member null and forwards the isError flag unchanged to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSeblMvLink(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// Used by NodeFactory for an error node built from raw text, and all six members stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSeblMvLink(Sequence<PlainAtom> text)
            : base(text)
        {}

        /// <summary>
        /// Used by NodeFactory for a location-only error node. Passing true to the base marks it as
        /// an error, and all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSeblMvLink(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected InfPcSeblMvLink(PlainAtom node)
            : base(node)
        {}

        /// <summary>
        /// Same constant as Builder.TypeId, so a node and its builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return InfPcConstants.SeblMvLink; }
        }

        /// <summary>
        /// The index order 0 to 5 matches SlotCount and the field order in the Serializer. Index 5
        /// delegates to the Option, so an empty PrimaryId fills the slot in its own way. Any index
        /// outside 0 to 5 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(BcName);
                case 1: return slot.Fill(MvLink);
                case 2: return slot.Fill(DestLink);
                case 3: return slot.Fill(DestBc);
                case 4: return slot.Fill(SrcField);
                case 5: return PrimaryId.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<InfPcSeblMvLink, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps this node's current value, so Copy can never set a required member
        /// to null. For primaryId, null means keep, while an explicit Option.Empty clears it. For
        /// example, Copy(destBc: x) keeps the other four literals and PrimaryId. TrackCopy then
        /// links the new node to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcSeblMvLink Copy(InfPcLiteral bcName = null, InfPcLiteral mvLink = null, InfPcLiteral destLink = null, InfPcLiteral destBc = null, InfPcLiteral srcField = null, Option<InfPcLiteral>? primaryId = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = InfPcEmit.Instance.CreateSeblMvLink(bcName ?? this.BcName, mvLink ?? this.MvLink, destLink ?? this.DestLink, destBc ?? this.DestBc, srcField ?? this.SrcField, primaryId.HasValue ? primaryId.Value : this.PrimaryId );

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to all six children, the optional one included, and
            // rebuilds through the emitter so that any validation there runs again.
            return InfPcEmit.Instance.CreateSeblMvLink(ctx.Apply(this.BcName), ctx.Apply(this.MvLink), ctx.Apply(this.DestLink), ctx.Apply(this.DestBc), ctx.Apply(this.SrcField), ctx.Apply(this.PrimaryId));
        }

        /// <summary>
        /// Supplies the generic factory with both kinds of error node and with a Builder seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<InfPcSeblMvLink, Builder>
        {
            protected override InfPcSeblMvLink CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcSeblMvLink(ref location);
            }
            protected override InfPcSeblMvLink CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcSeblMvLink(text);
            }
            public override Builder CreateBuilder(InfPcSeblMvLink node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets composition discover this serializer, and Key returns the
        /// fixed uniqueKey so stored data can be matched to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcSeblMvLink>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order of five literals followed by the Option must stay identical to the
            /// read order in CreateObject. Reordering either one would assign literals to the wrong
            /// fields.
            /// </summary>
            protected override void WriteChildren(InfPcSeblMvLink node, SerializerContext ctx)
            {
                ctx.Write(node.BcName);
                ctx.Write(node.MvLink);
                ctx.Write(node.DestLink);
                ctx.Write(node.DestBc);
                ctx.Write(node.SrcField);
                node.PrimaryId.Serialize(ctx);
            }

            protected override InfPcSeblMvLink CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the five Read calls fill BcName through
                // SrcField in the order they were written.
                return new InfPcSeblMvLink((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), 0);
            }
        }

        //////////////////////////////////////////////////////////
        // Builder Implementation
        /////////////////////////////////////////////////////////

        const long uniqueKey = 639276723730845567L;
        /// <summary>
        /// Mutable counterpart of the node. It starts empty, or from an origin node whose members
        /// it copies.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcSeblMvLink>
        {
            Member<InfPcLiteral> bcName;
            Member<InfPcLiteral> mvLink;
            Member<InfPcLiteral> destLink;
            Member<InfPcLiteral> destBc;
            Member<InfPcLiteral> srcField;
            Member<InfPcLiteral> primaryId;
            public Builder(InfPcSeblMvLink origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.bcName.Value = origin.BcName;
                    this.mvLink.Value = origin.MvLink;
                    this.destLink.Value = origin.DestLink;
                    this.destBc.Value = origin.DestBc;
                    this.srcField.Value = origin.SrcField;
                    // The primaryId member is set only when the origin actually has an id, and
                    // otherwise stays in its default state.
                    if (origin.PrimaryId.HasValue)
                        this.primaryId.Value = origin.PrimaryId.Value;
                }
            }
            public override int TypeId { get { return InfPcConstants.SeblMvLink; } }
            public InfPcLiteral BcName{ 
            get { return this.bcName.Value; }
            // Each required setter throws ArgumentNullException immediately, so a null cannot
            // reach BuildImpl through this property.
            set { this.bcName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BcName value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for this member through the base GetBuilder, which works on
            /// the member field by reference. The same pattern repeats for every member.
            /// </summary>
            public TBuilder GetBcNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.bcName);

            public void SetBcNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            { this.bcName.SetBuilder(builder, this); }

            /// <summary>
            /// The static lambda returns the field by reference and cannot capture anything, so the
            /// proxy reads and writes the builder's own member storage.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetBcNameSlot()
                => BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.bcName);
            public InfPcLiteral MvLink{ 
            get { return this.mvLink.Value; }
            set { this.mvLink.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MvLink value can't be null."), this); }
            }

            public TBuilder GetMvLinkBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.mvLink);

            public void SetMvLinkBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            { this.mvLink.SetBuilder(builder, this); }

            public MemberProxy<InfPcLiteral> GetMvLinkSlot()
                => BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.mvLink);
            public InfPcLiteral DestLink{ 
            get { return this.destLink.Value; }
            set { this.destLink.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DestLink value can't be null."), this); }
            }

            public TBuilder GetDestLinkBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.destLink);

            public void SetDestLinkBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            { this.destLink.SetBuilder(builder, this); }

            public MemberProxy<InfPcLiteral> GetDestLinkSlot()
                => BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.destLink);
            public InfPcLiteral DestBc{ 
            get { return this.destBc.Value; }
            set { this.destBc.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DestBc value can't be null."), this); }
            }

            public TBuilder GetDestBcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.destBc);

            public void SetDestBcBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            { this.destBc.SetBuilder(builder, this); }

            public MemberProxy<InfPcLiteral> GetDestBcSlot()
                => BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.destBc);
            public InfPcLiteral SrcField{ 
            get { return this.srcField.Value; }
            set { this.srcField.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SrcField value can't be null."), this); }
            }

            public TBuilder GetSrcFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.srcField);

            public void SetSrcFieldBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            { this.srcField.SetBuilder(builder, this); }

            public MemberProxy<InfPcLiteral> GetSrcFieldSlot()
                => BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.srcField);
            public InfPcLiteral PrimaryId{ 
            get { return this.primaryId.Value; }
            // Unlike the five required setters, this setter does no null check, because PrimaryId
            // is optional.
            set { this.primaryId.SetValue(value, this); }
            }

            public TBuilder GetPrimaryIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.primaryId);

            public void SetPrimaryIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            { this.primaryId.SetBuilder(builder, this); }

            public MemberProxy<InfPcLiteral> GetPrimaryIdSlot()
                => BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.primaryId);
            /// <summary>
            /// With an origin, building goes through Copy, and Copy's null-means-keep rule makes
            /// every required member whose GetValue yields null fall back to the origin's value.
            /// </summary>
            protected override InfPcSeblMvLink BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        bcName: this.bcName.GetValue(),
                        mvLink: this.mvLink.GetValue(),
                        destLink: this.destLink.GetValue(),
                        destBc: this.destBc.GetValue(),
                        srcField: this.srcField.GetValue(),
                        primaryId: Option.New(((IBuilder<InfPcLiteral>)this.primaryId.Builder)?.Build() ?? this.primaryId.Value),
                        trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    // Without an origin, an ArgumentNullException from the emitter, such as one
                    // for an unset required member, is turned into the builder's missing-member
                    // exception.
                    try
                    {
                        return InfPcEmit.Instance.SeblMvLink(bcName: this.bcName.GetValue(), mvLink: this.mvLink.GetValue(), destLink: this.destLink.GetValue(), destBc: this.destBc.GetValue(), srcField: this.srcField.GetValue(), primaryId: ((IBuilder<InfPcLiteral>)this.primaryId.Builder)?.Build() ?? this.primaryId.Value);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }

        }
    }
}
