using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable enable

namespace Snowflake.SnowConvert.Dtsx.AST;

public partial class DtsxReferenceColumn : DtsxCompound
{
	private const long uniqueKey = 639276723910335724L;

	[ExcludeFromCodeCoverage]
	internal DtsxReferenceColumn(
		DtsxLiteral name,
		Option<DtsxLiteral> dataType, Option<DtsxLiteral> length, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> codePage
		)
		: this(MemberValidation(name) ? name : null, dataType, length, precision, scale, codePage, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(
		DtsxLiteral name)
	{
		string? argument;
		argument = name == null ? "Name" : null;
		if (argument is not null) throw new ArgumentNullException(argument, $"{nameof(DtsxReferenceColumn)} must not contain null members.");
		return true;
	}

	[ExcludeFromCodeCoverage]
	protected DtsxReferenceColumn(
		DtsxLiteral name, Option<DtsxLiteral> dataType, Option<DtsxLiteral> length, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> codePage, int __filler)
		: base(0)
	{
		this.Name = name;
		this.DataType = dataType;
		this.Length = length;
		this.Precision = precision;
		this.Scale = scale;
		this.CodePage = codePage;
	}

	[ExcludeFromCodeCoverage]
	internal DtsxReferenceColumn(
		DtsxLiteral name,
		Option<DtsxLiteral> dataType, Option<DtsxLiteral> length, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> codePage,
		ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(name) ? name : null, dataType, length, precision, scale, codePage)
	{
	}

	[ExcludeFromCodeCoverage]
	protected DtsxReferenceColumn(
		ref LocationInfo locationInfo, DtsxLiteral name, Option<DtsxLiteral> dataType, Option<DtsxLiteral> length, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> codePage)
		: base(ref locationInfo, false)
	{
		this.Name = name;
		this.DataType = dataType;
		this.Length = length;
		this.Precision = precision;
		this.Scale = scale;
		this.CodePage = codePage;
	}

	[ExcludeFromCodeCoverage]
	protected DtsxReferenceColumn(
		ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal DtsxReferenceColumn(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal DtsxReferenceColumn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected DtsxReferenceColumn(PlainAtom node) : base(node)
	{
	}

	/// <summary>
	/// AST Unique Type identifier
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return DtsxConstants.ReferenceColumn; }
	}

	/// <summary>
	/// Gets an specific slot of this node.
	/// </summary>
	/// <param name="index">Slot index</param>
	/// <param name="slot">Reference to the node that represents the specified slot.</param>
	/// <returns>Index of the next slot.</returns>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(this.Name!);
			case 1: return this.DataType.Fill(ref slot);
			case 2: return this.Length.Fill(ref slot);
			case 3: return this.Precision.Fill(ref slot);
			case 4: return this.Scale.Fill(ref slot);
			case 5: return this.CodePage.Fill(ref slot);
			default: throw new ArgumentException($"Index out of bounds");
		}
	}

	/// <summary>
	/// Returns the number of slots in this node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get { return 6; }
	}

	private static NodeFactory? factory;

	/// <summary>
	/// Gets a <see cref="Factory{TNode, TBuilder}"/> used to create instances of <see cref="DtsxReferenceColumn"/>.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<DtsxReferenceColumn, Builder> Factory => factory ??= new NodeFactory();

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<DtsxReferenceColumn, Builder>
	{
		protected override DtsxReferenceColumn CreateErrorNode(ref LocationInfo location)
			=> new DtsxReferenceColumn(ref location);

		protected override DtsxReferenceColumn CreateErrorNode(Sequence<PlainAtom> text)
			=> new DtsxReferenceColumn(text);

		public override Builder CreateBuilder(DtsxReferenceColumn node) => new Builder(node);
	}

	/// <summary>
	/// Creates a new copy of this node, using the specified arguments to create a new one.
	/// Any property set to <c>null</c> will use the value of the current instance.
	/// </summary>
	/// <param name="name">The value of the <see cref="Name"/> property or <c>null</c>.</param>
	/// <param name="dataType">The value of the <see cref="DataType"/> property or <c>null</c>.</param>
	/// <param name="length">The value of the <see cref="Length"/> property or <c>null</c>.</param>
	/// <param name="precision">The value of the <see cref="Precision"/> property or <c>null</c>.</param>
	/// <param name="scale">The value of the <see cref="Scale"/> property or <c>null</c>.</param>
	/// <param name="codePage">The value of the <see cref="CodePage"/> property or <c>null</c>.</param>
	[ExcludeFromCodeCoverage]
	public DtsxReferenceColumn Copy(
		DtsxLiteral? name = null,
		Option<DtsxLiteral>? dataType = null, Option<DtsxLiteral>? length = null, Option<DtsxLiteral>? precision = null, Option<DtsxLiteral>? scale = null, Option<DtsxLiteral>? codePage = null,
		ICopyTrackerTokenSource? trackerTokenSource = null
		)
	{
		var result = DtsxEmit.Instance.CreateReferenceColumn(name ?? Name, dataType is not null ? dataType.Value : DataType, length is not null ? length.Value : Length, precision is not null ? precision.Value : Precision, scale is not null ? scale.Value : Scale, codePage is not null ? codePage.Value : CodePage);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	/// <summary>
	/// Creates a new copy of this instance.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[DebuggerStepThrough]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return DtsxEmit.Instance.CreateReferenceColumn(ctx.Apply(this.Name),
			ctx.Apply(DataType), ctx.Apply(Length), ctx.Apply(Precision), ctx.Apply(Scale), ctx.Apply(CodePage));
	}

	/// <summary>
	/// Serializer/Deserializer of <see cref="DtsxReferenceColumn"/> nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal new class Serializer : CompoundSerializer<DtsxReferenceColumn>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}

		protected override void WriteChildren(DtsxReferenceColumn node, SerializerContext ctx)
		{
			ctx.Write(node.Name);
			node.DataType.Serialize(ctx);
			node.Length.Serialize(ctx);
			node.Precision.Serialize(ctx);
			node.Scale.Serialize(ctx);
			node.CodePage.Serialize(ctx);
		}

		protected override DtsxReferenceColumn CreateObject(SerializerContext ctx)
		{
			return new DtsxReferenceColumn((DtsxLiteral)ctx.Read(),
				Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<DtsxReferenceColumn>
	{
		BaseBuilder.Member<DtsxLiteral> name;
		BaseBuilder.Member<DtsxLiteral> dataType;
		BaseBuilder.Member<DtsxLiteral> length;
		BaseBuilder.Member<DtsxLiteral> precision;
		BaseBuilder.Member<DtsxLiteral> scale;
		BaseBuilder.Member<DtsxLiteral> codePage;

		public Builder(DtsxReferenceColumn? origin = null) : base(origin)
		{
			if (origin is not null)
			{
				this.name.Value = origin.Name;
				if (origin.DataType.HasValue) this.dataType.Value = origin.DataType.Value;
				if (origin.Length.HasValue) this.length.Value = origin.Length.Value;
				if (origin.Precision.HasValue) this.precision.Value = origin.Precision.Value;
				if (origin.Scale.HasValue) this.scale.Value = origin.Scale.Value;
				if (origin.CodePage.HasValue) this.codePage.Value = origin.CodePage.Value;
			}
		}

	    /// <summary>
	    /// Gets the unique identifier of the type <see cref="DtsxReferenceColumn"/>.
	    /// </summary>
	    public override int TypeId
	    {
			[DebuggerStepThrough]
			get { return DtsxConstants.ReferenceColumn; }
		}

		/// <summary>
		/// Gets or sets the value of the "Name" property of the node that is been built.
		/// </summary>
		[DisallowNull]
		public DtsxLiteral Name
		{
			[DebuggerStepThrough]
			get { return name.Value; }
			[DebuggerStepThrough]
			set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
		}

		/// <summary>
		/// Gets the builder of the <see cref="Name"/> value.
		/// Use this method to get or create a builder based on the current value of the property.
		/// </summary>
		/// <remarks>
		/// To set a new builder for the value of the property use the <see cref="SetNameBuilder{TNode}(IAstBuilder{TNode})"/> method.
		/// </remarks>
		/// <typeparam name="TNode">Type of node constructed by the returned builder.</typeparam>
		/// <typeparam name="TBuilder">Type of builder used to create the property value.</typeparam>
		/// <param name="factory">The factory used to create the builder.</param>
		/// <returns>The builder instance.</returns>
		[DebuggerStepThrough]
		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : DtsxLiteral
		    where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref name);
		}

		/// <summary>
		/// Sets the builder of the <see cref="Name"/> property.
		/// </summary>
		/// <typeparam name="TNode">Type of node constructed by the provided builder.</typeparam>
		/// <param name="builder">The builder instance.</param>
		[DebuggerStepThrough]
		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : DtsxLiteral
		{
			name.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets the slot for the <c>Name</c> property.
		/// </summary>
		/// <returns>The slot for the <c>Name</c> property.</returns>
		[ExcludeFromCodeCoverage]
		public MemberProxy<DtsxLiteral> GetNameSlot()
			=> CreateMemberProxy(this, static (Builder b) => ref b.name);

		/// <summary>
		/// Gets or sets the value of the "DataType" property of the node that is been built.
		/// </summary>
		[DisallowNull]
		public DtsxLiteral DataType
		{
			[DebuggerStepThrough]
			get { return dataType.Value; }
			[DebuggerStepThrough]
			set { dataType.SetValue(value, this); }
		}

		/// <summary>
		/// Gets the builder of the <see cref="DataType"/> value.
		/// Use this method to get or create a builder based on the current value of the property.
		/// </summary>
		/// <remarks>
		/// To set a new builder for the value of the property use the <see cref="SetDataTypeBuilder{TNode}(IAstBuilder{TNode})"/> method.
		/// </remarks>
		/// <typeparam name="TNode">Type of node constructed by the returned builder.</typeparam>
		/// <typeparam name="TBuilder">Type of builder used to create the property value.</typeparam>
		/// <param name="factory">The factory used to create the builder.</param>
		/// <returns>The builder instance.</returns>
		[DebuggerStepThrough]
		public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : DtsxLiteral
		    where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref dataType);
		}

		/// <summary>
		/// Sets the builder of the <see cref="DataType"/> property.
		/// </summary>
		/// <typeparam name="TNode">Type of node constructed by the provided builder.</typeparam>
		/// <param name="builder">The builder instance.</param>
		[DebuggerStepThrough]
		public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : DtsxLiteral
		{
			dataType.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets the slot for the <c>DataType</c> property.
		/// </summary>
		/// <returns>The slot for the <c>DataType</c> property.</returns>
		[ExcludeFromCodeCoverage]
		public MemberProxy<DtsxLiteral> GetDataTypeSlot()
			=> CreateMemberProxy(this, static (Builder b) => ref b.dataType);

		/// <summary>
		/// Gets or sets the value of the "Length" property of the node that is been built.
		/// </summary>
		[DisallowNull]
		public DtsxLiteral Length
		{
			[DebuggerStepThrough]
			get { return length.Value; }
			[DebuggerStepThrough]
			set { length.SetValue(value, this); }
		}

		/// <summary>
		/// Gets the builder of the <see cref="Length"/> value.
		/// Use this method to get or create a builder based on the current value of the property.
		/// </summary>
		/// <remarks>
		/// To set a new builder for the value of the property use the <see cref="SetLengthBuilder{TNode}(IAstBuilder{TNode})"/> method.
		/// </remarks>
		/// <typeparam name="TNode">Type of node constructed by the returned builder.</typeparam>
		/// <typeparam name="TBuilder">Type of builder used to create the property value.</typeparam>
		/// <param name="factory">The factory used to create the builder.</param>
		/// <returns>The builder instance.</returns>
		[DebuggerStepThrough]
		public TBuilder GetLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : DtsxLiteral
		    where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref length);
		}

		/// <summary>
		/// Sets the builder of the <see cref="Length"/> property.
		/// </summary>
		/// <typeparam name="TNode">Type of node constructed by the provided builder.</typeparam>
		/// <param name="builder">The builder instance.</param>
		[DebuggerStepThrough]
		public void SetLengthBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : DtsxLiteral
		{
			length.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets the slot for the <c>Length</c> property.
		/// </summary>
		/// <returns>The slot for the <c>Length</c> property.</returns>
		[ExcludeFromCodeCoverage]
		public MemberProxy<DtsxLiteral> GetLengthSlot()
			=> CreateMemberProxy(this, static (Builder b) => ref b.length);

		/// <summary>
		/// Gets or sets the value of the "Precision" property of the node that is been built.
		/// </summary>
		[DisallowNull]
		public DtsxLiteral Precision
		{
			[DebuggerStepThrough]
			get { return precision.Value; }
			[DebuggerStepThrough]
			set { precision.SetValue(value, this); }
		}

		/// <summary>
		/// Gets the builder of the <see cref="Precision"/> value.
		/// Use this method to get or create a builder based on the current value of the property.
		/// </summary>
		/// <remarks>
		/// To set a new builder for the value of the property use the <see cref="SetPrecisionBuilder{TNode}(IAstBuilder{TNode})"/> method.
		/// </remarks>
		/// <typeparam name="TNode">Type of node constructed by the returned builder.</typeparam>
		/// <typeparam name="TBuilder">Type of builder used to create the property value.</typeparam>
		/// <param name="factory">The factory used to create the builder.</param>
		/// <returns>The builder instance.</returns>
		[DebuggerStepThrough]
		public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : DtsxLiteral
		    where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref precision);
		}

		/// <summary>
		/// Sets the builder of the <see cref="Precision"/> property.
		/// </summary>
		/// <typeparam name="TNode">Type of node constructed by the provided builder.</typeparam>
		/// <param name="builder">The builder instance.</param>
		[DebuggerStepThrough]
		public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : DtsxLiteral
		{
			precision.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets the slot for the <c>Precision</c> property.
		/// </summary>
		/// <returns>The slot for the <c>Precision</c> property.</returns>
		[ExcludeFromCodeCoverage]
		public MemberProxy<DtsxLiteral> GetPrecisionSlot()
			=> CreateMemberProxy(this, static (Builder b) => ref b.precision);

		/// <summary>
		/// Gets or sets the value of the "Scale" property of the node that is been built.
		/// </summary>
		[DisallowNull]
		public DtsxLiteral Scale
		{
			[DebuggerStepThrough]
			get { return scale.Value; }
			[DebuggerStepThrough]
			set { scale.SetValue(value, this); }
		}

		/// <summary>
		/// Gets the builder of the <see cref="Scale"/> value.
		/// Use this method to get or create a builder based on the current value of the property.
		/// </summary>
		/// <remarks>
		/// To set a new builder for the value of the property use the <see cref="SetScaleBuilder{TNode}(IAstBuilder{TNode})"/> method.
		/// </remarks>
		/// <typeparam name="TNode">Type of node constructed by the returned builder.</typeparam>
		/// <typeparam name="TBuilder">Type of builder used to create the property value.</typeparam>
		/// <param name="factory">The factory used to create the builder.</param>
		/// <returns>The builder instance.</returns>
		[DebuggerStepThrough]
		public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : DtsxLiteral
		    where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref scale);
		}

		/// <summary>
		/// Sets the builder of the <see cref="Scale"/> property.
		/// </summary>
		/// <typeparam name="TNode">Type of node constructed by the provided builder.</typeparam>
		/// <param name="builder">The builder instance.</param>
		[DebuggerStepThrough]
		public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : DtsxLiteral
		{
			scale.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets the slot for the <c>Scale</c> property.
		/// </summary>
		/// <returns>The slot for the <c>Scale</c> property.</returns>
		[ExcludeFromCodeCoverage]
		public MemberProxy<DtsxLiteral> GetScaleSlot()
			=> CreateMemberProxy(this, static (Builder b) => ref b.scale);

		/// <summary>
		/// Gets or sets the value of the "CodePage" property of the node that is been built.
		/// </summary>
		[DisallowNull]
		public DtsxLiteral CodePage
		{
			[DebuggerStepThrough]
			get { return codePage.Value; }
			[DebuggerStepThrough]
			set { codePage.SetValue(value, this); }
		}

		/// <summary>
		/// Gets the builder of the <see cref="CodePage"/> value.
		/// Use this method to get or create a builder based on the current value of the property.
		/// </summary>
		/// <remarks>
		/// To set a new builder for the value of the property use the <see cref="SetCodePageBuilder{TNode}(IAstBuilder{TNode})"/> method.
		/// </remarks>
		/// <typeparam name="TNode">Type of node constructed by the returned builder.</typeparam>
		/// <typeparam name="TBuilder">Type of builder used to create the property value.</typeparam>
		/// <param name="factory">The factory used to create the builder.</param>
		/// <returns>The builder instance.</returns>
		[DebuggerStepThrough]
		public TBuilder GetCodePageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : DtsxLiteral
		    where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref codePage);
		}

		/// <summary>
		/// Sets the builder of the <see cref="CodePage"/> property.
		/// </summary>
		/// <typeparam name="TNode">Type of node constructed by the provided builder.</typeparam>
		/// <param name="builder">The builder instance.</param>
		[DebuggerStepThrough]
		public void SetCodePageBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : DtsxLiteral
		{
			codePage.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets the slot for the <c>CodePage</c> property.
		/// </summary>
		/// <returns>The slot for the <c>CodePage</c> property.</returns>
		[ExcludeFromCodeCoverage]
		public MemberProxy<DtsxLiteral> GetCodePageSlot()
			=> CreateMemberProxy(this, static (Builder b) => ref b.codePage);

		/// <summary>
		/// Creates a new node based on the values stored in this builder.
		/// </summary>
		/// <exception cref="MissingMemberException">Some required property hasn't been assigned.</exception>
		/// <returns>A new <see cref="DtsxReferenceColumn"/> instance.</returns>
		[ExcludeFromCodeCoverage]
		protected override DtsxReferenceColumn BuildImpl()
		{
			if (Origin is not null)
			{
				return Origin.Copy(this.name.GetValue(), Option.New<DtsxLiteral>(dataType.Builder?.Build() ?? dataType.Value), Option.New<DtsxLiteral>(length.Builder?.Build() ?? length.Value), Option.New<DtsxLiteral>(precision.Builder?.Build() ?? precision.Value), Option.New<DtsxLiteral>(scale.Builder?.Build() ?? scale.Value), Option.New<DtsxLiteral>(codePage.Builder?.Build() ?? codePage.Value), trackerTokenSource: this.CopyTrackerToken);
			}

			try
			{
				return DtsxEmit.Instance.ReferenceColumn(this.name.GetValue(), dataType.Builder?.Build() ?? dataType.Value, length.Builder?.Build() ?? length.Value, precision.Builder?.Build() ?? precision.Value, scale.Builder?.Build() ?? scale.Value, codePage.Builder?.Build() ?? codePage.Value);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
