/*
 * Represents an XML text entry as an AST node with a required Type literal, an optional Namespace
 * literal and a required Text literal. ReadFrom turns the element's attributes into literals and
 * builds the node through InfPcEmit, and WriteTo writes those attributes back out. GetSlot,
 * Replace and the Serializer all handle the three members in the same order: Type, Namespace,
 * Text. The nested Builder collects members one at a time and produces a node either by copying an
 * origin node or by calling InfPcEmit.XmlText.
 */
namespace Snowflake.SnowConvert.InfPc.AST
{
#pragma warning disable CS3003 // Type of CLI is not CLS-compliant
#pragma warning disable CS3009 // Base type is not CLS-compliant
#pragma warning disable CS0114
#pragma warning disable CS3021
#pragma warning disable CS1591
    #region AST Definition


    using System.Linq;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using System.Xml;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;



    public partial class InfPcXmlText : InfPcCompound
    {
        
        
        /// <summary>
        /// Required member: the public constructors and ReadFrom both reject a null Type.
        /// </summary>
        public readonly InfPcLiteral Type;
        
        /// <summary>
        /// Optional member: ReadFrom leaves it Empty when the NAMESPACE attribute is absent.
        /// </summary>
        public readonly Option<InfPcLiteral> Namespace;
        
        public readonly InfPcLiteral Text;

        public const string NodeName = "XmlText";

        /// <summary>
        /// Returned by Serializer.Key to identify this node type to the serialization framework.
        /// </summary>
        private const long uniqueKey = 639276723730941184L;

