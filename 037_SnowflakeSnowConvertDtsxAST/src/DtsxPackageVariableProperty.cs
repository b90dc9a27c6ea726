/*
 * Models one property of a package variable: a required name, an optional data type and the
 * element's text, each held as a literal node. ReadFrom builds it from an XML element's
 * Dts-namespaced Name and DataType attributes and its text, and WriteTo writes them back as
 * attributes and text of an element the caller has opened. Copy, Replace and the Builder create
 * new nodes through the emitter, whose factory methods take the text before the data type while
 * the constructors take the data type second. The nested Serializer stores and restores the three
 * members in slot order.
 */
namespace Snowflake.SnowConvert.Dtsx.AST
{
    using System;
    using Extensions = Snowflake.SnowConvert.Dtsx.Tools.Extensions;
    using PlainAtom = Zenletia.Common.AST.PlainAtom;
    // Parent is: DtsxCompound
    public partial class DtsxPackageVariableProperty : DtsxCompound
    {
        /// <summary>
        /// MemberValidation requires Name and TextContents, while DataType may be absent; error
        /// nodes leave all three unset.
        /// </summary>
        public readonly DtsxLiteral Name;
        public readonly Zenletia.Common.AST.Option<DtsxLiteral> DataType;
        public readonly DtsxLiteral TextContents;
        public static DtsxPackageVariableProperty ReadFrom(System.Xml.Linq.XElement element)
        {
            // Each attribute is looked up in the Dts namespace, and a missing one gives null
            // instead of a literal.
            DtsxLiteral Name = element.Attribute(Utils.Dts + "Name") is System.Xml.Linq.XAttribute NameAtt ? Extensions.Let(NameAtt, att => DtsxEmit.Instance.LiteralString(att.Value)) : null;
            DtsxLiteral DataType = element.Attribute(Utils.Dts + "DataType") is System.Xml.Linq.XAttribute DataTypeAtt ? Extensions.Let(DataTypeAtt, att => DtsxEmit.Instance.LiteralString(att.Value)) : null;
            // XElement.Value joins all descendant text and gives an empty string for an element
            // with no text, so TextContents is never null here.
            DtsxLiteral TextContents = DtsxEmit.Instance.LiteralString(element.Value);
            // The emitter takes the text before the optional data type.
            return DtsxEmit.Instance.PackageVariableProperty(
            Name,
            TextContents,
            DataType
            );
        }
        /// <summary>
        /// Attributes are written before the text because XmlWriter accepts no attributes once
        /// content has been written; DataType is written only when present, and empty text is
        /// skipped entirely.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Name", Name.Value.AsString());
            Extensions.IfSome(DataType, dt => writer.WriteAttributeString("DataType", dt.Value.AsString()));
            if (!string.IsNullOrEmpty(TextContents.Value.AsString()))
                writer.WriteString(TextContents.Value.AsString());
        }
    }

    public partial class DtsxPackageVariableProperty : DtsxCompound
    {
        public const string NodeName = "PackageVariableProperty";
        private const long uniqueKey = 639276723910315473L;

        /// <summary>
        /// Only Name and TextContents are checked; DataType is an Option and is never validated.
        /// The ternary always takes its first branch because MemberValidation returns true or
        /// throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxPackageVariableProperty(DtsxLiteral name, Zenletia.Common.AST.Option<DtsxLiteral> dataType, DtsxLiteral textContents)
            : this(MemberValidation(name, textContents) ? name : default, dataType, textContents, 0)
        {
        }

        /// <summary>
        /// The exception names the null member, and Builder.BuildImpl turns that exception type
        /// into a missing-member error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral name, DtsxLiteral textContents)
        {
            if (name == null)
                throw new ArgumentNullException("Name", "DtsxPackageVariableProperty must not contain null members.");

            if (textContents == null)
                throw new ArgumentNullException("TextContents", "DtsxPackageVariableProperty must not contain null members.");

            return true;
        }

        /// <summary>
        /// Unvalidated overload told apart by the unused int; the Serializer calls it, so
        /// deserialized nodes skip the null check.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxPackageVariableProperty(DtsxLiteral name, Zenletia.Common.AST.Option<DtsxLiteral> dataType, DtsxLiteral textContents, int __filler)
            : base(0)
        {
            Name = name;
            DataType = dataType;
            TextContents = textContents;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxPackageVariableProperty(DtsxLiteral name, Zenletia.Common.AST.Option<DtsxLiteral> dataType, DtsxLiteral textContents, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, textContents) ? name : default, dataType, textContents)
        {
        }

        /// <summary>
        /// Location-aware form of the constructor above; false marks a normal, non-error node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxPackageVariableProperty(ref Zenletia.Common.AST.LocationInfo locationInfo, DtsxLiteral name, Zenletia.Common.AST.Option<DtsxLiteral> dataType, DtsxLiteral textContents)
            : base(ref locationInfo, false)
        {
            Name = name;
            DataType = dataType;
            TextContents = textContents;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxPackageVariableProperty(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxPackageVariableProperty(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with the error flag set and all three members unset;
        /// NodeFactory builds error nodes through this and the text overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxPackageVariableProperty(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxPackageVariableProperty(PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.PackageVariableProperty;

        /// <summary>
        /// Slot 0 is Name, 1 DataType, 2 TextContents; SlotCount must match these cases, and
        /// DataType fills its slot through the Option's own Fill.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return DataType.Fill(ref slot);
                case 2: return slot.Fill(TextContents);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxPackageVariableProperty>
        {
            /// <summary>
            /// Identifies this node type in serialized data, so it must stay unique among
            /// serializers and unchanged for written data to read back.
            /// </summary>
            public override long Key { get => uniqueKey; }

            /// <summary>
            /// Writes Name, DataType and TextContents in slot order; CreateObject must read them
            /// back in exactly this order, casting each literal it reads.
            /// </summary>
            protected override void WriteChildren(DtsxPackageVariableProperty node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.DataType.Serialize(ctx);
                ctx.Write(node.TextContents);
            }

            protected override DtsxPackageVariableProperty CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                => new DtsxPackageVariableProperty((DtsxLiteral)ctx.Read(), Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)ctx.Read(), 0);
        }
    }

    public partial class DtsxPackageVariableProperty : DtsxCompound
    {
        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<DtsxPackageVariableProperty, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Name and textContents fall back to the current values when null. DataType is a nullable
        /// Option, so leaving it unset keeps the current data type, while passing an explicit
        /// Option, even one with no value, replaces it. The emitter receives the members in name,
        /// data type, text order here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DtsxPackageVariableProperty Copy(DtsxLiteral name = default, System.Nullable<Zenletia.Common.AST.Option<DtsxLiteral>> dataType = default, DtsxLiteral textContents = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = DtsxEmit.Instance.CreatePackageVariableProperty((name ?? Name), (dataType ?? DataType), (textContents ?? TextContents));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each member, the Option included, and rebuilds through
        /// the emitter.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => DtsxEmit.Instance.CreatePackageVariableProperty(ctx.Apply(Name), ctx.Apply(DataType), ctx.Apply(TextContents));

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<DtsxPackageVariableProperty, Builder>
        {
            protected override DtsxPackageVariableProperty CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                => new DtsxPackageVariableProperty(ref location);

            protected override DtsxPackageVariableProperty CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
                => new DtsxPackageVariableProperty(text);

            public override Builder CreateBuilder(DtsxPackageVariableProperty node)
                => new Builder(node);
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxPackageVariableProperty>
        {
            /// <summary>
            /// Each member holds either a value or a nested builder, set through the matching
            /// property, the Set...Builder method or the slot proxy.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> name;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> dataType;
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> textContents;
            public Builder(DtsxPackageVariableProperty origin = null)
                : base(origin)
            {
                // DataType is copied only when the origin has one, so an origin without a data
                // type leaves that member at its default.
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    if (origin.DataType.HasValue)
                    {
                        this.dataType.Value = origin.DataType.Value;
                    }

                    this.textContents.Value = origin.TextContents;
                }
            }

            public override int TypeId => DtsxConstants.PackageVariableProperty;
            
            public DtsxLiteral Name
            {
                get => name.Value;
                // Null is rejected when assigned rather than when the node is built.
                set => name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                => GetBuilder(factory, ref name);
            
            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => name.SetBuilder(builder, this);

            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetNameSlot()
                => CreateMemberProxy(this, (Builder builder) => ref builder.name);

            public DtsxLiteral DataType
            {
                get => dataType.Value;
                // Unlike Name and TextContents, null is accepted here.
                set => dataType.SetValue(value, this);
            }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                => GetBuilder(factory, ref dataType);
            
            public void SetDataTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => dataType.SetBuilder(builder, this);

            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetDataTypeSlot()
                => CreateMemberProxy(this, (Builder builder) => ref builder.dataType);

            public DtsxLiteral TextContents
            {
                get => textContents.Value;
                set => textContents.SetValue(value ?? throw new ArgumentNullException("value", "TextContents value can't be null."), this);
            }

            public TBuilder GetTextContentsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                => GetBuilder(factory, ref textContents);
            
            public void SetTextContentsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => textContents.SetBuilder(builder, this);

            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetTextContentsSlot()
                => CreateMemberProxy(this, (Builder builder) => ref builder.textContents);

            /// <summary>
            /// DataType takes a nested builder's output when one is set, otherwise its stored
            /// value. In the origin path it is wrapped with Option.New, so Copy always receives a
            /// DataType and never falls back to the origin's, while a null Name or TextContents
            /// from GetValue still falls back to the origin's value. Without an origin, the emitter
            /// receives the text before the data type, and an ArgumentNullException raised while
            /// building becomes a missing-member exception.
            /// </summary>
            protected override DtsxPackageVariableProperty BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<DtsxLiteral>)dataType.Builder)?.Build() ?? dataType.Value), textContents.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return DtsxEmit.Instance.PackageVariableProperty(name.GetValue(), textContents.GetValue(), ((Zenletia.Common.AST.IBuilder<DtsxLiteral>)dataType.Builder)?.Build() ?? dataType.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
