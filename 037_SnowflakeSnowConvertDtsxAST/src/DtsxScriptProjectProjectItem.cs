/*
 * Models a ScriptProjectProjectItem node of the Dtsx AST. The node holds an element's text content
 * and optional Name and Encoding attributes. ReadFrom turns an XElement into the node through
 * DtsxEmit, and WriteTo writes it back as a ProjectItem element with those attributes followed by
 * the text. The validating constructors reject a null TextContents, while the serializer and error
 * paths use constructors that skip that check. The three members keep one fixed order (text, Name,
 * Encoding) across GetSlot, the serializer, Replace and Copy, and the nested Builder edits a node
 * and produces a new one through Copy or DtsxEmit.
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
    /// AST Node to represent the nodes of type ProjectItem
    /// </summary>
    public class DtsxScriptProjectProjectItem : DtsxCompound
    { 

        /// <summary>
        /// Represents the DtsxScriptProjectProjectItem's TextContents member.
        /// </summary>
        public readonly  DtsxLiteral TextContents;

        /// <summary>
        /// Represents the DtsxScriptProjectProjectItem's Name member.
        /// </summary>
        public readonly  Option<DtsxLiteral> Name;

        /// <summary>
        /// Represents the DtsxScriptProjectProjectItem's Encoding member.
        /// </summary>
        public readonly  Option<DtsxLiteral> Encoding;
        /// <summary>
        /// String representing the AST node name
        /// </summary>

        public const string NodeName = "ScriptProjectProjectItem";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static DtsxScriptProjectProjectItem.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as this node type's serialization key.
        /// </summary>
        private const long uniqueKey = 639276723910347068L;///<summary>
        /// Read the AST from an XML
        /// </summary>
        public static DtsxScriptProjectProjectItem ReadFrom(XElement element)
        {
            // XElement.Value concatenates the text of the element and all its descendants, so
            // mixed content becomes one literal. An element with no content gives an empty string,
            // never null.
            var textContents = DtsxEmit.Instance.LiteralString(element.Value);
            // When the attribute is missing, the null-conditional yields null without calling Let,
            // so absence is passed on rather than turned into an empty literal.
            var name = element.Attribute("Name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var encoding = element.Attribute("Encoding")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            return 
            DtsxEmit.Instance.ScriptProjectProjectItem(
                 textContents 
                 , name 
                 , encoding );
            
        }

        /// <summary>
        /// Writes the AST node into XML.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            // Attributes have to come after WriteStartElement and before WriteString, because
            // XmlWriter only accepts attributes while the start tag is open. Writing text first
            // and attributes afterwards would throw.
            WriteStartNode(writer);
            // An absent Name writes no attribute at all, which matches ReadFrom treating a missing
            // attribute as absent.
            Name.IfSome(val => writer.WriteAttributeString("Name", val.Value.AsString()));
            Encoding.IfSome(val => writer.WriteAttributeString("Encoding", val.Value.AsString()));
            WriteChildNodes(writer);
            WriteEndNode(writer);
        }

        private void WriteStartNode(XmlWriter writer)
        {
            // The element written is named ProjectItem, not NodeName.
            writer.WriteStartElement("ProjectItem");
        }

        private void WriteChildNodes(XmlWriter writer)
        {
            // WriteString escapes characters such as < and &, so the text reads back unchanged
            // through element.Value.
            writer.WriteString(TextContents.Value.AsString());
        }

        private void WriteEndNode(XmlWriter writer)
        {
            writer.WriteEndElement();
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral textContents)
        {
           // Holds the name of the parameter to report, or null when the required member is
           // present.
           var validationResult = textContents is null ? "TextContents" : null;
           if (!(validationResult is null)) throw new ArgumentNullException(validationResult, "DtsxScriptProjectProjectItem must not contain null members.");
           return true;
        }

        /// <summary>
        /// Runs MemberValidation inside the constructor initializer, so a null textContents throws
        /// ArgumentNullException before any field is set. The conditional always picks
        /// textContents, because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxScriptProjectProjectItem(DtsxLiteral textContents, Option<DtsxLiteral> name, Option<DtsxLiteral> encoding)
           : this(MemberValidation(textContents) ? textContents : default, name, encoding, 0)
        {
        }

        /// <summary>
        /// Unchecked constructor. The trailing int only tells this overload apart from the
        /// validating one, and the serializer uses it to rebuild nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected  DtsxScriptProjectProjectItem(DtsxLiteral textContents, Option<DtsxLiteral> name, Option<DtsxLiteral> encoding, int  __filler)
            : base(0)
        {
           this.TextContents = textContents;
           this.Name = name;
           this.Encoding = encoding;
        }

        /// <summary>
        /// Validating form that also records source location, and passes isError as false to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxScriptProjectProjectItem(DtsxLiteral textContents, Option<DtsxLiteral> name, Option<DtsxLiteral> encoding, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(textContents) ? textContents : default, name, encoding)
        {
        }

        [ExcludeFromCodeCoverage]
        protected  DtsxScriptProjectProjectItem(ref LocationInfo locationInfo, DtsxLiteral textContents, Option<DtsxLiteral> name, Option<DtsxLiteral> encoding)
            : base(ref locationInfo, false)
        {
           this.TextContents = textContents;
           this.Name = name;
           this.Encoding = encoding;
        }

        /// <summary>
        /// Error-node constructors leave every member unset. The LocationInfo-only form passes
        /// isError as true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxScriptProjectProjectItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DtsxScriptProjectProjectItem(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DtsxScriptProjectProjectItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected  DtsxScriptProjectProjectItem(PlainAtom node) :base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.ScriptProjectProjectItem;
            }
        }

        /// <summary>
        /// Index 0 is the text, 1 is Name and 2 is Encoding, and this must agree with SlotCount's
        /// 3. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(TextContents);
                case 1: return Name.Fill(ref slot);
                case 2: return Encoding.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxScriptProjectProjectItem, DtsxScriptProjectProjectItem.Builder> Factory { get { return factory ?? (factory = new DtsxScriptProjectProjectItem.NodeFactory()); } }

        /// <summary>
        /// Each argument left at default keeps this node's value. The Option parameters are
        /// nullable so that "not given" (null) differs from an explicit Option without a value,
        /// which clears the attribute. textContents is resolved with ??, so it can be replaced but
        /// never cleared.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public  DtsxScriptProjectProjectItem Copy(DtsxLiteral textContents = default, Option<DtsxLiteral>? name = default, Option<DtsxLiteral>? encoding = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
           var __result = DtsxEmit.Instance.CreateScriptProjectProjectItem(textContents ?? this.TextContents, name.HasValue ? name.Value : this.Name, encoding.HasValue ? encoding.Value : this.Encoding);
           TrackCopy(__result, trackerTokenSource);
           return __result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
           // Every member goes through ctx.Apply and the results go into a freshly created node.
           // This node's readonly fields stay as they are.
           return DtsxEmit.Instance.CreateScriptProjectProjectItem(ctx.Apply(TextContents), ctx.Apply(Name), ctx.Apply(Encoding));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxScriptProjectProjectItem, DtsxScriptProjectProjectItem.Builder>
        {
            /// <summary>
            /// Error nodes come from the constructors that pass a location or raw text to the base
            /// and set no members.
            /// </summary>
            protected override DtsxScriptProjectProjectItem CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxScriptProjectProjectItem(ref location);
            }

            protected override DtsxScriptProjectProjectItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxScriptProjectProjectItem(text);
            }

            public override DtsxScriptProjectProjectItem.Builder CreateBuilder(DtsxScriptProjectProjectItem node)
            {
                return new DtsxScriptProjectProjectItem.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxScriptProjectProjectItem>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order (text, then Name, then Encoding) must match the read order in
            /// CreateObject, or members would be read back into the wrong fields.
            /// </summary>
            protected override void WriteChildren(DtsxScriptProjectProjectItem node, SerializerContext ctx)
            {
                ctx.Write(node.TextContents);
                node.Name.Serialize(ctx);
                node.Encoding.Serialize(ctx);
            }

            protected override DtsxScriptProjectProjectItem CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so MemberValidation is not run on deserialized
                // data.
                return new DtsxScriptProjectProjectItem((DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx),0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxScriptProjectProjectItem>
        {
            /// <summary>
            /// Seeds the builder from an existing node. Name and Encoding are copied only when they
            /// have a value; otherwise those members stay empty.
            /// </summary>
            public Builder(DtsxScriptProjectProjectItem origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    this.textContents.Value = origin.TextContents;
                    if(origin.Name.HasValue) { this.name.Value = origin.Name.Value; }; 
                    if(origin.Encoding.HasValue) { this.encoding.Value = origin.Encoding.Value; }; 
                }
            }

            public override int TypeId
            {
                get { return DtsxConstants.ScriptProjectProjectItem; }
            }

            Member<DtsxLiteral> textContents;

            public DtsxLiteral TextContents
            {
                get
                {
                    return this.textContents.Value;
                }
                set 
                {   
                    // Null is rejected at assignment, so a missing TextContents is reported here
                    // instead of at Build.
                    this.textContents.SetValue(value?? throw new ArgumentNullException(nameof(value), "TextContents value can't be null."), this);
                }
            }

            public TBuilder GetTextContentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.textContents);
            }

            public void SetTextContentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                textContents.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTextContentsSlot()
            {
                // The ref-returning lambda gives the proxy access to the builder's own field, so
                // writes through the proxy change this builder.
                return CreateMemberProxy(this, (Builder builder) => ref builder.textContents);
            }

            Member<DtsxLiteral> name;

            public DtsxLiteral Name
            {
                get
                {
                    return this.name.Value;
                }
                set 
                {   
                    // Unlike TextContents, no null check is made here.
                    this.name.SetValue(value, this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetNameSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.name);
            }

            Member<DtsxLiteral> encoding;

            public DtsxLiteral Encoding
            {
                get
                {
                    return this.encoding.Value;
                }
                set 
                {   
                    this.encoding.SetValue(value, this);
                }
            }

            public TBuilder GetEncodingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.encoding);
            }

            public void SetEncodingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                encoding.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetEncodingSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.encoding);
            }

            protected override DtsxScriptProjectProjectItem BuildImpl()
            {
                if (!(this.Origin is null))
                {
                    // With an origin, the node is rebuilt through Copy. Wrapping Name and Encoding
                    // in Option.New always gives Copy a non-null argument, so the builder's values
                    // replace the origin's. A child builder set through SetNameBuilder or
                    // SetEncodingBuilder takes precedence over a plain Value.
                    return this.Origin.Copy(
                        this.textContents.GetValue(),
                        Option.New(this.name.Builder?.Build() ?? this.name.Value),
                        Option.New(this.encoding.Builder?.Build() ?? this.encoding.Value),
                        this.CopyTrackerToken);
                }
                // Without an origin, any ArgumentNullException raised while building is converted
                // into the builder's missing-member exception. This happens, for example, when
                // TextContents was never set.
                try 
                {
                    return DtsxEmit.Instance.ScriptProjectProjectItem(this.textContents.GetValue(),this.name.Builder?.Build() ?? this.name.Value,this.encoding.Builder?.Build() ?? this.encoding.Value);
                }
                catch(ArgumentNullException e) 
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