        /// <summary>
        /// Reads a XmlText node from the given xml reader.
        /// </summary>
        public static InfPcXmlText ReadFrom(System.Xml.XmlReader reader)
        {
            // A null local means the attribute has not been seen yet, so the checks after the loop
            // can tell which required attribute is missing.
            InfPcLiteral type = null;
            InfPcLiteral text = null;
            Option<InfPcLiteral> @namespace = Option<InfPcLiteral>.Empty;
            for (var i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // Every attribute value is turned into a literal before its name is checked, so an
                // unknown attribute is still converted before it is rejected.
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "TYPE":
                        type = value;
                        break;
                    case "TEXT":
                        text = value;
                        break;
                    case "NAMESPACE":
                        // Assigning a literal to the Option relies on an implicit conversion that
                        // makes the Option hold a value.
                        @namespace = value;
                        break;

                    default:
                        // Names must match exactly and in upper case, so an attribute named "type"
                        // or any extra attribute aborts the whole read.
                        throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Moves the reader back from the last attribute to the element itself, so that
            // IsEmptyElement and the following Read calls act on the element.
            reader.MoveToElement();
            
            // The required attributes are checked only after the loop, so TYPE, TEXT and NAMESPACE
            // may appear in any order.
            if(type == null)
            {
                throw new System.InvalidOperationException("Required attribute TYPE is missing");
            }
            
            if(text == null)
            {
                throw new System.InvalidOperationException("Required attribute TEXT is missing");
            }
            
            // Element content is skipped and never stored. The loop stops at the first end element
            // it reaches, so for <XmlText ...>abc</XmlText> it reads the text node and then the
            // end tag, and the last Read moves past that end tag.
            if (!reader.IsEmptyElement)
            {
                reader.Read(); // read into element
                while(reader.NodeType != XmlNodeType.EndElement)
                {
                    reader.Read();
                }
                reader.Read(); // consume end element
            }
            else reader.Read();

            
            // Both branches above leave the reader past the element before the node is created.
            return InfPcEmit.Instance.CreateXmlText(type, @namespace, text);
        }

        /// <summary>
        /// Write to the given Xml Writer.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            // TYPE and TEXT are always written, and NAMESPACE is written only when the node has
            // one. These are the attribute names that ReadFrom accepts.
            writer.WriteStartElement("XMLTEXT");
            writer.WriteAttributeString("TYPE", Type.Value.AsString());
            writer.WriteAttributeString("TEXT", Text.Value.AsString());
            Namespace.IfSome((ns)=> {
                writer.WriteAttributeString("NAMESPACE", ns.Value.AsString());
            });
            
            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so it completes before the
        /// protected constructor assigns any field. It either returns true or throws, so the
        /// conditional always passes type through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcXmlText(InfPcLiteral type, Option<InfPcLiteral> @namespace, InfPcLiteral text) : this((MemberValidation(type, text) ? type : null), @namespace, text, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral type, InfPcLiteral text)
        {
            // Type is checked first, so when both Type and Text are null the exception names
            // "Type".
            var nullMember = type is null? "Type" : text is null? "Text" : null;
            if(nullMember != null)
            {
                throw new System.ArgumentNullException(nullMember, $"{nameof(InfPcXmlText)} must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns the members without validation. The Serializer uses this constructor to rebuild
        /// nodes from stored data, and the int parameter only serves to tell it apart from the
        /// validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcXmlText(InfPcLiteral type, Option<InfPcLiteral> @namespace, InfPcLiteral text, int __filler) : base(0)
        {
            this.Type = type;
            this.Namespace = @namespace;
            this.Text = text;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but this one also records the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcXmlText(InfPcLiteral type, Option<InfPcLiteral> @namespace, InfPcLiteral text, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(type, text) ? type : null), @namespace, text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected InfPcXmlText(ref LocationInfo locationInfo, InfPcLiteral type, Option<InfPcLiteral> @namespace, InfPcLiteral text) : base(ref locationInfo, false)
        {
            
            this.Type = type;
            this.Namespace = @namespace;
            this.Text = text;
        }

  
        /// <summary>
        /// Leaves all three members unassigned, so Type and Text stay null on nodes built this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcXmlText(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        
        /// <summary>
        /// Builds an error node from raw atoms; Type and Text remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcXmlText(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node at a location; the isError flag passed to the base is always true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcXmlText(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected InfPcXmlText(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.XmlText;

        /// <summary>
        /// Index 0 maps to Type, 1 to Namespace and 2 to Text. Namespace fills the slot through its
        /// own Option.Fill, and any index outside 0 to 2 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return (slot.Fill(this.Type));
                case 1: return this.Namespace.Fill(ref slot);
                case 2: return (slot.Fill(this.Text));
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;


        [ExcludeFromCodeCoverage]
        public static Factory<InfPcXmlText, Builder> Factory
        {
            // The factory is created on first access and the same instance is returned afterwards.
            get { return factory??(factory = new NodeFactory()); }
        }
        
        private static NodeFactory factory;
        
        /// <summary>
        /// A null or omitted argument keeps the current value. Namespace is a nullable Option, so
        /// passing Option.Empty explicitly removes the namespace, while omitting it keeps the
        /// existing one. For example, Copy(text: t) keeps Type and Namespace and replaces only
        /// Text. Type and Text cannot be cleared this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcXmlText Copy(InfPcLiteral type = null, Option<InfPcLiteral>? @namespace = default, InfPcLiteral text = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = InfPcEmit.Instance.CreateXmlText(type ?? this.Type, @namespace.HasValue ? @namespace.Value : this.Namespace, text ?? this.Text);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to every member, Namespace included, and the node is rebuilt
            // through InfPcEmit, so the result goes through the same creation path as Copy.
            return InfPcEmit.Instance.CreateXmlText(ctx.Apply<InfPcLiteral>(this.Type), ctx.Apply<InfPcLiteral>(this.Namespace), ctx.Apply<InfPcLiteral>(this.Text));
        }

        #region Node Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcXmlText, Builder>
        {
            protected override InfPcXmlText CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcXmlText(ref location);
            }

            protected override InfPcXmlText CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcXmlText(text);
            }

            /// <summary>
            /// The new builder is seeded with the given node's members.
            /// </summary>
            public override Builder CreateBuilder(InfPcXmlText node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcXmlText>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order Type, Namespace, Text must match the read order in CreateObject;
            /// changing one without the other would put values into the wrong members.
            /// </summary>
            protected override void WriteChildren(InfPcXmlText node, SerializerContext ctx)
            {
                ctx.Write(node.Type);
                node.Namespace.Serialize(ctx);
                ctx.Write(node.Text);
            }

            protected override InfPcXmlText CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, which reads the stream in the same
                // order WriteChildren wrote it. This constructor skips null validation.
                return new InfPcXmlText((InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), (InfPcLiteral)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcXmlText>
        {
            /// <summary>
            /// With no origin the builder starts with every member unset. Namespace is copied only
            /// when the origin has one, so otherwise that member stays unset.
            /// </summary>
            public Builder(InfPcXmlText origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.type.Value = origin.Type;
                    if(origin.Namespace.HasValue)
                        this.@namespace.Value = origin.Namespace.Value;
                    this.text.Value = origin.Text;
                }
            }
            public override int TypeId => InfPcConstants.XmlText;
            
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> type;
            
            public InfPcLiteral Type
            {
                get { return type.Value; }
                set
                {
                    // Null is rejected immediately here, whereas the Namespace setter accepts
                    // null.
                    this.type.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Type value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a nested builder for the Type member, created through the given factory and
            /// stored in the same member field.
            /// </summary>
            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(
                    factory,
                    ref type);
            }
            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: InfPcLiteral
            {
                this.type.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static ref lambda gives the proxy direct access to the builder's type field, so
            /// writes through the proxy change this builder.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetTypeSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(
                    this,
                    static (builder) => ref builder.type);
            }

            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> @namespace;

            public InfPcLiteral Namespace
            {
                get { return @namespace.Value; }
                set
                {
                    // Null is accepted because Namespace is optional.
                    this.@namespace.SetValue(value, this);
                }
            }
            public TBuilder GetNamespaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(
                    factory,
                    ref @namespace);
            }
            public void SetNamespaceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: InfPcLiteral
            {
                this.@namespace.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetNamespaceSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(
                    this,
                    static (builder) => ref builder.@namespace);
            }

            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> text;
            
            public InfPcLiteral Text
            {
                get { return text.Value; }
                set
                {
                    this.text.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Text value can't be null."), this);
                }
            }
            public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(
                    factory,
                    ref text);
            }
            public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: InfPcLiteral
            {
                this.text.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetTextSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(
                    this,
                    static (builder) => ref builder.text);
            }

            protected override InfPcXmlText BuildImpl()
            {
                // When the builder has a nested namespace builder, its result is preferred over
                // the stored value. Because Option.New always produces a value, Copy always uses
                // the builder's namespace instead of keeping the origin's.
                if(Origin != null)
                    return Origin.Copy(type.GetValue(), Option.New(@namespace.Builder?.Build() ?? @namespace.Value), text.GetValue(), CopyTrackerToken);
                try
                {
                    // XmlText takes its arguments in the order type, text, namespace, unlike
                    // CreateXmlText. A null required member causes an ArgumentNullException, which
                    // is turned into the builder's missing-member exception.
                    return InfPcEmit.Instance.XmlText(type.GetValue(), text.GetValue(), @namespace.Builder?.Build() ?? @namespace.Value);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
    #endregion AST Definition
#pragma warning restore CS3003 // Type of CLI is not CLS-compliant
#pragma warning restore CS3009 // Base type is not CLS-compliant
#pragma warning restore CS0114
#pragma warning restore CS3021
#pragma warning restore CS1591
}
