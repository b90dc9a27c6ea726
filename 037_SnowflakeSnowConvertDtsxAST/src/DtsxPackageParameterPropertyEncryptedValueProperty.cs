/*
 * Represents one XML element holding a package parameter's encrypted-value property as an
 * immutable syntax node. The node has three optional attribute literals and one required text
 * literal. ReadFrom turns an XElement into the node through DtsxEmit, and WriteTo writes the
 * attributes and then the text into a start tag the caller has already opened on the XmlWriter.
 * GetSlot, Copy, Replace, the Serializer and Builder all handle the members in one fixed order:
 * DataType, Name, Encrypted, TextContents. Builder holds editable members and produces a new node,
 * going through Copy when it was seeded from an existing node.
 */
using Zenletia.Common.AST;
using System;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

using System.Xml;
using System.Xml.Linq;
using System.Diagnostics.CodeAnalysis;

using Snowflake.SnowConvert.Dtsx.Tools;
namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxPackageParameterPropertyEncryptedValueProperty : DtsxCompound
    {
        /// <summary>
        /// Optional attribute literal; when the Option is empty, WriteTo writes no attribute for it
        /// and the Builder leaves its member unset.
        /// </summary>
        public readonly Option<DtsxLiteral> DataType;
        public readonly Option<DtsxLiteral> Name;
        public readonly Option<DtsxLiteral> Encrypted;
        /// <summary>
        /// Required member: the Builder setter rejects null, and Copy treats a null argument as
        /// "keep the current value", so neither path can clear it.
        /// </summary>
        public readonly DtsxLiteral TextContents;
        public const string NodeName = "PackageParameterPropertyEncryptedValueProperty";
        /// <summary>
        /// Reads a XElement and converts it to a DtsxPackageParameterPropertyEncryptedValueProperty
        /// </summary>
        /// <param name="element">The element to convert to a DtsxPackageParameterPropertyEncryptedValueProperty</param>
        /// <returns>
        /// A DtsxPackageParameterPropertyEncryptedValueProperty that is the result of parsing the xml element
        /// </returns>
        public static DtsxPackageParameterPropertyEncryptedValueProperty ReadFrom(XElement element)
        {
            // The ?. operator leaves the local null when the attribute is missing, and Let only
            // runs when the attribute exists.
            DtsxLiteral DataType = element.Attribute("DataType")?.Let(att => DtsxEmit.Instance.LiteralString(att.Value));
            DtsxLiteral Name = element.Attribute("Name")?.Let(att => DtsxEmit.Instance.LiteralString(att.Value));
            DtsxLiteral Encrypted = element.Attribute("Encrypted")?.Let(att => DtsxEmit.Instance.LiteralString(att.Value));
            // XElement.Value joins the text of all descendants, so an element with no text gives
            // an empty string, not null.
            DtsxLiteral TextContents = DtsxEmit.Instance.LiteralString(element.Value);
            // The text literal comes first here, while the constructors take it last.
            return DtsxEmit.Instance.PackageParameterPropertyEncryptedValueProperty(TextContents, DataType, Name, Encrypted);
        }

        /// <summary>
        /// Writes the current DtsxPackageParameterPropertyEncryptedValueProperty to xml
        /// </summary>
        /// <param name="writer">The writer that receives the XML</param>
        public override void WriteTo(XmlWriter writer)
        {
            // Attributes are written before the text because XmlWriter throws
            // InvalidOperationException for WriteAttributeString once element content has been
            // written.
            DataType.IfSome(attr =>
            {
                writer.WriteAttributeString("DataType", attr.Value.AsString());
            });
            Name.IfSome(attr =>
            {
                writer.WriteAttributeString("Name", attr.Value.AsString());
            });
            Encrypted.IfSome(attr =>
            {
                writer.WriteAttributeString("Encrypted", attr.Value.AsString());
            });
            // Empty text writes nothing, so an element that was read with no text gets no text
            // node.
            if (!String.IsNullOrEmpty(TextContents.Value.AsString()))
            {
                writer.WriteString(TextContents.Value.AsString());
            }

        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral textContents)
        {
            if (textContents == null) throw new ArgumentNullException(nameof(TextContents), "DtsxPackageParameterPropertyEncryptedValueProperty must not contain null members.");

            return true;
        }


        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxPackageParameterPropertyEncryptedValueProperty(Option<DtsxLiteral> dataType, Option<DtsxLiteral> name, Option<DtsxLiteral> encrypted, DtsxLiteral textContents) : this(dataType, name, encrypted, textContents, 0) { }
        /// <summary>
        /// Forwards to the protected constructor that takes the location first; the different
        /// parameter order is what keeps these two overloads apart.
        /// </summary>
        internal DtsxPackageParameterPropertyEncryptedValueProperty(Option<DtsxLiteral> dataType, Option<DtsxLiteral> name, Option<DtsxLiteral> encrypted, DtsxLiteral textContents, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, dataType, name, encrypted, textContents) { }

        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameterPropertyEncryptedValueProperty(Option<DtsxLiteral> dataType, Option<DtsxLiteral> name, Option<DtsxLiteral> encrypted, DtsxLiteral textContents, int __filler) : base(0)
        {
            this.DataType = dataType;
            Name = name;
            Encrypted = encrypted;
            this.TextContents = textContents;
        }
        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameterPropertyEncryptedValueProperty(ref LocationInfo locationInfo, Option<DtsxLiteral> dataType, Option<DtsxLiteral> name, Option<DtsxLiteral> encrypted, DtsxLiteral textContents) : base(ref locationInfo, false)
        {

            this.DataType = dataType;
            Name = name;
            Encrypted = encrypted;
            this.TextContents = textContents;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameterPropertyEncryptedValueProperty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node form built from raw text; NodeFactory uses it when a node must be created
        /// from unparsed text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxPackageParameterPropertyEncryptedValueProperty(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true for the same flag that the isError constructor forwards; NodeFactory uses
        /// this for error nodes built from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxPackageParameterPropertyEncryptedValueProperty(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameterPropertyEncryptedValueProperty(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.PackageParameterPropertyEncryptedValueProperty;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return DataType.Fill(ref slot);
                case 1:
                    return Name.Fill(ref slot);
                case 2:
                    return Encrypted.Fill(ref slot);
                case 3:
                    return slot.Fill(TextContents);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;


        /// <summary>
        /// Created on the first read of Factory and then cached for later calls.
        /// </summary>
        private static NodeFactory factory;


        [ExcludeFromCodeCoverage]
        public static Factory<DtsxPackageParameterPropertyEncryptedValueProperty, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }


        /// <summary>
        /// A null argument keeps the current member, and any Option passed in replaces it, whether
        /// it is empty or not. For example, Copy(name: x) keeps DataType, Encrypted and
        /// TextContents from this node. The result is a new node that is registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPackageParameterPropertyEncryptedValueProperty Copy(Option<DtsxLiteral>? dataType = null, Option<DtsxLiteral>? name = null, Option<DtsxLiteral>? encrypted = null, DtsxLiteral textContents = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DtsxEmit.Instance.CreatePackageParameterPropertyEncryptedValueProperty(dataType != null ? (dataType.Value) : (DataType), name != null ? (name.Value) : (Name), encrypted != null ? (encrypted.Value) : (Encrypted), textContents ?? (this.TextContents));
            TrackCopy(result, trackerTokenSource);
            return result;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through ctx.Apply in slot order, and a new node is always created,
            // even when nothing changes.
            return DtsxEmit.Instance.CreatePackageParameterPropertyEncryptedValueProperty(ctx.Apply(DataType), ctx.Apply(Name), ctx.Apply(Encrypted), ctx.Apply(TextContents));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxPackageParameterPropertyEncryptedValueProperty, Builder>
        {
            /// <summary>
            /// Error node built from a location, using the constructor that passes true for the
            /// error flag.
            /// </summary>
            protected override DtsxPackageParameterPropertyEncryptedValueProperty CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxPackageParameterPropertyEncryptedValueProperty(ref location);
            }

            protected override DtsxPackageParameterPropertyEncryptedValueProperty CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxPackageParameterPropertyEncryptedValueProperty(text);
            }

            public override Builder CreateBuilder(DtsxPackageParameterPropertyEncryptedValueProperty node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Value that Serializer reports as its Key.
        /// </summary>
        private const Int64 uniqueKey = 639276723910311305;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<DtsxPackageParameterPropertyEncryptedValueProperty>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(DtsxPackageParameterPropertyEncryptedValueProperty node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject, because the three Options
                // are read back by position.
                node.DataType.Serialize(ctx);
                node.Name.Serialize(ctx);
                node.Encrypted.Serialize(ctx);
                ctx.Write(node.TextContents);
            }

            protected override DtsxPackageParameterPropertyEncryptedValueProperty CreateObject(SerializerContext ctx)
            {
                // Reads three Options, then the text literal, in the order WriteChildren wrote
                // them; writing Name before DataType would load each value into the other member.
                return new DtsxPackageParameterPropertyEncryptedValueProperty(Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<DtsxPackageParameterPropertyEncryptedValueProperty>
        {
            /// <summary>
            /// Each Member holds either a plain value or a child builder, and BuildImpl uses the
            /// builder when one is set.
            /// </summary>
            Member<DtsxLiteral> dataType;
            Member<DtsxLiteral> name;
            Member<DtsxLiteral> encrypted;
            Member<DtsxLiteral> textContents;

            public Builder(DtsxPackageParameterPropertyEncryptedValueProperty origin = null) : base(origin)
            {
                // Without an origin, every member starts unset, and building then depends on
                // TextContents being supplied.
                if (origin != null)
                {
                    // Only optional members that are present are copied, so an absent attribute
                    // stays unset rather than being stored as an empty value.
                    if (origin.DataType.HasValue) dataType.Value = origin.DataType.Value;
                    if (origin.Name.HasValue) name.Value = origin.Name.Value;
                    if (origin.Encrypted.HasValue) encrypted.Value = origin.Encrypted.Value;
                    textContents.Value = origin.TextContents;
                }
            }


            public override int TypeId => DtsxConstants.PackageParameterPropertyEncryptedValueProperty;


            public DtsxLiteral DataType
            {
                get
                {
                    return dataType.Value;
                }
                set
                {
                    dataType.SetValue(value, this);
                }
            }


            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the member through GetBuilder on the ref field, so
                // later edits go into this builder's DataType.
                return GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                dataType.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDataTypeSlot()
            {
                // The proxy reaches the field by ref, so writes through it change this builder's
                // member.
                return CreateMemberProxy(this, (builder) => ref builder.dataType);
            }


            public DtsxLiteral Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    name.SetValue(value, this);
                }
            }


            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetNameSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.name);
            }


            public DtsxLiteral Encrypted
            {
                get
                {
                    return encrypted.Value;
                }
                set
                {
                    encrypted.SetValue(value, this);
                }
            }


            public TBuilder GetEncryptedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref encrypted);
            }

            public void SetEncryptedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                encrypted.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetEncryptedSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.encrypted);
            }


            public DtsxLiteral TextContents
            {
                get
                {
                    return textContents.Value;
                }
                set
                {
                    // Null is rejected here, unlike the optional members, because the node needs a
                    // text literal.
                    textContents.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TextContents value can't be null."), this);
                }
            }


            public TBuilder GetTextContentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref textContents);
            }

            public void SetTextContentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                textContents.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTextContentsSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.textContents);
            }

            protected override DtsxPackageParameterPropertyEncryptedValueProperty BuildImpl()
            {
                // With an origin, the node is built through Copy, which keeps copy tracking
                // through CopyTrackerToken. A member that has a builder is built first; otherwise
                // its stored value is used.
                if(Origin != null) return Origin.Copy(dataType: Option.New(dataType.Builder?.Build() ?? dataType.Value), name: Option.New(name.Builder?.Build() ?? name.Value), encrypted: Option.New(encrypted.Builder?.Build() ?? encrypted.Value), textContents: this.textContents.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    // Without an origin, a fresh node is emitted with the text literal first, in
                    // the same argument order ReadFrom uses.
                    return DtsxEmit.Instance.PackageParameterPropertyEncryptedValueProperty(this.textContents.GetValue(), dataType.Builder?.Build() ?? dataType.Value, name.Builder?.Build() ?? name.Value, encrypted.Builder?.Build() ?? encrypted.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // Any ArgumentNullException from building is rethrown as the exception that
                    // GetMissingMemberException returns.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
