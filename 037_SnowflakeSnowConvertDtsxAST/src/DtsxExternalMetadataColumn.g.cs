using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.Dtsx.Tools;
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxExternalMetadataColumn : DtsxCompound
    {
        public readonly DtsxLiteral RefId;

        public readonly Option<DtsxLiteral> Name;

        public readonly Option<DtsxLiteral> Description;

        public readonly Option<DtsxLiteral> MappedColumnId;

        public readonly Option<DtsxLiteral> Precision;

        public readonly Option<DtsxLiteral> Scale;

        public readonly Option<DtsxLiteral> Length;

        public readonly DtsxLiteral DataType;

        public readonly Option<DtsxLiteral> CodePage;

        public readonly Sequence<DtsxProperty> Properties;

        public const string NodeName = "ExternalMetadataColumn";

        static DtsxExternalMetadataColumn.NodeFactory factory;

        private const long uniqueKey = 639276723910257771L;

        public static DtsxExternalMetadataColumn ReadFrom(
            XElement element,
            global::SnowFlake.Common.Script.Ast.IScriptParser embeddedSqlParser
        )
        {
            var refId =
                element.Attribute("refId") != null
                    ? element.Attribute("refId").Let(
                        a => DtsxEmit.Instance.LiteralString(a.Value)
                    )
                    : Utils.CreateCompatibilityRefIdUsingId(element);
            var dataType = element.Attribute("dataType").Let(
                a => DtsxEmit.Instance.LiteralString(a.Value)
            );
            var name = element.Attribute("name")?.Let(
                a => DtsxEmit.Instance.LiteralString(a.Value)
            );
            var description = element.Attribute("description")?.Let(
                a => DtsxEmit.Instance.LiteralString(a.Value)
            );
            var mappedColumnId = element.Attribute("mappedColumnId")?.Let(
                a => DtsxEmit.Instance.LiteralString(a.Value)
            );
            var precision = element.Attribute("precision")?.Let(
                a => DtsxEmit.Instance.LiteralString(a.Value)
            );
            var scale = element.Attribute("scale")?.Let(
                a => DtsxEmit.Instance.LiteralString(a.Value)
            );
            var length = element.Attribute("length")?.Let(
                a => DtsxEmit.Instance.LiteralString(a.Value)
            );
            var codePage = element.Attribute("codePage")?.Let(
                a => DtsxEmit.Instance.LiteralString(a.Value)
            );
            var properties = element.Element("properties")?.Let(
                (e) => e.Elements("property").Select(
                        (e)
                        => DtsxProperty.ReadFrom(e, embeddedSqlParser, true)
                    )
                    .ToArray()
            );
            return DtsxEmit.Instance.ExternalMetadataColumn(
                refId,
                dataType,
                name,
                description,
                mappedColumnId,
                precision,
                scale,
                length,
                codePage,
                properties
            );
        }

        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("externalMetadataColumn");
            writer.WriteAttributeString("refId", RefId.Value.AsString());
            writer.WriteAttributeString("dataType", DataType.Value.AsString());
            Name.IfSome(n => writer.WriteAttributeString("name", n.Value.AsString()));
            Description.IfSome(
                d => writer.WriteAttributeString("description", d.Value.AsString())
            );
            MappedColumnId.IfSome(
                m => writer.WriteAttributeString("mappedColumnId", m.Value.AsString())
            );
            Precision.IfSome(p => writer.WriteAttributeString("precision", p.Value.AsString()));
            Scale.IfSome(s => writer.WriteAttributeString("scale", s.Value.AsString()));
            Length.IfSome(l => writer.WriteAttributeString("length", l.Value.AsString()));
            CodePage.IfSome(c => writer.WriteAttributeString("codePage", c.Value.AsString()));
            if (Properties.Any())
            {
                writer.WriteStartElement("properties");
                foreach (var property in Properties)
                {
                    property.WriteTo(writer);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        [ExcludeFromCodeCoverage]
        internal DtsxExternalMetadataColumn(
            DtsxLiteral refId,
            Option<DtsxLiteral> name,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> mappedColumnId,
            Option<DtsxLiteral> precision,
            Option<DtsxLiteral> scale,
            Option<DtsxLiteral> length,
            DtsxLiteral dataType,
            Option<DtsxLiteral> codePage,
            Sequence<DtsxProperty> properties
        )
            : this(
                  (MemberValidation(
                      refId,
                      dataType,
                      properties
                  ))
                      ? refId
                      : default,
                  name,
                  description,
                  mappedColumnId,
                  precision,
                  scale,
                  length,
                  dataType,
                  codePage,
                  properties,
                  0
              )
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            DtsxLiteral refId,
            DtsxLiteral dataType,
            Sequence<DtsxProperty> properties
        )
        {
            var memberName = (refId is null)
                ? "RefId"
            : (dataType is null)
                ? "DataType"
            : (properties is null)
                ? "Properties"
            : default;
            if (memberName is not null)
            {
                throw new global::System.ArgumentNullException(
                    memberName,
                    "DtsxExternalMetadataColumn must not contain null members."
                );
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxExternalMetadataColumn(
            DtsxLiteral refId,
            Option<DtsxLiteral> name,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> mappedColumnId,
            Option<DtsxLiteral> precision,
            Option<DtsxLiteral> scale,
            Option<DtsxLiteral> length,
            DtsxLiteral dataType,
            Option<DtsxLiteral> codePage,
            Sequence<DtsxProperty> properties,
            int __filler
        )
            : base(0)
        {
            RefId = refId;
            Name = name;
            Description = description;
            MappedColumnId = mappedColumnId;
            Precision = precision;
            Scale = scale;
            Length = length;
            DataType = dataType;
            CodePage = codePage;
            Properties = properties;
        }

        [ExcludeFromCodeCoverage]
        internal DtsxExternalMetadataColumn(
            DtsxLiteral refId,
            Option<DtsxLiteral> name,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> mappedColumnId,
            Option<DtsxLiteral> precision,
            Option<DtsxLiteral> scale,
            Option<DtsxLiteral> length,
            DtsxLiteral dataType,
            Option<DtsxLiteral> codePage,
            Sequence<DtsxProperty> properties,
            ref LocationInfo locationInfo
        )
            : this(
                  ref locationInfo,
                  (MemberValidation(
                      refId,
                      dataType,
                      properties
                  ))
                      ? refId
                      : default,
                  name,
                  description,
                  mappedColumnId,
                  precision,
                  scale,
                  length,
                  dataType,
                  codePage,
                  properties
              )
        { }

        [ExcludeFromCodeCoverage]
        protected DtsxExternalMetadataColumn(
            ref LocationInfo locationInfo,
            DtsxLiteral refId,
            Option<DtsxLiteral> name,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> mappedColumnId,
            Option<DtsxLiteral> precision,
            Option<DtsxLiteral> scale,
            Option<DtsxLiteral> length,
            DtsxLiteral dataType,
            Option<DtsxLiteral> codePage,
            Sequence<DtsxProperty> properties
        )
            : base(ref locationInfo, false)
        {
            RefId = refId;
            Name = name;
            Description = description;
            MappedColumnId = mappedColumnId;
            Precision = precision;
            Scale = scale;
            Length = length;
            DataType = dataType;
            CodePage = codePage;
            Properties = properties;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxExternalMetadataColumn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal DtsxExternalMetadataColumn(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal DtsxExternalMetadataColumn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected DtsxExternalMetadataColumn(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.ExternalMetadataColumn;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(RefId);
                case 1:
                    return Name.Fill(ref slot);
                case 2:
                    return Description.Fill(ref slot);
                case 3:
                    return MappedColumnId.Fill(ref slot);
                case 4:
                    return Precision.Fill(ref slot);
                case 5:
                    return Scale.Fill(ref slot);
                case 6:
                    return Length.Fill(ref slot);
                case 7:
                    return slot.Fill(DataType);
                case 8:
                    return CodePage.Fill(ref slot);
                case 9:
                    return Properties.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 10;

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxExternalMetadataColumn, DtsxExternalMetadataColumn.Builder> Factory =>
            factory ?? (factory = new DtsxExternalMetadataColumn.NodeFactory());

        [ExcludeFromCodeCoverage]
        public DtsxExternalMetadataColumn Copy(
            DtsxLiteral refId = default,
            Option<DtsxLiteral>? name = default,
            Option<DtsxLiteral>? description = default,
            Option<DtsxLiteral>? mappedColumnId = default,
            Option<DtsxLiteral>? precision = default,
            Option<DtsxLiteral>? scale = default,
            Option<DtsxLiteral>? length = default,
            DtsxLiteral dataType = default,
            Option<DtsxLiteral>? codePage = default,
            Sequence<DtsxProperty> properties = default,
            ICopyTrackerTokenSource trackerTokenSource = default
        )
        {
            var result = DtsxEmit.Instance.CreateExternalMetadataColumn(
                refId ?? this.RefId,
                name ?? this.Name,
                description ?? this.Description,
                mappedColumnId ?? this.MappedColumnId,
                precision ?? this.Precision,
                scale ?? this.Scale,
                length ?? this.Length,
                dataType ?? this.DataType,
                codePage ?? this.CodePage,
                properties ?? this.Properties
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                DtsxEmit.Instance.CreateExternalMetadataColumn(
                    ctx.Apply(RefId),
                    ctx.Apply(Name),
                    ctx.Apply(Description),
                    ctx.Apply(MappedColumnId),
                    ctx.Apply(Precision),
                    ctx.Apply(Scale),
                    ctx.Apply(Length),
                    ctx.Apply(DataType),
                    ctx.Apply(CodePage),
                    ctx.Apply(Properties)
                )
                ;
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory<DtsxExternalMetadataColumn, DtsxExternalMetadataColumn.Builder>
        {
            protected override DtsxExternalMetadataColumn CreateErrorNode(
                ref LocationInfo location
            ) => new DtsxExternalMetadataColumn(ref location);

            protected override DtsxExternalMetadataColumn CreateErrorNode(Sequence<PlainAtom> text)
                => new DtsxExternalMetadataColumn(text);

            public override DtsxExternalMetadataColumn.Builder CreateBuilder(
                DtsxExternalMetadataColumn node
            ) => new DtsxExternalMetadataColumn.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<DtsxExternalMetadataColumn>
        {
            public override long Key => DtsxExternalMetadataColumn.uniqueKey;

            protected override void WriteChildren(
                DtsxExternalMetadataColumn node,
                SerializerContext ctx
            )
            {
                ctx.Write(node.RefId);
                node.Name.Serialize(ctx);
                node.Description.Serialize(ctx);
                node.MappedColumnId.Serialize(ctx);
                node.Precision.Serialize(ctx);
                node.Scale.Serialize(ctx);
                node.Length.Serialize(ctx);
                ctx.Write(node.DataType);
                node.CodePage.Serialize(ctx);
                node.Properties.Serialize(ctx);
            }

            protected override DtsxExternalMetadataColumn CreateObject(SerializerContext ctx)
                => new DtsxExternalMetadataColumn(
                    (DtsxLiteral)ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    (DtsxLiteral)ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    Sequence<DtsxProperty>.Read(ctx),
                    0
                );
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxExternalMetadataColumn>
        {
            private Member<DtsxLiteral> refId;
            private Member<DtsxLiteral> name;
            private Member<DtsxLiteral> description;
            private Member<DtsxLiteral> mappedColumnId;
            private Member<DtsxLiteral> precision;
            private Member<DtsxLiteral> scale;
            private Member<DtsxLiteral> length;
            private Member<DtsxLiteral> dataType;
            private Member<DtsxLiteral> codePage;
            private Sequence<DtsxProperty> properties;
            private SequenceBuilder<DtsxProperty> propertiesBuilder;

            public Builder(DtsxExternalMetadataColumn origin = default) : base(origin)
            {
                if (origin is not null)
                {
                    this.refId.Value = origin.RefId;
                    if (origin.Name.HasValue)
                    { this.name.Value = origin.Name.Value; }
                    if (origin.Description.HasValue)
                    { this.description.Value = origin.Description.Value; }
                    if (origin.MappedColumnId.HasValue)
                    { this.mappedColumnId.Value = origin.MappedColumnId.Value; }
                    if (origin.Precision.HasValue)
                    { this.precision.Value = origin.Precision.Value; }
                    if (origin.Scale.HasValue)
                    { this.scale.Value = origin.Scale.Value; }
                    if (origin.Length.HasValue)
                    { this.length.Value = origin.Length.Value; }
                    this.dataType.Value = origin.DataType;
                    if (origin.CodePage.HasValue)
                    { this.codePage.Value = origin.CodePage.Value; }
                    properties = origin.Properties;
                }
            }

            public override int TypeId => DtsxConstants.ExternalMetadataColumn;

            public DtsxLiteral RefId
            {
                get => refId.Value;
                set
                {
                    refId.SetValue(value ?? throw new System.ArgumentNullException("value", "RefId value can't be null."), this);
                }
            }

            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref refId);
            }

            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                refId.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetRefIdSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (builder) => ref builder.refId);
            }

            public DtsxLiteral Name
            {
                get => name.Value;
                set
                {
                    name.SetValue(value, this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                name.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetNameSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (builder) => ref builder.name);
            }

            public DtsxLiteral Description
            {
                get => description.Value;
                set
                {
                    description.SetValue(value, this);
                }
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref description);
            }

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                description.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (builder) => ref builder.description);
            }

            public DtsxLiteral MappedColumnId
            {
                get => mappedColumnId.Value;
                set
                {
                    mappedColumnId.SetValue(value, this);
                }
            }

            public TBuilder GetMappedColumnIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref mappedColumnId);
            }

            public void SetMappedColumnIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                mappedColumnId.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetMappedColumnIdSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (builder) => ref builder.mappedColumnId);
            }

            public DtsxLiteral Precision
            {
                get => precision.Value;
                set
                {
                    precision.SetValue(value, this);
                }
            }

            public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref precision);
            }

            public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                precision.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetPrecisionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (builder) => ref builder.precision);
            }

            public DtsxLiteral Scale
            {
                get => scale.Value;
                set
                {
                    scale.SetValue(value, this);
                }
            }

            public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref scale);
            }

            public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                scale.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetScaleSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (builder) => ref builder.scale);
            }

            public DtsxLiteral Length
            {
                get => length.Value;
                set
                {
                    length.SetValue(value, this);
                }
            }

            public TBuilder GetLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref length);
            }

            public void SetLengthBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                length.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetLengthSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (builder) => ref builder.length);
            }

            public DtsxLiteral DataType
            {
                get => dataType.Value;
                set
                {
                    dataType.SetValue(value ?? throw new System.ArgumentNullException("value", "DataType value can't be null."), this);
                }
            }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                dataType.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetDataTypeSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (builder) => ref builder.dataType);
            }

            public DtsxLiteral CodePage
            {
                get => codePage.Value;
                set
                {
                    codePage.SetValue(value, this);
                }
            }

            public TBuilder GetCodePageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref codePage);
            }

            public void SetCodePageBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                codePage.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetCodePageSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (builder) => ref builder.codePage);
            }

            public SequenceBuilder<DtsxProperty> PropertiesBuilder => propertiesBuilder ??= CreateSequenceBuilder(properties);

            public Sequence<DtsxProperty> Properties
            {
                get => properties;
                set
                {
                    properties = value;
                    SetModified();
                    propertiesBuilder = default;
                }
            }

            protected override DtsxExternalMetadataColumn BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(
                        refId.GetValue(),
                        Option.New(name.Builder?.Build() ?? name.Value),
                        Option.New(description.Builder?.Build() ?? description.Value),
                        Option.New(mappedColumnId.Builder?.Build() ?? mappedColumnId.Value),
                        Option.New(precision.Builder?.Build() ?? precision.Value),
                        Option.New(scale.Builder?.Build() ?? scale.Value),
                        Option.New(length.Builder?.Build() ?? length.Value),
                        dataType.GetValue(),
                        Option.New(codePage.Builder?.Build() ?? codePage.Value),
                        propertiesBuilder?.Build() ?? properties,
                        this.CopyTrackerToken
                    );
                try
                {
                    return DtsxEmit.Instance.ExternalMetadataColumn(
                        refId.GetValue(),
                        dataType.GetValue(),
                        name.Builder?.Build() ?? name.Value,
                        description.Builder?.Build() ?? description.Value,
                        mappedColumnId.Builder?.Build() ?? mappedColumnId.Value,
                        precision.Builder?.Build() ?? precision.Value,
                        scale.Builder?.Build() ?? scale.Value,
                        length.Builder?.Build() ?? length.Value,
                        codePage.Builder?.Build() ?? codePage.Value,
                        propertiesBuilder?.Build() ?? properties
                    );
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
