using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public partial class InfPcTransformField
    {
        /// <summary>
        /// Builder for <see cref="InfPcTransformField"/>.
        /// </summary>
        public class Builder : CompoundBuilder<InfPcTransformField>
        {
            /// <summary>
            /// Each member slot holds either a plain value or a nested builder. When building, a
            /// nested builder takes precedence over the stored value.
            /// </summary>
            private BaseBuilder.Member<InfPcLiteral> name;
            private BaseBuilder.Member<InfPcLiteral> dataType;
            private BaseBuilder.Member<InfPcLiteral> portType;
            private BaseBuilder.Member<InfPcLiteral> precision;
            private BaseBuilder.Member<InfPcLiteral> description;
            private BaseBuilder.Member<InfPcLiteral> scale;
            private BaseBuilder.Member<InfPcLiteral> pictureText;
            private BaseBuilder.Member<InfPcLiteral> defaultValue;
            private BaseBuilder.Member<InfPcLiteral> expression;
            private BaseBuilder.Member<InfPcLiteral> expressionType;
            private BaseBuilder.Member<InfPcLiteral> expressionDescription;
            private BaseBuilder.Member<InfPcLiteral> fieldNumber;
            private BaseBuilder.Member<InfPcLiteral> refSourceField;
            private BaseBuilder.Member<InfPcLiteral> mappletGroup;
            private BaseBuilder.Member<InfPcLiteral> refField;
            private BaseBuilder.Member<InfPcLiteral> refTransformation;
            private BaseBuilder.Member<InfPcLiteral> refInstanceType;
            private BaseBuilder.Member<InfPcLiteral> sequenceGeneratorValue;
            private BaseBuilder.Member<InfPcLiteral> group;
            private BaseBuilder.Member<InfPcLiteral> outputGroup;
            private BaseBuilder.Member<InfPcLiteral> isSortKey;
            private BaseBuilder.Member<InfPcLiteral> sortDirection;
            private BaseBuilder.Member<InfPcLiteral> ignoreNullInputs;
            private BaseBuilder.Member<InfPcLiteral> ignoreInCompare;
            /// <summary>
            /// The attribute sequence is kept both as a plain value and as a lazily created
            /// sequence builder. Once the builder exists, its built result replaces the plain
            /// value.
            /// </summary>
            private Sequence<InfPcNameValuePair> transformFieldAttrs;
            private SequenceBuilder<InfPcNameValuePair> transformFieldAttrsBuilder;

            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> nameAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> dataTypeAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> portTypeAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> precisionAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> descriptionAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> scaleAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> pictureTextAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> defaultValueAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> expressionAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> expressionTypeAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> expressionDescriptionAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> fieldNumberAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> refSourceFieldAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> mappletGroupAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> refFieldAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> refTransformationAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> refInstanceTypeAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> sequenceGeneratorValueAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> groupAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> outputGroupAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> isSortKeyAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> sortDirectionAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> ignoreNullInputsAccessor;
            private static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> ignoreInCompareAccessor;

            /// <summary>
            /// With an origin, the builder starts from that node's members and later builds through
            /// origin.Copy. Without one, it builds a fresh node.
            /// </summary>
            public Builder(InfPcTransformField origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Required members are copied directly, because the origin always has them.
                    name.Value = origin.Name;
                    dataType.Value = origin.DataType;
                    portType.Value = origin.PortType;
                    precision.Value = origin.Precision;
                    // Optional members are set only when present, so an absent member stays unset
                    // instead of holding an explicit null.
                    if(origin.Description.HasValue) { description.Value = origin.Description.Value; };
                    if(origin.Scale.HasValue) { scale.Value = origin.Scale.Value; };
                    if(origin.PictureText.HasValue) { pictureText.Value = origin.PictureText.Value; };
                    if(origin.DefaultValue.HasValue) { defaultValue.Value = origin.DefaultValue.Value; };
                    if(origin.Expression.HasValue) { expression.Value = origin.Expression.Value; };
                    if(origin.ExpressionType.HasValue) { expressionType.Value = origin.ExpressionType.Value; };
                    if(origin.ExpressionDescription.HasValue) { expressionDescription.Value = origin.ExpressionDescription.Value; };
                    if(origin.FieldNumber.HasValue) { fieldNumber.Value = origin.FieldNumber.Value; };
                    if(origin.RefSourceField.HasValue) { refSourceField.Value = origin.RefSourceField.Value; };
                    if(origin.MappletGroup.HasValue) { mappletGroup.Value = origin.MappletGroup.Value; };
                    if(origin.RefField.HasValue) { refField.Value = origin.RefField.Value; };
                    if(origin.RefTransformation.HasValue) { refTransformation.Value = origin.RefTransformation.Value; };
                    if(origin.RefInstanceType.HasValue) { refInstanceType.Value = origin.RefInstanceType.Value; };
                    if(origin.SequenceGeneratorValue.HasValue) { sequenceGeneratorValue.Value = origin.SequenceGeneratorValue.Value; };
                    if(origin.Group.HasValue) { group.Value = origin.Group.Value; };
                    if(origin.OutputGroup.HasValue) { outputGroup.Value = origin.OutputGroup.Value; };
                    if(origin.IsSortKey.HasValue) { isSortKey.Value = origin.IsSortKey.Value; };
                    if(origin.SortDirection.HasValue) { sortDirection.Value = origin.SortDirection.Value; };
                    if(origin.IgnoreNullInputs.HasValue) { ignoreNullInputs.Value = origin.IgnoreNullInputs.Value; };
                    if(origin.IgnoreInCompare.HasValue) { ignoreInCompare.Value = origin.IgnoreInCompare.Value; };
                    // The origin's sequence is shared, not rebuilt. A sequence builder is created
                    // from it only when TransformFieldAttrsBuilder is first read.
                    transformFieldAttrs = origin.TransformFieldAttrs;
                }
            }

            /// <inheritdoc/>
            public override int TypeId => InfPcConstants.TransformField;

            /// <summary>
            /// Gets or sets the builder for <c>Name</c> member.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">Thrown when the value is <c>null</c>.</exception>
            public InfPcLiteral Name { get { return this.name.Value; } set { this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); } } 
            /// <summary>
            /// Gets the builder for <c>Name</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.name);
            /// <summary>
            /// Sets the builder for <c>Name</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>Name</c> member.</param>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.name.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>Name</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot() => CreateMemberProxy(this, nameAccessor ?? (nameAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.name)));
            /// <summary>
            /// Gets or sets the builder for <c>DataType</c> member.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">Thrown when the value is <c>null</c>.</exception>
            public InfPcLiteral DataType { get { return this.dataType.Value; } set { this.dataType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DataType value can't be null."), this); } } 
            /// <summary>
            /// Gets the builder for <c>DataType</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.dataType);
            /// <summary>
            /// Sets the builder for <c>DataType</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>DataType</c> member.</param>
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.dataType.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>DataType</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetDataTypeSlot() => CreateMemberProxy(this, dataTypeAccessor ?? (dataTypeAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.dataType)));
            /// <summary>
            /// Gets or sets the builder for <c>PortType</c> member.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">Thrown when the value is <c>null</c>.</exception>
            public InfPcLiteral PortType { get { return this.portType.Value; } set { this.portType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "PortType value can't be null."), this); } } 
            /// <summary>
            /// Gets the builder for <c>PortType</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetPortTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.portType);
            /// <summary>
            /// Sets the builder for <c>PortType</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>PortType</c> member.</param>
            public void SetPortTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.portType.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>PortType</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetPortTypeSlot() => CreateMemberProxy(this, portTypeAccessor ?? (portTypeAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.portType)));
            /// <summary>
            /// Gets or sets the builder for <c>Precision</c> member.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">Thrown when the value is <c>null</c>.</exception>
            public InfPcLiteral Precision { get { return this.precision.Value; } set { this.precision.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Precision value can't be null."), this); } } 
            /// <summary>
            /// Gets the builder for <c>Precision</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.precision);
            /// <summary>
            /// Sets the builder for <c>Precision</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>Precision</c> member.</param>
            public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.precision.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>Precision</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetPrecisionSlot() => CreateMemberProxy(this, precisionAccessor ?? (precisionAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.precision)));
            /// <summary>
            /// Gets or sets the builder for <c>Description</c> member.
            /// </summary>
            public InfPcLiteral Description { get { return this.description.Value; } set { this.description.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>Description</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.description);
            /// <summary>
            /// Sets the builder for <c>Description</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>Description</c> member.</param>
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.description.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>Description</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetDescriptionSlot() => CreateMemberProxy(this, descriptionAccessor ?? (descriptionAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.description)));
            /// <summary>
            /// Gets or sets the builder for <c>Scale</c> member.
            /// </summary>
            public InfPcLiteral Scale { get { return this.scale.Value; } set { this.scale.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>Scale</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.scale);
            /// <summary>
            /// Sets the builder for <c>Scale</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>Scale</c> member.</param>
            public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.scale.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>Scale</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetScaleSlot() => CreateMemberProxy(this, scaleAccessor ?? (scaleAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.scale)));
            /// <summary>
            /// Gets or sets the builder for <c>PictureText</c> member.
            /// </summary>
            public InfPcLiteral PictureText { get { return this.pictureText.Value; } set { this.pictureText.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>PictureText</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetPictureTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.pictureText);
            /// <summary>
            /// Sets the builder for <c>PictureText</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>PictureText</c> member.</param>
            public void SetPictureTextBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.pictureText.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>PictureText</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetPictureTextSlot() => CreateMemberProxy(this, pictureTextAccessor ?? (pictureTextAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.pictureText)));
            /// <summary>
            /// Gets or sets the builder for <c>DefaultValue</c> member.
            /// </summary>
            public InfPcLiteral DefaultValue { get { return this.defaultValue.Value; } set { this.defaultValue.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>DefaultValue</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetDefaultValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.defaultValue);
            /// <summary>
            /// Sets the builder for <c>DefaultValue</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>DefaultValue</c> member.</param>
            public void SetDefaultValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.defaultValue.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>DefaultValue</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetDefaultValueSlot() => CreateMemberProxy(this, defaultValueAccessor ?? (defaultValueAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.defaultValue)));
            /// <summary>
            /// Gets or sets the builder for <c>Expression</c> member.
            /// </summary>
            public InfPcLiteral Expression { get { return this.expression.Value; } set { this.expression.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>Expression</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.expression);
            /// <summary>
            /// Sets the builder for <c>Expression</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>Expression</c> member.</param>
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.expression.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>Expression</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetExpressionSlot() => CreateMemberProxy(this, expressionAccessor ?? (expressionAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.expression)));
            /// <summary>
            /// Gets or sets the builder for <c>ExpressionType</c> member.
            /// </summary>
            public InfPcLiteral ExpressionType { get { return this.expressionType.Value; } set { this.expressionType.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>ExpressionType</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetExpressionTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.expressionType);
            /// <summary>
            /// Sets the builder for <c>ExpressionType</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>ExpressionType</c> member.</param>
            public void SetExpressionTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.expressionType.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>ExpressionType</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetExpressionTypeSlot() => CreateMemberProxy(this, expressionTypeAccessor ?? (expressionTypeAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.expressionType)));
            /// <summary>
            /// Gets or sets the builder for <c>ExpressionDescription</c> member.
            /// </summary>
            public InfPcLiteral ExpressionDescription { get { return this.expressionDescription.Value; } set { this.expressionDescription.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>ExpressionDescription</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetExpressionDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.expressionDescription);
            /// <summary>
            /// Sets the builder for <c>ExpressionDescription</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>ExpressionDescription</c> member.</param>
            public void SetExpressionDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.expressionDescription.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>ExpressionDescription</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetExpressionDescriptionSlot() => CreateMemberProxy(this, expressionDescriptionAccessor ?? (expressionDescriptionAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.expressionDescription)));
            /// <summary>
            /// Gets or sets the builder for <c>FieldNumber</c> member.
            /// </summary>
            public InfPcLiteral FieldNumber { get { return this.fieldNumber.Value; } set { this.fieldNumber.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>FieldNumber</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetFieldNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.fieldNumber);
            /// <summary>
            /// Sets the builder for <c>FieldNumber</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>FieldNumber</c> member.</param>
            public void SetFieldNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.fieldNumber.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>FieldNumber</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetFieldNumberSlot() => CreateMemberProxy(this, fieldNumberAccessor ?? (fieldNumberAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.fieldNumber)));
            /// <summary>
            /// Gets or sets the builder for <c>RefSourceField</c> member.
            /// </summary>
            public InfPcLiteral RefSourceField { get { return this.refSourceField.Value; } set { this.refSourceField.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>RefSourceField</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetRefSourceFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.refSourceField);
            /// <summary>
            /// Sets the builder for <c>RefSourceField</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>RefSourceField</c> member.</param>
            public void SetRefSourceFieldBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.refSourceField.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>RefSourceField</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetRefSourceFieldSlot() => CreateMemberProxy(this, refSourceFieldAccessor ?? (refSourceFieldAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.refSourceField)));
            /// <summary>
            /// Gets or sets the builder for <c>MappletGroup</c> member.
            /// </summary>
            public InfPcLiteral MappletGroup { get { return this.mappletGroup.Value; } set { this.mappletGroup.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>MappletGroup</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetMappletGroupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.mappletGroup);
            /// <summary>
            /// Sets the builder for <c>MappletGroup</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>MappletGroup</c> member.</param>
            public void SetMappletGroupBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.mappletGroup.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>MappletGroup</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetMappletGroupSlot() => CreateMemberProxy(this, mappletGroupAccessor ?? (mappletGroupAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.mappletGroup)));
            /// <summary>
            /// Gets or sets the builder for <c>RefField</c> member.
            /// </summary>
            public InfPcLiteral RefField { get { return this.refField.Value; } set { this.refField.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>RefField</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetRefFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.refField);
            /// <summary>
            /// Sets the builder for <c>RefField</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>RefField</c> member.</param>
            public void SetRefFieldBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.refField.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>RefField</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetRefFieldSlot() => CreateMemberProxy(this, refFieldAccessor ?? (refFieldAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.refField)));
            /// <summary>
            /// Gets or sets the builder for <c>RefTransformation</c> member.
            /// </summary>
            public InfPcLiteral RefTransformation { get { return this.refTransformation.Value; } set { this.refTransformation.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>RefTransformation</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetRefTransformationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.refTransformation);
            /// <summary>
            /// Sets the builder for <c>RefTransformation</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>RefTransformation</c> member.</param>
            public void SetRefTransformationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.refTransformation.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>RefTransformation</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetRefTransformationSlot() => CreateMemberProxy(this, refTransformationAccessor ?? (refTransformationAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.refTransformation)));
            /// <summary>
            /// Gets or sets the builder for <c>RefInstanceType</c> member.
            /// </summary>
            public InfPcLiteral RefInstanceType { get { return this.refInstanceType.Value; } set { this.refInstanceType.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>RefInstanceType</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetRefInstanceTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.refInstanceType);
            /// <summary>
            /// Sets the builder for <c>RefInstanceType</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>RefInstanceType</c> member.</param>
            public void SetRefInstanceTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.refInstanceType.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>RefInstanceType</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetRefInstanceTypeSlot() => CreateMemberProxy(this, refInstanceTypeAccessor ?? (refInstanceTypeAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.refInstanceType)));
            /// <summary>
            /// Gets or sets the builder for <c>SequenceGeneratorValue</c> member.
            /// </summary>
            public InfPcLiteral SequenceGeneratorValue { get { return this.sequenceGeneratorValue.Value; } set { this.sequenceGeneratorValue.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>SequenceGeneratorValue</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetSequenceGeneratorValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.sequenceGeneratorValue);
            /// <summary>
            /// Sets the builder for <c>SequenceGeneratorValue</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>SequenceGeneratorValue</c> member.</param>
            public void SetSequenceGeneratorValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.sequenceGeneratorValue.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>SequenceGeneratorValue</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetSequenceGeneratorValueSlot() => CreateMemberProxy(this, sequenceGeneratorValueAccessor ?? (sequenceGeneratorValueAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.sequenceGeneratorValue)));
            /// <summary>
            /// Gets or sets the builder for <c>Group</c> member.
            /// </summary>
            public InfPcLiteral Group { get { return this.group.Value; } set { this.group.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>Group</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetGroupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.group);
            /// <summary>
            /// Sets the builder for <c>Group</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>Group</c> member.</param>
            public void SetGroupBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.group.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>Group</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetGroupSlot() => CreateMemberProxy(this, groupAccessor ?? (groupAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.group)));
            /// <summary>
            /// Gets or sets the builder for <c>OutputGroup</c> member.
            /// </summary>
            public InfPcLiteral OutputGroup { get { return this.outputGroup.Value; } set { this.outputGroup.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>OutputGroup</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetOutputGroupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.outputGroup);
            /// <summary>
            /// Sets the builder for <c>OutputGroup</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>OutputGroup</c> member.</param>
            public void SetOutputGroupBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.outputGroup.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>OutputGroup</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetOutputGroupSlot() => CreateMemberProxy(this, outputGroupAccessor ?? (outputGroupAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.outputGroup)));
            /// <summary>
            /// Gets or sets the builder for <c>IsSortKey</c> member.
            /// </summary>
            public InfPcLiteral IsSortKey { get { return this.isSortKey.Value; } set { this.isSortKey.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>IsSortKey</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetIsSortKeyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.isSortKey);
            /// <summary>
            /// Sets the builder for <c>IsSortKey</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>IsSortKey</c> member.</param>
            public void SetIsSortKeyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.isSortKey.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>IsSortKey</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetIsSortKeySlot() => CreateMemberProxy(this, isSortKeyAccessor ?? (isSortKeyAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.isSortKey)));
            /// <summary>
            /// Gets or sets the builder for <c>SortDirection</c> member.
            /// </summary>
            public InfPcLiteral SortDirection { get { return this.sortDirection.Value; } set { this.sortDirection.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>SortDirection</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetSortDirectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.sortDirection);
            /// <summary>
            /// Sets the builder for <c>SortDirection</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>SortDirection</c> member.</param>
            public void SetSortDirectionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.sortDirection.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>SortDirection</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetSortDirectionSlot() => CreateMemberProxy(this, sortDirectionAccessor ?? (sortDirectionAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.sortDirection)));
            /// <summary>
            /// Gets or sets the builder for <c>IgnoreNullInputs</c> member.
            /// </summary>
            public InfPcLiteral IgnoreNullInputs { get { return this.ignoreNullInputs.Value; } set { this.ignoreNullInputs.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>IgnoreNullInputs</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetIgnoreNullInputsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.ignoreNullInputs);
            /// <summary>
            /// Sets the builder for <c>IgnoreNullInputs</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>IgnoreNullInputs</c> member.</param>
            public void SetIgnoreNullInputsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.ignoreNullInputs.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>IgnoreNullInputs</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetIgnoreNullInputsSlot() => CreateMemberProxy(this, ignoreNullInputsAccessor ?? (ignoreNullInputsAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.ignoreNullInputs)));
            /// <summary>
            /// Gets or sets the builder for <c>IgnoreInCompare</c> member.
            /// </summary>
            public InfPcLiteral IgnoreInCompare { get { return this.ignoreInCompare.Value; } set { this.ignoreInCompare.SetValue(value, this); } } 
            /// <summary>
            /// Gets the builder for <c>IgnoreInCompare</c> member.
            /// </summary>
            /// <typeparam name="TNode">Target type of the member.</typeparam>
            /// <typeparam name="TBuilder">Builder type of the node.</typeparam>
            /// <param name="factory">Builder factory for the node.</param>
            public TBuilder GetIgnoreInCompareBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.ignoreInCompare);
            /// <summary>
            /// Sets the builder for <c>IgnoreInCompare</c> member.
            /// </summary>
            /// <param name="builder">Builder for <c>IgnoreInCompare</c> member.</param>
            public void SetIgnoreInCompareBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.ignoreInCompare.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy for <c>IgnoreInCompare</c> member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetIgnoreInCompareSlot() => CreateMemberProxy(this, ignoreInCompareAccessor ?? (ignoreInCompareAccessor = new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static builder => ref builder.ignoreInCompare)));
            /// <summary>
            /// Gets a builder for <c>TransformFieldAttrs</c> member.
            /// </summary>
            public SequenceBuilder<InfPcNameValuePair> TransformFieldAttrsBuilder => this.transformFieldAttrsBuilder ?? (this.transformFieldAttrsBuilder = CreateSequenceBuilder(transformFieldAttrs));
            /// <summary>
            /// Gets or sets the value of <c>TransformFieldAttrs</c> member.
            /// </summary>
            public Sequence<InfPcNameValuePair> TransformFieldAttrs { get => this.transformFieldAttrs; set {this.transformFieldAttrs = value; this.SetModified(); this.transformFieldAttrsBuilder = null; } }
            /// <summary>
            /// See <see cref="CompoundBuilder.BuildImpl"/>.
            /// </summary>
            protected override InfPcTransformField BuildImpl()
            {
                // With an origin, Copy is used so the result stays linked to the origin through
                // copy tracking.
                if (this.Origin is not null)
                {
                    // Every optional member is wrapped in Option.New, so a member that is unset or
                    // built as null becomes an empty Option and is cleared in the copy. It does
                    // not fall back to the origin's value.
                    return this.Origin.Copy(name.GetValue(), dataType.GetValue(), portType.GetValue(), precision.GetValue(), Option.New<InfPcLiteral>(description.Builder?.Build() ?? description.Value), Option.New<InfPcLiteral>(scale.Builder?.Build() ?? scale.Value), Option.New<InfPcLiteral>(pictureText.Builder?.Build() ?? pictureText.Value), Option.New<InfPcLiteral>(defaultValue.Builder?.Build() ?? defaultValue.Value), Option.New<InfPcLiteral>(expression.Builder?.Build() ?? expression.Value), Option.New<InfPcLiteral>(expressionType.Builder?.Build() ?? expressionType.Value), Option.New<InfPcLiteral>(expressionDescription.Builder?.Build() ?? expressionDescription.Value), Option.New<InfPcLiteral>(fieldNumber.Builder?.Build() ?? fieldNumber.Value), Option.New<InfPcLiteral>(refSourceField.Builder?.Build() ?? refSourceField.Value), Option.New<InfPcLiteral>(mappletGroup.Builder?.Build() ?? mappletGroup.Value), Option.New<InfPcLiteral>(refField.Builder?.Build() ?? refField.Value), Option.New<InfPcLiteral>(refTransformation.Builder?.Build() ?? refTransformation.Value), Option.New<InfPcLiteral>(refInstanceType.Builder?.Build() ?? refInstanceType.Value), Option.New<InfPcLiteral>(sequenceGeneratorValue.Builder?.Build() ?? sequenceGeneratorValue.Value), Option.New<InfPcLiteral>(group.Builder?.Build() ?? group.Value), Option.New<InfPcLiteral>(outputGroup.Builder?.Build() ?? outputGroup.Value), Option.New<InfPcLiteral>(isSortKey.Builder?.Build() ?? isSortKey.Value), Option.New<InfPcLiteral>(sortDirection.Builder?.Build() ?? sortDirection.Value), Option.New<InfPcLiteral>(ignoreNullInputs.Builder?.Build() ?? ignoreNullInputs.Value), Option.New<InfPcLiteral>(ignoreInCompare.Builder?.Build() ?? ignoreInCompare.Value), transformFieldAttrsBuilder?.Build() ?? transformFieldAttrs, this.CopyTrackerToken);
                }
                // Without an origin, a missing required member surfaces as ArgumentNullException
                // from validation.
                try
                {
                    // Each member uses its nested builder's result when one exists, and otherwise
                    // its stored value.
                    return InfPcEmit.Instance.TransformField(name.GetValue(), dataType.GetValue(), portType.GetValue(), precision.GetValue(), description.Builder?.Build() ?? description.Value, scale.Builder?.Build() ?? scale.Value, pictureText.Builder?.Build() ?? pictureText.Value, defaultValue.Builder?.Build() ?? defaultValue.Value, expression.Builder?.Build() ?? expression.Value, expressionType.Builder?.Build() ?? expressionType.Value, expressionDescription.Builder?.Build() ?? expressionDescription.Value, fieldNumber.Builder?.Build() ?? fieldNumber.Value, refSourceField.Builder?.Build() ?? refSourceField.Value, mappletGroup.Builder?.Build() ?? mappletGroup.Value, refField.Builder?.Build() ?? refField.Value, refTransformation.Builder?.Build() ?? refTransformation.Value, refInstanceType.Builder?.Build() ?? refInstanceType.Value, sequenceGeneratorValue.Builder?.Build() ?? sequenceGeneratorValue.Value, group.Builder?.Build() ?? group.Value, outputGroup.Builder?.Build() ?? outputGroup.Value, isSortKey.Builder?.Build() ?? isSortKey.Value, sortDirection.Builder?.Build() ?? sortDirection.Value, ignoreNullInputs.Builder?.Build() ?? ignoreNullInputs.Value, ignoreInCompare.Builder?.Build() ?? ignoreInCompare.Value, transformFieldAttrsBuilder?.Build() ?? transformFieldAttrs);
                }
                catch(System.ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
            }
        }

    }
}
